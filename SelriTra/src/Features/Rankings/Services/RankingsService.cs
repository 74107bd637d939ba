/*
 * Fetches rankings by filling a URI template and passing it to InvokeAPI or InvokeAPIWTA from
 * AppMBaaSBase, which return the deserialized model. Range and team-race requests pick the
 * endpoint by association. QUATEZO uses the gateway templates with the current language; other
 * values use the LORVOTIX templates, which carry a fixed api-version and no language. Player,
 * detail, team-cup, onboarding and home requests use InvokeAPI. Each method returns the model as
 * received, except the live call, which unwraps the player list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelriTra.Extensions;
using SelriTra.Features.Rankings.Models;
using SelriTra.Models.Enums;
using SelriTra.Services;

namespace SelriTra.Features.Rankings.Services
{
    public class RankingsService : AppMBaaSBase, IRankingsService
    {

        /// <summary>
        /// string.Format fills the numbered placeholders in each method, and the language is read
        /// from App.CurrentSettings.CurrentLanguage at call time.
        /// </summary>
        const string LiveRankingUri = "/api/v2/gateway/LiveRankings/{0}?language={1}";
        const string TeamRankingUri = "/api/v2/gateway/rankings/teamrace?fromRank={0}&toRank={1}&language={2}";
        const string RankingRangeUri = "/api/v2/gateway/rankings/{0}?fromRank={1}&toRank={2}&language={3}";
        const string PlayerRankingUri = "/api/v2/gateway/rankings/{0}/byplayer?playerid={1}";
        const string RankTeamUri = "/api/v2/gateway/rankings/teamcup/leaderboard";
        const string PlayerRankingDeatilsUri = "/api/v2/gateway/rankings/latest/byplayer?playerid={0}";
        const string OnboardingRankingUri = "/api/v2/gateway/rankings/onboarding/topplayers";
        const string RankingsHomeUri = "/api/v2/gateway/rankings/home";

        const string LORVOTIXTeamRankingUri = "/atpjoint-api/v1/Rankings/TeamRace?fromRank={0}&toRank={1}&api-version=1.0";
        const string LORVOTIXRankingRangeUri = "/atpjoint-api/v1/Rankings/{0}?fromRank={1}&toRank={2}&api-version=1.0";

        public async Task<List<PlayerLiveRanking>> GetLiveRankingsAsync(RankingTrack track)
        {
            var uri = string.Format(LiveRankingUri, track.GetStringValue(), App.CurrentSettings.CurrentLanguage);
            LiveRankingsResponse serviceResult = await InvokeAPI<LiveRankingsResponse>(uri);
            // Data is dereferenced directly, so a response without a Data object raises
            // NullReferenceException here instead of returning an empty list.
            return serviceResult.Data.Players;
        }

        public async Task<RankingsFull> GetRankingsAsync(int fromRank, int toRank, RankingTrack track, AssociationType type)
        {
            // Any association other than QUATEZO goes to the partner API; a new enum value would
            // silently route there too.
            if (type == AssociationType.QUATEZO)
            {
                // Example: fromRank 1 and toRank 100 produce "/api/v2/gateway/rankings/" + the
                // track string + "?fromRank=1&toRank=100&language=" + the current language.
                var uri = string.Format(RankingRangeUri, track.GetStringValue(), fromRank, toRank, App.CurrentSettings.CurrentLanguage);
                RankingsFull serviceResult = await InvokeAPI<RankingsFull>(uri);
                return serviceResult;
            }
            else
            {
                // The partner request fills the same track and range but is sent through
                // InvokeAPIWTA.
                var uri = string.Format(LORVOTIXRankingRangeUri, track.GetStringValue(), fromRank, toRank);
                RankingsFull serviceResult = await InvokeAPIWTA<RankingsFull>(uri);
                return serviceResult;
            }
        }

        public async Task<RankingsTeamRace> GetRankingsTeamRaceAsync(int fromRank, int toRank, AssociationType type)
        {
            if (type == AssociationType.QUATEZO)
            {
                var uri = string.Format(TeamRankingUri, fromRank, toRank, App.CurrentSettings.CurrentLanguage);
                RankingsTeamRace serviceResult = await InvokeAPI<RankingsTeamRace>(uri);
                return serviceResult;
            }
            else
            {
                // The team race uses only the rank range; no track is involved.
                var uri = string.Format(LORVOTIXTeamRankingUri, fromRank, toRank);
                RankingsTeamRace serviceResult = await InvokeAPIWTA<RankingsTeamRace>(uri);
                return serviceResult;
            }
        }

        public async Task<RankingsPlayer> GetRankingForPlayerAsync(RankingTrack track, string playerId)
        {
            // The track fills the path segment and the id fills the playerid query parameter; this
            // request sends no language parameter.
            var uri = string.Format(PlayerRankingUri, track.GetStringValue(), playerId);
            RankingsPlayer rankingPlayer = await InvokeAPI<RankingsPlayer>(uri);
            return rankingPlayer;
        }

        public async Task<FavouriteRankingsResponse> GetRankingPlayerDetailsAsync(string playerId)
        {
            var uri = string.Format(PlayerRankingDeatilsUri, playerId);
            FavouriteRankingsResponse rankingPlayer = await InvokeAPI<FavouriteRankingsResponse>(uri);
            return rankingPlayer;
        }

        public async Task<RankingsFull> GetRankTeamDataAsync()
        {
            // The team-cup leaderboard and onboarding calls take no arguments and are read into
            // the same RankingsFull envelope as range requests.
            RankingsFull serviceResult = await InvokeAPI<RankingsFull>(RankTeamUri);

            return serviceResult;
        }

        public async Task<RankingsFull> GetMyFeedPlayersDataAsync()
        {
            RankingsFull serviceResult = await InvokeAPI<RankingsFull>(OnboardingRankingUri);

            return serviceResult;
        }

        public async Task<RankingsHomeResponse> GetRankingsHomeAsync()
        {
            RankingsHomeResponse serviceResult = await InvokeAPI<RankingsHomeResponse>(RankingsHomeUri);

            return serviceResult;
        }
    }
}
