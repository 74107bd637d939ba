/*
 * Holds where a tournament takes place: venue, city, country name and country code.
 */
namespace SelriTra.Models
{
    public class TournamentLocation
    {
        public string EventLocation { get; set; }

        public string EventCity { get; set; }

        public string EventCountry { get; set; }

        public string EventCountryCode { get; set; }
    }
}
