namespace QUATEZO.Models.Services
{
    /// <summary>
    /// Sponsor image per theme and the sponsor's page.
    /// </summary>
    public class TourSponsor
    {
        public string SponsorPageUrl { get; set; }
        public string ImageLightMode { get; set; }
        public string ImageDarkMode { get; set; }
    }
}
