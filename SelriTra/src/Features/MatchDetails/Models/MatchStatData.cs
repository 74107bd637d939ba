/*
 * Shapes for the match stats payload: MatchStatData pairs tournament details with a Match, and the
 * record classes hold a player's service and return statistics. The stats use three shapes: counts
 * as BreakPointOpportunities, ratios as ServePointWon and percent-only values as GamesWonStats.
 */
using SelriTra.Features.Scores.Models;
using System;

namespace SelriTra.Features.MatchDetails.Models
{
    public class MatchStatTournament
    {
        public int EventYear { get; set; }
        public string EventId { get; set; }
        public string EventDisplayName { get; set; }
        public object TournamentImage { get; set; }
        public string TournamentLogo { get; set; }
        public string TournamentWhiteLogo { get; set; }
        public string EventType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Court { get; set; }
        public int Singles { get; set; }
        public int Doubles { get; set; }
        public string TournamentName { get; set; }
        public int PrizeMoney { get; set; }
        public string CurrencySymbol { get; set; }
        public string TournamentUrl { get; set; }
        public string TournamentCity { get; set; }

        /// <summary>
        /// Inserts a "/" between the base URL and the logo, so TournamentLogo should not start with
        /// one; a null logo still yields the base URL followed by "/".
        /// </summary>
        public string TournamentLogoUri => App.CurrentSettings.BaseImageUrl + "/" + TournamentLogo;
        /// <summary>
        /// Builds an image name from the event type, e.g. EventType "ABC" gives "EventABCwhite",
        /// and a null type gives "Eventwhite".
        /// </summary>
        public string EventTypeImage => "Event" + EventType + "white";
    }

    /// <summary>
    /// Only Percent and IsStatBetter are nullable; a missing Dividend or Divisor deserializes as 0,
    /// so 0/0 cannot be told apart from an absent stat.
    /// </summary>
    public class ServePointWon
    {
        public int? Percent { get; set; }
        public int Dividend { get; set; }
        public int Divisor { get; set; }
        public bool? IsStatBetter { get; set; }
    }

    public class GamesWonStats
    {
        public int? Percent { get; set; }
    }

    public class ServiceRecordStats
    {
        /// <summary>
        /// Counts such as aces reuse BreakPointOpportunities for its number-plus-flag shape.
        /// </summary>
        public BreakPointOpportunities Aces { get; set; }
        public BreakPointOpportunities DoubleFaults { get; set; }

        public ServePointWon FirstServe { get; set; }
        public ServePointWon FirstServePointsWon { get; set; }
        public ServePointWon SecondServePointsWon { get; set; }
        public BreakPointOpportunities BreakPointsFaced { get; set; }
        public ServePointWon BreakPointsSaved { get; set; }
        public BreakPointOpportunities ServiceGamesPlayed { get; set; }

        public GamesWonStats ServiceGamesWon { get; set; }
        public ServePointWon TotalServicePointsWon { get; set; }
    }

    public class ReturnRecordStats
    {
        public ServePointWon FirstServeReturnPointsWon { get; set; }
        public ServePointWon SecondServeReturnPointsWon { get; set; }
        public BreakPointOpportunities BreakPointOpportunities { get; set; }
        public ServePointWon BreakPointsConverted { get; set; }
        public BreakPointOpportunities ReturnGamesPlayed { get; set; }

        public GamesWonStats ReturnGamesWon { get; set; }
        public GamesWonStats ReturnPointsWon { get; set; }
        /// <summary>
        /// This uses the short-typed TotalPointsWon, unlike the int-typed ServePointWon members
        /// above.
        /// </summary>
        public TotalPointsWon TotalPointsWon { get; set; }
    }

    public class YearToDateStats
    {
        public ServiceRecordStats ServiceRecordStats { get; set; }
        public ReturnRecordStats ReturnRecordStats { get; set; }
    }

    public class MatchStatData
    {
        public MatchStatTournament Tournament { get; set; }
        public Match Match { get; set; }
        public string Type { get; set; }
        public string Year { get; set; }
    }
}
