/*
 * Tournament header data read from JSON. Ids are accepted as numbers or numeric strings. It also
 * carries JsonIgnore state for the UI, Index and the next and previous flags, and derived values:
 * the event-type image name, the logo URI, the city and the sponsor title. The sponsor title
 * getter rewrites the stored title for Grand Slam types.
 */
using SelriTra.Models;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Scores.Models
{
    public class TournamentHeaderInfo
    {
        /// <summary>
        /// With AllowReadingFromString, a JSON value of "123" reads as 123.
        /// </summary>
        [JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)]
        public int EventId { get; set; }
        public int EventYear { get; set; }
        public string EventType { get; set; }
        public string EventDisplayName { get; set; }
        public string TournamentLogo { get; set; }
        public string TournamentImage { get; set; }
        public List<string> MatchDates { get; set; }
        /// <summary>
        /// System.Text.Json skips fields by default, so JSON reaches this value through the
        /// EventSponsorTitle setter.
        /// </summary>
        public string eventSponsorTitle;

        /// <summary>
        /// The JSON key "DisplayOrder" fills this property.
        /// </summary>
        [JsonPropertyName("DisplayOrder")]
        public int? TournamentSortOrder { get; set; }

        [JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)]
        public int PreviousEventId { get; set; }

        [JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)]
        public int NextEventId { get; set; }
        public string SchedulePdfUrl { get; set; }
        public string DrawPdfBaseUrl { get; set; }
        public string Org { get; set; }

        [JsonIgnore]
        public int Index { get; set; }

        /// <summary>
        /// "Grand Slam" gives "EventGSwhite". Other types lose their spaces, so "Masters 1000"
        /// gives "EventMasters1000white", and a null type gives "Eventwhite".
        /// </summary>
        [JsonIgnore]
        public string EventTypeImage => string.Compare(EventType, "Grand Slam", true) == 0 ?  $"Event{EventType?.Replace("Grand Slam", "GS").Trim()}white"
            : $"Event{EventType?.Replace(" ", "")}white";

        /// <summary>
        /// Both flags start true and are not read from JSON, so callers must clear them themselves.
        /// </summary>
        [JsonIgnore]
        public bool HasNext { get; set; } = true;

        [JsonIgnore]
        public bool HasPrevious { get; set; } = true;

        /// <summary>
        /// This is built from TournamentLogo, not TournamentImage, by direct concatenation with no
        /// separator added.
        /// </summary>
        [JsonIgnore]
        public string TournamentImageUri => $"{App.CurrentSettings.BaseImageUrl}{TournamentLogo}";

        public TournamentLocation Location { get; set; }

        /// <summary>
        /// A missing Location or city gives "".
        /// </summary>
        public string EventCity => Location == null
            ? "" : (Location.EventCity == null
            ? "" : Location.EventCity);

        public string EventSponsorTitle
        {
            get
            {
                // Both codes are compared ignoring case. The Org test below is ordinal and
                // case-sensitive, so a null Org takes the " - Women" branch.
                if (string.Compare(EventType, "GS", true) == 0 || string.Compare(EventType, "Grand Slam", true) == 0)
                {
                    // For GS or Grand Slam events, the title must not be null. When Org is
                    // not "QUATEZO", the text before the first '-' is kept and " - Women" is
                    // added, so "Open - Men" becomes "Open  - Women". Otherwise " - Men" is added
                    // to the whole title.
                    return !string.Equals(Org, "QUATEZO") ? eventSponsorTitle.Split('-')[0] + " - Women" : eventSponsorTitle + " - Men";
                }
                // For other event types the stored title is returned unchanged, possibly null.
                return eventSponsorTitle;
            }
            set => eventSponsorTitle = value;
        }
    }
}
