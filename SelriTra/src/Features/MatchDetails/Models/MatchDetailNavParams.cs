/*
 * Public fields carrying the IDs and flags handed over when opening match details; the IDs stay
 * strings, matching the string arguments of MatchDetailsService.
 */
using SelriTra.Models.Enums;

namespace SelriTra.Features.MatchDetails.Models
{
    public class MatchDetailNavParams
    {
        public string EventYear;
        public string EventId;
        public string MatchId;
        public string PlayerId;
        public string OpponentId;
        public string PartnerId;
        public string OpponentPartnerId;
        public bool HasMatchCompleted;
        public bool FromHead2Head;
        public bool IsDoubles;
        public AssociationType AssociationType;
        public string EventCity;
        public string EventType;
    }
}
