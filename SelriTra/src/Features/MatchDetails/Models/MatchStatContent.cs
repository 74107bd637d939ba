/*
 * Sponsor and head-to-head asset paths paired with player images for the match stats view.
 */
using SelriTra.Features.Head2Head.Models;

namespace SelriTra.Features.MatchDetails.Models
{
    public class MatchDetailsAssets
    {
        public string SponsorUrl { get; set; }
        public string Head2HeadUrl { get; set; }
        /// <summary>
        /// Joined with no separator, unlike TournamentLogoUri, so SponsorUrl has to carry any
        /// leading slash itself.
        /// </summary>
        public string SponsorImgUrl => App.CurrentSettings.BaseImageUrl + SponsorUrl;
    }

    public class MatchStatContent
    {
        public MatchDetailsAssets MatchDetailsAssets { get; set; }
        public MatchPlayerImages MatchDetailsPlayerImages { get; set; }
    }
}
