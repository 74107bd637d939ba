/*
 * Wraps a single Sponsor object as the sponsor payload's container.
 */
namespace SelriTra.Models
{
    public class SponsorContent
    {
        public Sponsor Sponsor { get; set; }
    }
}
