/*
 * Head-to-head content assets, which consist only of a sponsor logo URL.
 */
namespace SelriTra.Features.Head2Head.Models
{
    public class Head2HeadAssets
    {
        public string SponsorLogoUrl { get; set; }
    }
}
