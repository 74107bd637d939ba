/*
 * Holds two nullable URL strings for an ad, either of which may be absent.
 */
namespace SelriTra.Features.Home
{
    public class PrimaryAd
    {
        public string? AdContentUrl { get; set; }
        public string? AdCtaUrl { get; set; }
    }
}
