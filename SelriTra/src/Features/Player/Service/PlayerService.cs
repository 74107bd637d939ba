/*
 * Builds relative request paths for player profile data and returns whatever the base class's
 * typed API calls produce. Every method except the yearly stats one branches on the association
 * value. Those methods compare only against QUATEZO, so every other value takes the LORVOTIX path.
 * Each public method formats one template and awaits exactly one request. The service keeps no
 * state besides its constants, so calls are independent and may run in any order. Only the
 * titles-and-finals and search methods unwrap the Data property, returning null when the response
 * is null.
 */
using SelriTra.Extensions;
using SelriTra.Features.Player.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Services;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SelriTra.Features.Player.Service
{
    /// <summary>
    /// Each call picks one of two gateways by association: SelriTra goes through InvokeAPI with the
    /// v2 templates, any other value goes through InvokeAPIWTA with the joint templates, which also
    /// need the api-version argument.
    /// </summary>
    public class PlayerService : AppMBaaSBase, IPlayerService
    {
        #region MBaaS V1 & LORVOTIX
        /// <summary>
        /// A whole-number double, so string.Format writes it into api-version as "1".
        /// </summary>
        private const double lorvotixAPIVersion = 1;
        /// <summary>
        /// Placeholders are positional string.Format slots, and values are inserted as given; only
        /// the search term is URL-encoded before insertion.
        /// </summary>
        private const string CareerStatsUri = "/api/v2/gateway/players/profile/stats/career/bysurface?playerid={0}&surface={1}";
        private const string YearlyProfileStatsUri = "/api/v2/gateway/players/profile/stats/byyear/bysurface?playerid={0}&eventyear={1}&surface={2}";
        private const string ProfileActivityUri = "/api/v2/gateway/players/profile/activity/latest/{0}?playerid={1}";
        private const string BioUri = "/api/v2/gateway/players/profile/bio?playerId={0}&language={1}";
        private const string OverviewUri = "/api/v2/gateway/players/profile/overview?playerId={0}";
        private const string RankingBreakdownUri = "/api/v2/gateway/players/profile/rankings/breakdown/{0}?playerid={1}";
        private const string RankingsHistoryUri = "/api/v2/gateway/players/profile/rankings/history?playerid={0}&eventyear={1}";
        private const string RankingsLatestHistoryUri = "/api/v2/gateway/players/profile/rankings/history/latest?playerid={0}";
        private const string ProfileTitlesAndFinalsUri = "/api/v2/gateway/players/profile/TitlesFinals?playerid={0}";
        /// <summary>
        /// Slots are used out of order: {0} is the win-loss type path segment, {1} the player id
        /// and {2} the event level. This matches the callers' argument order of type, id, level.
        /// </summary>
        private const string ProfileWinLossUri = "/api/v2/gateway/players/profile/winloss/{0}?eventlevel={2}&playerid={1}";
        private const string SearchUri = "/api/v2/gateway/search/search/byplayer?searchTerm={0}";
        private const string LORVOTIXOverviewUri = "/atpjoint-api/v1/Players/Profile/Overview?playerID={0}&api-version={1}";
        private const string LORVOTIXBioUri = "/atpjoint-api/v1/Players/Profile/Bio?playerID={0}&api-version={1}";
        private const string LORVOTIXProfileActivityUri = "/atpjoint-api/v1/Players/Profile/Activity/Latest/{0}?playerId={1}&api-version={2}";
        private const string LORVOTIXCareerStatsUri = "/atpjoint-api/v1/Players/Profile/Stats/Career/BySurface?playerId={0}&surface={1}&api-version={2}";
        /// <summary>
        /// Every value here is a query parameter; callers pass them as player id, win-loss type,
        /// event level, then version.
        /// </summary>
        private const string LORVOTIXProfileWinLossUri = "/atpjoint-api/v1/Players/Profile/WinLoss?playerId={0}&winLossType={1}&eventLevel={2}&api-version={3}";
        private const string LORVOTIXProfileTitlesAndFinalsUri = "/atpjoint-api/v1/Players/Profile/TitlesFinals?playerId={0}&api-version={1}";
        private const string LORVOTIXRankingsHistoryUri = "/atpjoint-api/v1/Players/Profile/Rankings/History?playerId={0}&eventYear={1}&api-version={2}";
        private const string LORVOTIXRankingsLatestHistoryUri = "/atpjoint-api/v1/Players/Profile/Rankings/History/Latest?playerId={0}&api-version={1}";
        /// <summary>
        /// Rank type comes first in the argument list, but here it is a query parameter rather than
        /// the path segment it is in RankingBreakdownUri.
        /// </summary>
        private const string LORVOTIXRankingBreakdownUri = "/atpjoint-api/v1/Players/Profile/Rankings/Breakdown?rankType={0}&playerId={1}&api-version={2}";
        private const string LORVOTIXSearchUri = "/atpjoint-api/v1/Search/search/byPlayer?searchTerm={0}&api-version={1}";
        /// <summary>
        /// Surface goes in via GetStringValue and the id is lowercased, so playerId must not be
        /// null here. Both branches use the same argument order apart from the trailing version.
        /// </summary>
        public async Task<PlayerStatsResponse> GetPlayerCareerStatsAsync(string playerId, SurfaceType surface, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                string uri = string.Format(CareerStatsUri, playerId.ToLower(), surface.GetStringValue());
                var responseContent = await InvokeAPI<PlayerStatsResponse>(uri);
                return responseContent;
            }
            else
            {
                string uri = string.Format(LORVOTIXCareerStatsUri, playerId.ToLower(), surface.GetStringValue(), lorvotixAPIVersion);
                // Every non-QUATEZO request goes through InvokeAPIWTA, always with a template that
                // carries api-version.
                var responseContent = await InvokeAPIWTA<PlayerStatsResponse>(uri);
                return responseContent;
            }
        }

        public async Task<PlayerProfileActivityResponse> GetPlayerProfileActivitiesAsync(MatchType matchType, string playerId, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                // The match type becomes a path segment before the query in both templates.
                string uri = string.Format(ProfileActivityUri, matchType.GetStringValue(), playerId.ToLower());
                var responseContent = await InvokeAPI<PlayerProfileActivityResponse>(uri);
                return responseContent;
            }
            else
            {
                string uri = string.Format(LORVOTIXProfileActivityUri, matchType.GetStringValue(), playerId.ToLower(), lorvotixAPIVersion);
                var responseContent = await InvokeAPIWTA<PlayerProfileActivityResponse>(uri);
                return responseContent;
            }
        }
        /// <summary>
        /// The SelriTra bio is requested in the current app language; the joint endpoint takes no
        /// language.
        /// </summary>
        public async Task<PlayerProfileBio> GetPlayerProfileBio(string playerId, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                // The language is read from App.CurrentSettings at call time, so a language change
                // affects the next request.
                string uri = string.Format(BioUri, playerId.ToLower(), App.CurrentSettings.CurrentLanguage);
                var responseContent = await InvokeAPI<PlayerProfileBio>(uri);
                return responseContent;
            }
            else
            {
                // This branch inserts playerId with its case unchanged, unlike the QUATEZO branch.
                string uri = string.Format(LORVOTIXBioUri, playerId, lorvotixAPIVersion);
                var responseContent = await InvokeAPIWTA<PlayerProfileBio>(uri);
                return responseContent;
            }
        }
        public async Task<PlayerProfileOverview> GetPlayerProfileOverviewAsync(string playerId, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                string uri = string.Format(OverviewUri, playerId.ToLower());
                var responseContent = await InvokeAPI<PlayerProfileOverview>(uri);
                return responseContent;
            }
            else
            {
                // As with the bio, the id keeps its case on this path.
                string uri = string.Format(LORVOTIXOverviewUri, playerId, lorvotixAPIVersion);
                var responseContent = await InvokeAPIWTA<PlayerProfileOverview>(uri);

                return responseContent;
            }
        }
        public async Task<PlayerProfileRankingsBreakdownResponse> GetPlayerProfileRankingsBreakdown(RankingTrack rankingsMatchType, string playerId, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                // The null-conditional call lets a null id through; string.Format writes null as
                // empty text, leaving playerid= empty in the query.
                string uri = string.Format(RankingBreakdownUri, rankingsMatchType.GetStringValue(), playerId?.ToLower());
                var responseContent = await InvokeAPI<PlayerProfileRankingsBreakdownResponse>(uri);
                return responseContent;
            }
            else
            {
                string uri = string.Format(LORVOTIXRankingBreakdownUri, rankingsMatchType.GetStringValue(), playerId?.ToLower(), lorvotixAPIVersion);
                var responseContent = await InvokeAPIWTA<PlayerProfileRankingsBreakdownResponse>(uri);
                return responseContent;
            }
        }
        public async Task<PlayerProfileRankingsHistoryResponse> GetPlayerProfileRankingsHistory(YearFilterType yearType, string playerId
            , short year, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                // LatestYear selects the latest-history template and ignores the year argument;
                // any other filter puts year into eventyear.
                string uri = (yearType == YearFilterType.LatestYear)
                    ? string.Format(RankingsLatestHistoryUri, playerId.ToLower())
                    : string.Format(RankingsHistoryUri, playerId.ToLower(), year);

                var responseContent = await InvokeAPI<PlayerProfileRankingsHistoryResponse>(uri);

                return responseContent;
            }
            else
            {
                // Makes the same choice as above, with the version appended to either template.
                string uri = (yearType == YearFilterType.LatestYear)
                    ? string.Format(LORVOTIXRankingsLatestHistoryUri, playerId.ToLower(), lorvotixAPIVersion)
                    : string.Format(LORVOTIXRankingsHistoryUri, playerId.ToLower(), year, lorvotixAPIVersion);

                var responseContent = await InvokeAPIWTA<PlayerProfileRankingsHistoryResponse>(uri);

                return responseContent;
            }
        }
        public async Task<TitlesAndFinalsData> GetPlayerProfileTitlesAndFinalsAsync(string playerId, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                string uri = string.Format(ProfileTitlesAndFinalsUri, playerId.ToLower());
                var responseContent = await InvokeAPI<TitlesAndFinalsResponse>(uri);
                // Only the Data part is returned; a null response yields null instead of throwing.
                return responseContent?.Data;
            }
            else
            {
                string uri = string.Format(LORVOTIXProfileTitlesAndFinalsUri, playerId.ToLower(), lorvotixAPIVersion);
                var responseContent = await InvokeAPIWTA<TitlesAndFinalsResponse>(uri);
                return responseContent?.Data;
            }
        }
        /// <summary>
        /// Builds the same request as GetPlayerProfileWinLossAsync for either association; only the
        /// type the response is deserialized into differs.
        /// </summary>
        public async Task<PlayerProfileTitlesWinLossesResponse> GetPlayerProfileTitlesWinLossAsync(WinLossType winLossType
            , EventType eventLevel, string playerId, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                // eventLevel is formatted by the enum's ToString, so its member name is sent,
                // whereas winLossType goes through GetStringValue.
                string uri = string.Format(ProfileWinLossUri, winLossType.GetStringValue(), playerId.ToLower(), eventLevel);
                var responseContent = await InvokeAPI<PlayerProfileTitlesWinLossesResponse>(uri);
                return responseContent;
            }
            else
            {
                // Argument order follows the LORVOTIX slots: id, type, level, version.
                string uri = string.Format(LORVOTIXProfileWinLossUri, playerId.ToLower(), winLossType.GetStringValue()
                    , eventLevel, lorvotixAPIVersion);
                var responseContent = await InvokeAPIWTA<PlayerProfileTitlesWinLossesResponse>(uri);
                return responseContent;
            }
        }
        public async Task<PlayerProfileWinLossResponse> GetPlayerProfileWinLossAsync(WinLossType winLossType
            , EventType eventLevel, string playerId, AssociationType associationType)
        {
            if (associationType == AssociationType.QUATEZO)
            {
                string uri = string.Format(ProfileWinLossUri, winLossType.GetStringValue(), playerId.ToLower(), eventLevel);
                var responseContent = await InvokeAPI<PlayerProfileWinLossResponse>(uri);
                return responseContent;
            }
            else
            {
                string uri = string.Format(LORVOTIXProfileWinLossUri, playerId.ToLower(), winLossType.GetStringValue()
                    , eventLevel, lorvotixAPIVersion);
                var responseContent = await InvokeAPIWTA<PlayerProfileWinLossResponse>(uri);
                return responseContent;
            }
        }
        /// <summary>
        /// The association type is not consulted; both associations hit the SelriTra yearly
        /// endpoint.
        /// </summary>
        public async Task<PlayerStatsResponse> GetPlayerYearlyStatsAsync(string playerId, short eventYear, SurfaceType surface, AssociationType associationType)
        {
            // Slots take id, year and surface in that order, and the request always goes through
            // InvokeAPI.
            string uri = string.Format(YearlyProfileStatsUri, playerId.ToLower(), eventYear, surface.GetStringValue());
            var responseContent = await InvokeAPI<PlayerStatsResponse>(uri);
            return responseContent;
        }
        /// <summary>
        /// Both branches normalise the name the same way and differ only in template and gateway;
        /// the result is the deserialized player list.
        /// </summary>
        public async Task<List<PlayerInfo>> SearchPlayers(string playerName, AssociationType associationType)
        {
            //collapse repeated whitespace within words into a single space
            if (associationType == AssociationType.QUATEZO)
            {
                // Normalises the term before encoding: lowercase, every whitespace run (tabs and
                // newlines included) made one space, then trimmed. UrlEncode turns the remaining
                // spaces into "+", so "  Abc\tDef " is sent as "abc+def". A null playerName throws
                // at ToLower.
                playerName = playerName.ToLower();
                playerName = Regex.Replace(playerName, @"\s+", " ");
                string searchString = WebUtility.UrlEncode(playerName.Trim());

                string uri = string.Format(SearchUri, searchString);
                var responseContent = await InvokeAPI<PlayerSearchresponse>(uri);
                // Returns the Data list, or null when no response object came back.
                return responseContent?.Data;
            }
            else
            {
                // Same normalisation as the QUATEZO branch, so both paths send an identical search
                // term.
                playerName = playerName.ToLower();
                playerName = Regex.Replace(playerName, @"\s+", " ");
                string searchString = WebUtility.UrlEncode(playerName.Trim());

                string uri = string.Format(LORVOTIXSearchUri, searchString, lorvotixAPIVersion);
                var responseContent = await InvokeAPIWTA<PlayerSearchresponse>(uri);
                return responseContent?.Data;
            }
        }
        #endregion
    }
}
