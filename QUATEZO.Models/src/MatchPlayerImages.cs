/*
 * Image links for up to four players, covering both sides of a doubles match, plus one flag; unset
 * links stay null.
 */
namespace QUATEZO.Models.Services
{
    public class MatchPlayerImages
    {
        public string PlayerImageUrl { get; set; }
        public string PartnerImageUrl { get; set; }
        public string OpponentImageUrl { get; set; }
        public string OpponentPartnerImageUrl { get; set; }
        public bool IsHeadshotGladiator { get; set; }
    }
}
