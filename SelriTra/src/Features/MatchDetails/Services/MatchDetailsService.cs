/*
 * Builds gateway request paths for one match's stats, tournament progress, live commentary and key
 * moments, and passes each path to the inherited InvokeAPI with the model type to return. Every
 * path is filled with string.Format and lower-cased before it is passed on. A null argument is
 * formatted as an empty query value.
 */
using System;
using System.Threading.Tasks;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Services;

namespace SelriTra.Features.MatchDetails.Services;

public class MatchDetailsService : AppMBaaSBase, IMatchDetailsService
{
    private const string ZALTAVANStatsUri = "/api/v2/gateway/MatchStats?eventYear={0}&eventId={1}&matchId={2}";
    private const string TournamentProgressUri = "/api/v2/gateway/scores/tournamentprogress?eventyear={0}&eventid={1}&matchid={2}&playerid={3}&opponentId={4}&partnerId={5}&opponentPartnerId={6}";
    private const string StatsUri = "/api/v2/gateway/scores/match/stats?eventyear={0}&eventid={1}&matchid={2}&playerid={3}&opponentId={4}&partnerId={5}&opponentPartnerId={6}";
    private const string CommentaryUri = "/api/v2/gateway/scores/livecommentary?eventyear={0}&eventid={1}&matchid={2}&playerid={3}&opponentId={4}&partnerId={5}&opponentPartnerId={6}&kseq={7}";
    private const string KeyMomentsUri = "/api/v2/gateway/scores/livecommentary/keymoments?eventyear={0}&eventid={1}&matchid={2}&playerid={3}&opponentId={4}&partnerId={5}&opponentPartnerId={6}&kseq={7}";

    public async Task<TournamentMatchStats> GetMatchStatsAsync(string eventYear, string eventId, string matchId)
    {
        var currentYear = int.Parse(eventYear);
        // From day of year 355 on, the year sent is one less than eventYear, e.g. eventYear N on
        // day 360 requests N minus 1; int.Parse throws for a non-numeric eventYear.
        if (DateTime.Now.DayOfYear >= 355) currentYear -= 1;
        var uri = string.Format(ZALTAVANStatsUri, currentYear, eventId, matchId);
        // Lower-casing covers the whole path, so the IDs in it are sent lower-cased too.
        return await InvokeAPI<TournamentMatchStats>(uri.ToLower());
    }

    public async Task<TournamentProgress> GetTournamentProgressAsync(string eventYear, string eventId, string matchId, string playerId, string opponentId, string partnerId, string opponentPartnerId)
    {
        var uri = string.Format(TournamentProgressUri, eventYear, eventId, matchId, playerId, opponentId, partnerId, opponentPartnerId);
        return await InvokeAPI<TournamentProgress>(uri.ToLower());
    }
	
    /// <summary>
    /// The parameters list partnerId before opponentId, unlike GetTournamentProgressAsync, while
    /// the format arguments are reordered to match the placeholders, so callers must follow this
    /// signature's order.
    /// </summary>
    public async Task<MatchCommentary> GetMatchCommentaryAsync(string eventYear, string eventId, string matchId, string playerId, string partnerId, string opponentId, string opponentPartnerId, string kSeq)
    {
        var uri = string.Format(CommentaryUri, eventYear, eventId, matchId, playerId, opponentId, partnerId, opponentPartnerId, kSeq);
        return await InvokeAPI<MatchCommentary>(uri.ToLower());
    }
	
    /// <summary>
    /// Takes the same arguments in the same order as the commentary call; only the path differs.
    /// </summary>
    public async Task<MatchCommentary> GetMatchKeyMomentsAsync(string eventYear, string eventId, string matchId, string playerId, string partnerId, string opponentId, string opponentPartnerId, string kSeq)
    {
        var uri = string.Format(KeyMomentsUri, eventYear, eventId, matchId, playerId, opponentId, partnerId, opponentPartnerId, kSeq);
        return await InvokeAPI<MatchCommentary>(uri.ToLower());
    }
}
