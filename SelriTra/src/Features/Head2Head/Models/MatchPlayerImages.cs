/*
 * Holds image URLs for up to four players. ShowVersus is true only when the player image URL has
 * non-blank text, and the second flag is simply the inverse of IsHeadshotGladiator.
 */
namespace SelriTra.Features.Head2Head.Models
{
    public class MatchPlayerImages
    {
        public string PlayerImageUrl { get; set; }
        public string PartnerImageUrl { get; set; }
        public string OpponentImageUrl { get; set; }
        public string OpponentPartnerImageUrl { get; set; }

        public bool IsHeadshotGladiator { get; set; }
        
        public bool IsHeadshotNotGladiator => !IsHeadshotGladiator;
        
        public bool ShowVersus => !string.IsNullOrWhiteSpace(PlayerImageUrl);
    }
}
