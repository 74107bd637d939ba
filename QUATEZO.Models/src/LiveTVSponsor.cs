/*
 * Sponsor images for light and dark themes plus separate iOS and Android link values; all null
 * until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class LiveTVSponsor
    {
        public string ImageLightMode { get; set; }
        public string ImageDarkMode { get; set; }
        public string LiveTVSponsorIosUri { get; set; }
        public string LiveTVSponsorAndroidUri { get; set; }
    }
}
