/*
 * Holds a sponsor's image reference and the page URL it links to.
 */
namespace SelriTra.Models
{
    public class Sponsor
    {
        public string SponsorImage { get; set; }
        public string SponsorPageUrl { get; set; }
    }
}
