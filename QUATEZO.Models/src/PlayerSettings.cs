/*
 * Player details with notification switches; Notifications is pre-created and PlayerDetails starts
 * null.
 */
namespace QUATEZO.Models.Services
{
    public class PlayerSettings
    {
        public PlayerInfo PlayerDetails { get; set; }
        public PlayerNotifications Notifications { get; set; } = new PlayerNotifications();
    }
}
