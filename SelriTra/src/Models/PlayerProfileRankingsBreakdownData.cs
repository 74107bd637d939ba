/*
 * Holds a player's ranking, points and year-to-date record as read from JSON, plus a per-category
 * breakdown of counted events. The nullable numbers allow fields missing from the payload, and
 * YtdWinLoss formats the won and lost counts together.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Models
{
    public class PlayerProfileRankingsBreakdownData
    {        
        public string PlayerId { get; set; }
        
        public string LastName { get; set; }
        
        public string FirstName { get; set; }
        
        public string NatlId { get; set; }
        
        public short? HeroRank { get; set; }
        
        public bool DblSpecialist { get; set; }
        
        public bool HasNextGenRank { get; set; }
        
        public int? Rank { get; set; }
        
        public int? Points { get; set; }
        
        public string PointsFormatted { get; set; }
        
        public short? YtdWon { get; set; }

        public short? YtdLost { get; set; }
        
        public short? YtdTitles { get; set; }
        
        public int? YtdPrize { get; set; }
        
        public string YtdPrizeFormatted { get; set; }

        /// <summary>
        /// The JSON name "Breakdown" is read into RankingsBreakdown.
        /// </summary>
        [JsonPropertyName("Breakdown")]
        public List<RankingBreakdown> RankingsBreakdown { get; set; }

        /// <summary>
        /// Nulls become empty text, so 12 and 5 give "12 / 5" while two nulls give " / ".
        /// </summary>
        public string YtdWinLoss => string.Format($"{YtdWon} / {YtdLost}");
    }
}
