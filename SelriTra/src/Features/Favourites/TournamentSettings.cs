/*
 * A favourite tournament record with a single news-and-highlights toggle, mapped to the
 * "<eventId>:newsandhighlights" channel. Notifications starts non-null.
 */
using SelriTra.Models;

namespace SelriTra.Features.Favourites
{
    public class TournamentNotifications
    {
        public bool NewsHighlights { get; set; }

        public TournamentNotifications()
        {
        }
    }

    public class TournamentSettings
    {
        public TournamentCalendar TournamentDetails { get; set; }

        public TournamentNotifications Notifications { get; set; }

        public TournamentSettings()
        {
            Notifications = new TournamentNotifications();
        }
    }
}
