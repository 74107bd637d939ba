/*
 * Declares the async lookups behind a player profile: overview, bio, yearly and career stats,
 * win-loss and titles records, activity, ranking breakdown and history, titles and finals, plus a
 * name search. Every call takes an AssociationType, so each lookup is scoped to one association.
 * All calls except the search also take the player's id as a string.
 */
using SelriTra.Features.Player.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace SelriTra.Features.Player.Service
{
	public interface IPlayerService
	{
		Task<PlayerProfileOverview> GetPlayerProfileOverviewAsync(string playerId, AssociationType associationType);

		/// <summary>
		/// Unlike the career call below, this one takes a short eventYear to choose the season,
		/// with surface narrowing the stats.
		/// </summary>
		Task<PlayerStatsResponse> GetPlayerYearlyStatsAsync(string playerId, short eventYear, SurfaceType surface,
			AssociationType associationType);

		Task<PlayerStatsResponse> GetPlayerCareerStatsAsync(string playerId, SurfaceType surface,
			AssociationType associationType);

		Task<PlayerProfileBio> GetPlayerProfileBio(string playerId, AssociationType associationType);

		Task<PlayerProfileWinLossResponse> GetPlayerProfileWinLossAsync(WinLossType winLossType, EventType eventLevel,
			string playerId, AssociationType associationType);

		Task<PlayerProfileTitlesWinLossesResponse> GetPlayerProfileTitlesWinLossAsync(WinLossType winLossType,
			EventType eventLevel, string playerId, AssociationType associationType);

		Task<PlayerProfileActivityResponse> GetPlayerProfileActivitiesAsync(MatchType macthType, string playerId,
			AssociationType associationType);

		Task<PlayerProfileRankingsBreakdownResponse> GetPlayerProfileRankingsBreakdown(RankingTrack rankingsMatchType,
			string playerId, AssociationType associationType);

		Task<List<PlayerInfo>> SearchPlayers(string playerName, AssociationType associationType);

		/// <summary>
		/// yearType is a YearFilterType, whose members map to the strings "latest" and "year"; the
		/// year itself is passed as a short.
		/// </summary>
		Task<PlayerProfileRankingsHistoryResponse> GetPlayerProfileRankingsHistory(YearFilterType yearType,
			string playerId, short year, AssociationType associationType);

		Task<TitlesAndFinalsData> GetPlayerProfileTitlesAndFinalsAsync(string playerId, AssociationType associationType);
	}
}
