/*
 * Holds one tournament entry for a player, with event, venue and partner fields, and derives two
 * display strings from them. InOutdoorSurfaceDisplay joins the indoor/outdoor text and surface,
 * and EventTypeImage picks an image resource name from the event type.
 */
using System;
namespace SelriTra.Models
{
    public class PlayerEvents
    {
        #region Properties

        public string EventId { get; set; }

        public string EventType { get; set; }

        public string EventName { get; set; }

        public string EventDisplayName { get; set; }

        public string ScRelativeUrlTournamentProfile { get; set; }

        public string Surface { get; set; }

        public string InOutdoor { get; set; }

        public string InOutdoorDisplay { get; set; }

        public string PartnerId { get; set; }
        public string PartnerLastName { get; set; }

        public string PartnerFirstName { get; set; }

        public string PartnerNatlId { get; set; }

        public string PartnerScRelativeUrlPlayerProfile { get; set; }

        /// <summary>
        /// When InOutdoorDisplay is null or empty only Surface is shown; otherwise the two are
        /// joined, e.g. "A" and "B" give "A / B".
        /// </summary>
        public string InOutdoorSurfaceDisplay => string.IsNullOrEmpty(InOutdoorDisplay) ? (InOutdoorDisplay + Surface) : (InOutdoorDisplay + " / " + Surface);

        /// <summary>
        /// EventType must not be null when this is read. Any type containing "CS" or "WS" maps to
        /// "EventPlaceholderStacked"; any other gets "Event" prepended, so "X" gives "EventX".
        /// </summary>
        public string EventTypeImage => !EventType.Contains("CS") && !EventType.Contains("WS") ? string.Concat("Event", EventType) : "EventPlaceholderStacked";

        #endregion
    }
}
