/*
 * Declares the scores service: live scores, top matches, banners, completed results, schedules,
 * group standings, draws and team-cup data for an event. Besides the async fetches it holds two
 * pieces of mutable state, LiveEvent and the IsHomePageVisible flag. InitiateLiveScores and
 * StopLiveScores are synchronous, return nothing and come as a start and stop pair. Events are
 * mostly named by an int eventId plus a year, but that year is a short, an int or a string
 * depending on the call.
 */
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Models.CompletedMatchScores;
using SelriTra.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelriTra.Features.Scores.Services
{
    public interface IScoresService
    {
        EventForLiveScore LiveEvent { get; set; }
        Task<List<int>> GetLiveMatchIds();
        bool IsHomePageVisible { get; set; }
		Task<List<Match>> GetTopMatchesAsync();
        Task<LiveJointMatchResponse> GetMatchLiveScoresByIdAsync(int eventId, short eventYear);
        Task<ScoresBannerCollection> GetScoresBanners(TournamentType tournamentType);
        Task<LiveEventsResponse> GetLiveEventsAsync();
        Task<CompletedMatchScores> GetCompletedMatchScoresAsync(int eventId, short eventYear);
        Task<FinalsGroupStandings> GetGroupStandingsDataAsync(string matchType, int eventId, short eventYear);
        Task<TournamentScoresScheduleData> GetTournamentScoresScheduleAsync(int eventId, short eventYear, AssociationType associationType);
        /// <summary>
        /// When a caller omits associationType it becomes QUATEZO, the enum's zero value.
        /// </summary>
        Task<TournamentScoresDrawEvent> GetDrawEventDataAsync(int eventId, short eventYear, AssociationType associationType = AssociationType.QUATEZO);
        /// <summary>
        /// The year is an int here while most score calls take a short; associationType defaults to
        /// QUATEZO.
        /// </summary>
        Task<TournamentDraw> GetTournamentDrawAsync(int eventId , int eventYear, DrawEventType drawType, AssociationType associationType = AssociationType.QUATEZO);
        Task<bool> GetIsTournamentDrawAvailableAsync(TournamentType tournamentType, int eventId);
        Task<TournamentScoresDrawEvent> GetTournamentDrawAvailableAsync(TournamentType tournamentType, int eventId);
        /// <summary>
        /// The year here is a string, unlike every other call in this interface.
        /// </summary>
        Task<TournamentScoresDrawEvent> GetTournamentArchiveDrawEventData(int eventId, string eventYear);
        Task<TeamCupGroupStandings> GetTeamCupGroupStandingsDataAsync(int eventId, short eventYear);
        Task<JaltaNixFinal8ContentData> GetTeamCupFinal8PictureDataAsync(int eventId, short eventYear);
        Task<TeamCupKnockOut> GetJaltaNixScoreDrawAsync(int eventId, int eventYear);
        /// <summary>
        /// The arguments run year first, then event id, which is the reverse of the other calls
        /// here. Swapping them still compiles, because both are ints.
        /// </summary>
        Task<TeamCupTiedetails> GetTeamCupTiedetails(int eventYear, int eventId, string teamCountryCode, string opponentteamCountryCode, bool isroundRobin);
        void InitiateLiveScores();
        void StopLiveScores();
    }
}
