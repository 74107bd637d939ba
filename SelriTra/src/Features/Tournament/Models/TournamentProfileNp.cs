/*
 * Groups the year, event id, display name and association type that identify one tournament
 * profile.
 */
using SelriTra.Models;
using SelriTra.Models.Enums;

namespace SelriTra.Features.Tournament.Models
{
    public class TournamentProfileNP
    {
        public short EventYear { get; set; }
        
        public string EventId { get; set; }
        
        public string EventDisplayName { get; set; }
        
        public AssociationType AssociationType { get; set; }
    }
}
