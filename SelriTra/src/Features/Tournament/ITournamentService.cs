/*
 * Declares async lookups for tournament data: calendars by year and type, and for a single event
 * its profile overview, featured players, seeds, past champions, and points and prize money. The
 * event calls take a short year, an int eventId and a TournamentType. Past champions also take a
 * MatchType.
 */
using SelriTra.Features.Tournament.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using System.Threading.Tasks;

namespace SelriTra.Features.Tournament
{
    public interface ITournamentService
    {
        Task<TournamentCalendarData> GetTournamentsCalendars(short year, TournamentType type);
        Task<TournamentProfileOverview> GetTournamentProfileOverview(short year, int eventId, TournamentType tournamentType);
        Task<TournamentProfileFeaturedWhoPlayed> GetTournamentProfileFeaturedWhoPlayed(short year, int eventId, TournamentType tournamentType);
        Task<TournamentProfileSeeds> GetTournamentProfileSeeds(short year, int eventId, TournamentType tournamentType);
        Task<TournamentPastChampion> GetTournamentPastChampions(MatchType matchType, short year, int eventId, TournamentType tournamentType);
        Task<TournamentPointAndPrizeMoney> GetTournamentPointsAndPrizeMoney(short year, int eventId, TournamentType tournamentType);
    }
}
