/*
 * Groups the settings for a calendar search: tournament type, whether both kinds are included, a
 * block selection flag, the tournament list and header visibility.
 */
using System.Collections.Generic;
using SelriTra.Models.Enums;

namespace SelriTra.Features.Tournament.Models
{
    public class CalendarSearchNP
    {
        public bool BothTournaments { get; set; }
        
        public bool HasBlockTPSelected { get; set; }
        
        public TournamentType TournamentType { get; set; }
        
        public List<SelriTra.Models.TournamentCalendar> Tournaments { get; set; }

        public bool ShowHeader { get; set; }
    }
}
