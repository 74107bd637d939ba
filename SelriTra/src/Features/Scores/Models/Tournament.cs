/*
 * Plain holder for one tournament's header details, together with its match dates, matches and
 * countries. It has no logic of its own.
 */
using SelriTra.Features.Scores.Models.CompletedMatchScores;
using System;
using System.Collections.Generic;


namespace SelriTra.Features.Scores.Models
{
    public class Tournament
    {
        public int? EventYear { get; set; }
        public string EventId { get; set; }
        public string PreviousEventId { get; set; }
        public string NextEventId { get; set; }
        public string TournamentImage { get; set; }
        public string TournamentLogo { get; set; }
        public string TournamentWhiteLogo { get; set; }
        public int? TournamentSortOrder { get; set; }

        /// <summary>
        /// This is not nullable, so when it is unset it stays DateTime.MinValue rather than null.
        /// </summary>
        public DateTime PlayStartDate { get; set; }
        public string EventType { get; set; }
        public string EventLevel { get; set; }
        public string EventDisplayName { get; set; }
        public string EventDisplayNameShort { get; set; }
        public string EventTitle { get; set; }
        public string DrawPdfBaseUrl { get; set; }
        /// <summary>
        /// Dates are kept as raw strings here, whereas the schedule model reads them through a
        /// converter into QUATEZODate entries.
        /// </summary>
        public List<string> MatchDates { get; set; }
        public List<Match> Matches { get; set; }
        public List<CountryInfo> MatchCountries { get; set; }
        public string EventName { get; set; }
        public string EventCity { get; set; }
        public string EventLocation { get; set; }
        public string InOutdoor { get; set; }
        public string InOutdoorDisplay { get; set; }
        public string Surface { get; set; }
        public string SurfaceSubCat { get; set; }

    }
}
