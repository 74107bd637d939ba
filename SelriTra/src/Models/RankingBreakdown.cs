/*
 * Groups a player's events under one event class and type, read from JSON, and picks an image name
 * for the group.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Models
{
    public class RankingBreakdown
    {
        public string EventClass { get; set; }
        
        public string EventType { get; set; }

        /// <summary>
        /// The JSON name "Events" is read into TournamentEvents.
        /// </summary>
        [JsonPropertyName("Events")]
        public List<TournamentEvent> TournamentEvents { get; set; }

        /// <summary>
        /// EventClass must not be null here. Any class containing "countable" in any case gives
        /// "EmptyImage"; otherwise type "X" gives "EventXStacked".
        /// </summary>
        public string EventTypeImage => EventClass.ToLowerInvariant().Contains("countable") ? "EmptyImage" : "Event" + EventType + "Stacked";
    }
}
