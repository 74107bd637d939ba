/*
 * Declares async ranking lookups: live and full rankings by track, the team race, one player's
 * ranking and details, team data, my-feed data and home data. Ranges are given as fromRank and
 * toRank ints. Only the full and team-race calls take an AssociationType.
 */
using SelriTra.Features.Rankings.Models;
using SelriTra.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelriTra.Features.Rankings.Services
{
	public interface IRankingsService
	{
		Task<List<PlayerLiveRanking>> GetLiveRankingsAsync(RankingTrack track);
		Task<RankingsFull> GetRankingsAsync(int fromRank, int toRank, RankingTrack track, AssociationType type);
		Task<RankingsTeamRace> GetRankingsTeamRaceAsync(int fromRank, int toRank, AssociationType type);
		Task<RankingsPlayer> GetRankingForPlayerAsync(RankingTrack track, string playerId);
		Task<RankingsFull> GetRankTeamDataAsync();
		Task<FavouriteRankingsResponse> GetRankingPlayerDetailsAsync(string playerId);
		Task<RankingsFull> GetMyFeedPlayersDataAsync();
		Task<RankingsHomeResponse> GetRankingsHomeAsync();
	}
}
