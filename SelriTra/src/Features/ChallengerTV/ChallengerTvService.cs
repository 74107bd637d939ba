/*
 * Builds gateway endpoint paths from format templates and passes each one to the inherited
 * InvokeAPI, which returns the response typed as ChallengerTvResponse or VideoResponse; no method
 * keeps state between calls.
 */
using System.Threading.Tasks;
using SelriTra.Features.ChallengerTV.Models;
using SelriTra.Models.Enums;
using SelriTra.Services;

namespace SelriTra.Features.ChallengerTV
{
    public class ChallengerTvService : AppMBaaSBase, IChallengerTvService
    {
        private const string CurrentWeekUri = "/api/v2/gateway/challengertv/currentweek";
        private const string VideoSearchByPlayerUri = "/api/v2/gateway/challengertv/searchbyplayer?playerId={0}";
        private const string VideoSearchByTournamentUri = "/api/v2/gateway/challengertv/searchbytournament?eventYear={0}&eventId={1}";
        private const string VideoDataUri = "/api/v2/gateway/challengertv/videoplaylisturl?eventyear={0}&eventid={1}&matchid={2}";

        public async Task<ChallengerTvResponse> GetChallengerTournamentsAsync()
        {
            return await InvokeAPI<ChallengerTvResponse>(CurrentWeekUri);
        }

        public async Task<VideoResponse> GetVideoDataAsync(string eventId, string matchId, short eventYear)
        {
            // Arguments follow the template's placeholder order, so eventYear fills {0}, eventId
            // fills {1} and matchId fills {2}.
            string endPointUri = string.Format(VideoDataUri, eventYear, eventId, matchId);
            return await InvokeAPI<VideoResponse>(endPointUri);
        }

        public async Task<ChallengerTvResponse> GetVideosByAsync(VideoBy videoType, string eventId, short eventYear)
        {
            string endPointUri;
            // Tournament with eventId "42" and eventYear 5 gives
            // searchbytournament?eventYear=5&eventId=42. Player sends eventId as the playerId and
            // ignores eventYear. Any other value falls back to the current-week list and ignores
            // both.
            if (videoType == VideoBy.Tournament)
                endPointUri = string.Format(VideoSearchByTournamentUri, eventYear, eventId);
            else if (videoType == VideoBy.Player)
                endPointUri = string.Format(VideoSearchByPlayerUri, eventId);
            else
                endPointUri = CurrentWeekUri;
            return await InvokeAPI<ChallengerTvResponse>(endPointUri);
        }
    }
}
