/*
 * Plain data for one draw: the event year and id, the draw type code with its display text, the
 * event type and the association.
 */
using SelriTra.Models.Enums;

namespace SelriTra.Features.Scores.Models
{
    public class TournamentDrawNP
    {
        public short EventYear { get; set; }
        public int EventId { get; set; }
        public string DrawEventType { get; set; }
        public string DrawEventTypeText { get; set; }
        public string EventType { get; set; }
        public AssociationType AssociationType { get; set; }
    }
}
