/*
 * Identifies the players and match for head-to-head navigation. Every member except
 * AssociationType is a public field, not a property.
 */
using SelriTra.Models.Enums;

namespace SelriTra.Features.Head2Head.Models
{
    public class Head2HeadNavParams
    {
        public string PlayerId;
        public string OpponentId;
        public string PartnerId;
        public string OpponentPartnerId;
        public string MatchId;
        public AssociationType AssociationType { get; set; }
        public bool FromPlayerProfile;
    }
}
