/*
 * Pairs an event-type image string with a list of tournament calendars, holding no logic.
 */
using System.Collections.Generic;

namespace SelriTra.Features.MyFeed
{
    public class TournamentMyFeed
    {
        public string MyFeedEventTypeImage { get; set; }
        public List<Models.TournamentCalendar> TournamentCalendars { get; set; }
    }
}
