/*
 * Builds a sponsor logo URL by joining the configured base image URL, a slash and the image name.
 */
using SelriTra.Models;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileSponsor
    {
        public string SponsorImage { get; set; }
        public string SponsorLogoImage => App.CurrentSettings.BaseImageUrl + "/" + SponsorImage;
    }
}
