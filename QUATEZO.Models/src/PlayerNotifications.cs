/*
 * Three notification switches for a player, each false by default.
 */
namespace QUATEZO.Models.Services
{
    public class PlayerNotifications
    {
        public bool NewsHighlights { get; set; }
        public bool MatchStart { get; set; }
        public bool Results { get; set; }
    }
}
