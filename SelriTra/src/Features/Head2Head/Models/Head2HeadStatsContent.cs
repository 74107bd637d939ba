/*
 * The content block shared by both head-to-head responses: sponsor assets and player images.
 */
namespace SelriTra.Features.Head2Head.Models
{
    public class Head2HeadStatsContent
    {
        public Head2HeadAssets Head2HeadAssets { get; set; }
        public MatchPlayerImages MatchDetailsPlayerImages { get; set; }
    }
}
