/*
 * A favourite player record: the player and three notification toggles, which FavouriteService
 * maps to the "<id>:newsandhighlights", ":matchstart" and ":results" channels. Notifications
 * starts non-null.
 */
using SelriTra.Models;

namespace SelriTra.Features.Favourites
{
    public class PlayerNotifications
    {
        public bool NewsHighlights { get; set; }

        public bool MatchStart { get; set; }

        public bool Results { get; set; }

        public PlayerNotifications()
        {
        }
    }

    public class PlayerSettings
    {
        public PlayerInfo PlayerDetails { get; set; }

        public PlayerNotifications Notifications { get; set; }

        public PlayerSettings()
        {
            Notifications = new PlayerNotifications();
        }
    }
}
