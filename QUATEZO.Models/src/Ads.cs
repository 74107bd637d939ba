/*
 * Single switch held by each ZALTAVAN block to say whether ads are shown.
 */
namespace QUATEZO.Models.Services
{
    public class Ads
    {
        public bool ShowAds { get; set; }
    }
}
