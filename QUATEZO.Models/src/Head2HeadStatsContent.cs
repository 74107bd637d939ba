/*
 * Holds player image links for a head-to-head response; null until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class Head2HeadStatsContent
    {
        public MatchPlayerImages MatchDetailsPlayerImages { get; set; }
    }
}
