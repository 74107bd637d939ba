/*
 * Async head-to-head stats and per-event breakdowns for a player and partner against an opponent
 * and partner, scoped by match type and association. Both methods take the same parameters in the
 * same order.
 */
using System.Threading.Tasks;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Models.Enums;

namespace SelriTra.Features.Head2Head.Services
{
    public interface IHead2HeadService
    {
        Task<Head2HeadStatsResponse> GetHead2HeadDataAsync(MatchType matchType, string playerId, string partnerId, string opponentId, string opponentPartnerId, AssociationType associationType);
        Task<H2HEventBreakdownResponse> GetHead2HeadEventBreakdownDataAsync(MatchType matchType, string playerId, string partnerId, string opponentId, string opponentPartnerId, AssociationType associationType);
    }
}
