/*
 * Describes one tournament as received from JSON, plus display helpers marked JsonIgnore. The
 * helpers build a "City, Country" label, a flag resource id, image resource names derived from
 * event type and level, and an HTML web source for the tournament info text.
 */
using System;
using System.Text.Json.Serialization;
using SelriTra.Controls;
using SelriTra.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Features.Tournament.Models
{
    /// <summary>
    /// Members without JsonIgnore are filled from JSON, and the JsonIgnore members are either
    /// computed on read or set in code.
    /// </summary>
    public class TournamentData
    {
        public short EventYear { get; set; }
        
        public string EventId { get; set; }
        
        public string EventType { get; set; }
        
        public string EventLevel { get; set; }
        
        public string InOutdoor { get; set; }
        
        public string Surface { get; set; }
        
        public string SurfaceSubCat { get; set; }
        
        public string Website { get; set; }
        
        public string TicketUrl { get; set; }
        
        public string TicketPhone { get; set; }
        
        public short? SglDrawSize { get; set; }
        
        public short? DblDrawSize { get; set; }
        
        public string Director { get; set; }
        
        public int? Prize { get; set; }
        
        public double? TotFinclCommit { get; set; }
        
        public string CurrSymbol { get; set; }
        
        public DateTime? MainDrawStartDate { get; set; }
        
        public DateTime? PlayEndDate { get; set; }
        
        public string TournamentDisplayDate { get; set; }
        
        public string ScDisplayName { get; set; }
        
        public string EventDisplayName { get; set; }
        
        public string ScUrlName { get; set; }
        
        public TournamentLocation Location { get; set; }
        
        public string ScRelativeUrlTournamentProfile { get; set; }
        
        public bool IsSuspended { get; set; }
        
        public bool IsTeamEvent { get; set; }
        
        public int? EventTypeDetail { get; set; }

        /// <summary>
        /// A null Location leaves both parts null and gives just ", ". City "Rome" and country
        /// "Italy" give "Rome, Italy".
        /// </summary>
        [JsonIgnore]
        public string LocationDisplay => Location?.EventCity + ", " + Location?.EventCountry;

        [JsonIgnore]
        public string EventCountryFlagResourceId =>
            string.IsNullOrEmpty(Location?.EventCountryCode) ? "missing" : Location?.EventCountryCode?.ToLower();

        [JsonIgnore]
        public bool HasFlag => !string.IsNullOrEmpty(Location?.EventCountryCode);

        /// <summary>
        /// Strips spaces and maps "ITF" to "DC" before prefixing "Event", so "Grand Slam" becomes
        /// "EventGrandSlam" and "ITF" becomes "EventDC". EventType must be non-null.
        /// </summary>
        [JsonIgnore]
        public string EventTypeImage
        {
            get
            {
                var eventType = EventType.Replace(" ", "");
                eventType = eventType == "ITF" ? "DC" : eventType;

                return $"Event{eventType}";
            }
        }

        /// <summary>
        /// Applies the same mapping to EventLevel, which must be non-null.
        /// </summary>
        [JsonIgnore]
        public string EventLevelImage
        {
            get
            {
                var eventLevel = EventLevel.Replace(" ", "");
                eventLevel = eventLevel == "ITF" ? "DC" : eventLevel;

                return $"Event{eventLevel}";
            }
        }

        /// <summary>
        /// Unlike the image names above, this keeps any spaces in EventType.
        /// </summary>
        [JsonIgnore]
        public string HeaderImage => $"HeaderImage{EventType}";

        /// <summary>
        /// Excluded from JSON, so it keeps its default value unless code sets it after
        /// deserialization.
        /// </summary>
        [JsonIgnore]
        public TournamentType TournamentType { get; set; }
    }

    public class TournamentDetails
    {
        public string TournamentInfo { get; set; }
        
        public string TournamentImage { get; set; }
        
        public string SponsorLogo { get; set; }
        
        public string TournamentProfileUrl { get; set; }
        
        public bool IsWhoIsPlayingEnabled { get; set; }
        
        /// <summary>
        /// Builds a new HtmlWebViewSource on every read from TournamentInfo passed through
        /// EmbeddedHtmlStyle.
        /// </summary>
        [JsonIgnore]
        public HtmlWebViewSource TournamentInfoHtml =>
            new HtmlWebViewSource {Html = TournamentInfo.EmbeddedHtmlStyle()};
    }
}
