/*
 * Async fetches for one match, keyed by event year, event id and match id passed as strings:
 * tournament progress, match stats, commentary and key moments.
 */
using System.Threading.Tasks;
using SelriTra.Features.MatchDetails.Models;

namespace SelriTra.Features.MatchDetails.Services
{
    public interface IMatchDetailsService
    {
        Task<TournamentProgress> GetTournamentProgressAsync(string eventYear, string eventId, string matchId, string playerId, string opponentId, string partnerId, string opponentPartnerId);
        Task<TournamentMatchStats> GetMatchStatsAsync(string eventYear, string eventId, string matchId);
        /// <summary>
        /// Takes partnerId before opponentId, unlike GetTournamentProgressAsync. This method and
        /// GetMatchKeyMomentsAsync have identical parameters, ending in kSeq, and both return
        /// MatchCommentary.
        /// </summary>
        Task<MatchCommentary> GetMatchCommentaryAsync(string eventYear, string eventId, string matchId, string playerId, string partnerId, string opponentId, string opponentPartnerId, string kSeq);
        Task<MatchCommentary> GetMatchKeyMomentsAsync(string eventYear, string eventId, string matchId, string playerId, string partnerId, string opponentId, string opponentPartnerId, string kSeq);
    }
}
