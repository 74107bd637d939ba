/*
 * A player's ranking history, wrapped by PlayerProfileRankingsHistoryResponse.
 */
using System.Collections.Generic;

namespace QUATEZO.Models.Services
{
    public class PlayerProfileRankingsHistory
    {
        public string PlayerId { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string NatlId { get; set; }

        public short? HeroRank { get; set; }

        public bool DblSpecialist { get; set; }

        public short? FirstRankYear { get; set; }

        public short? LastRankYear { get; set; }

        /// <summary>
        /// One RankingHistory per rank date; null until assigned, so check it before iterating.
        /// </summary>
        public List<RankingHistory> History { get; set; }
    }
}
