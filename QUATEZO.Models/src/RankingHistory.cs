/*
 * One dated ranking snapshot within PlayerProfileRankingsHistory.History.
 */
using System;

namespace QUATEZO.Models.Services
{
    public class RankingHistory
    {
        /// <summary>
        /// RankDate is the only non-nullable value; every rank, tie flag and point total is
        /// nullable, so missing data reads as null rather than 0 or false.
        /// </summary>
        public DateTime RankDate { get; set; }

        public short? SglRollRank { get; set; }

        public bool? SglRollTie { get; set; }

        public short? SglRollPoints { get; set; }


        public short? SglRaceRank { get; set; }

        public bool? SglRaceTie { get; set; }

        public short? SglRacePoints { get; set; }


        public short? DblRollRank { get; set; }

        public bool? DblRollTie { get; set; }

        public short? DblRollPoints { get; set; }

        public int? AgeAtRankDate { get; set; }
    }
}
