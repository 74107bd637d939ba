/*
 * Async lookups of tournaments, of videos selected by a VideoBy kind for one event and year, and
 * of one match's video data.
 */
using System.Threading.Tasks;
using SelriTra.Features.ChallengerTV.Models;
using SelriTra.Models.Enums;

namespace SelriTra.Features.ChallengerTV
{
    public interface IChallengerTvService
    {
        Task<ChallengerTvResponse> GetChallengerTournamentsAsync();
        Task<ChallengerTvResponse> GetVideosByAsync(VideoBy videoType, string eventId, short eventYear);
        Task<VideoResponse> GetVideoDataAsync(string eventId, string matchId, short eventYear);
    }
}
