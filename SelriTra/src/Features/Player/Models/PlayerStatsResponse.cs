/*
 * Maps a player stats response where Content is the stat content with a sponsor, and Data holds
 * one PlayerStats record plus a first and last stat year. PlayerStats repeats the player's
 * identity fields and names the rank date, category, surface and event year the figures belong to.
 * It also lists serve and return figures as nullable integers grouped into regions.
 */
using System;

namespace SelriTra.Features.Player.Models
{
    public class PlayerStatsResponse
    {
        public PlayerProfileStatContent Content { get; set; }
        public PlayerStatsData Data { get; set; }
    }

    public class PlayerStatsData
    {
        public PlayerStats Stats { get; set; }
        public PlayerStatYears StatYears { get; set; }
    }

    public class PlayerStatYears
    {
        /// <summary>
        /// Unlike most fields here these years are not nullable, so a year absent from the JSON
        /// stays at 0 rather than null.
        /// </summary>
        public Int16 FirstStatYear { get; set; }
        public Int16 LastStatYear { get; set; }
    }

    public class PlayerStats
    {
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public short? HeroRank { get; set; }
        public bool DblSpecialist { get; set; }
        public string NatlId { get; set; }

        public DateTime RankDate { get; set; }
        public string Category { get; set; }
        public string Surface { get; set; }
        public Int16 EventYear { get; set; }

        #region Serve
        #region Serve Basic Stats
        public int? Aces { get; set; }
        public int? DoubleFaults { get; set; }
        #endregion

        #region Serve Performance
        /// <summary>
        /// Percentages are held as whole numbers, and null stands for a missing figure rather than
        /// 0 percent.
        /// </summary>
        public int? FirstServePercentage { get; set; }
        public int? FirstServePointsWonPercentage { get; set; }
        public int? SecondServePointsWonPercentage { get; set; }
        public int? BreakPointsFaced { get; set; }
        public int? BreakPointsSavedPercentage { get; set; }
        public int? ServiceGamesPlayed { get; set; }
        public int? ServiceGamesWonPercentage { get; set; }
        public int? ServicePointsWonPercentage { get; set; }
        #endregion

        #region Return Performance
        public int? FirstServeReturnPointsWonPercentage { get; set; }
        public int? SecondServeReturnPointsWonPercentage { get; set; }
        public int? BreakPointsOpportunities { get; set; }
        public int? BreakPointsConvertedPercentage { get; set; }
        public int? ReturnGamesPlayed { get; set; }
        public int? ReturnGamesWonPercentage { get; set; }
        public int? ReturnPointsWonPercentage { get; set; }
        public int? TotalPointsWonPercentage { get; set; }
        #endregion
        #endregion
    }
}
