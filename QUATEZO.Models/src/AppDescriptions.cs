/*
 * Plain text entries, one per app feature, held under AppSettingsContent; every one starts as
 * null.
 */
namespace QUATEZO.Models.Services
{
    public class AppDescriptions
    {
        public string AppNotification { get; set; }
        public string LocalTimeZone { get; set; }
        public string MyFeed { get; set; }
        public string FavoritePlayer { get; set; }
        public string FavoriteTournament { get; set; }
    }
}
