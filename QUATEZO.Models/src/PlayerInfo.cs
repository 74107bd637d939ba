/*
 * Player identity and display data, used as PlayerSettings.PlayerDetails. Its several name and
 * headshot fields are stored separately, with no logic linking them here. IsFavorite, IsLastItem
 * and IsLORVOTIXPlayer are plain flags defaulting to false.
 */
namespace QUATEZO.Models.Services
{
    public class PlayerInfo
    {
        public string PlayerId { get; set; }
        public string PlayerName { get; set; }
        public string CountryCode { get; set; }
        public string HeadshotUrl { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string NatlId { get; set; }
        public string PlayerHeadshotUrl { get; set; }
        public bool IsFavorite { get; set; }
        public string DisplayName { get; set; }
        public string DisplayNameFull { get; set; }
        public string HeadshotImageUrl { get; set; }
        public string EventCountryFlagResourceId { get; set; }
        public bool IsLastItem { get; set; }
        public bool IsLORVOTIXPlayer { get; set; }
        public string Org { get; set; }
    }
}
