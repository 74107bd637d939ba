using SelriTra.Extensions;
using SelriTra.Features.Tournament.Models;
using SelriTra.Models.Enums;
using SelriTra.Services;
using System;
using System.Threading.Tasks;

namespace SelriTra.Features.Tournament
{
    /// <summary>
    /// Each call builds a URI for either the tour gateway or the LORVOTIX joint API from the tournament
    /// type and routes it through the matching invoke method of the base class.
    /// </summary>
    public class TournamentService : AppMBaaSBase, ITournamentService
    {
        #region Constants

        private const string PastChampionsUri = "/api/v2/gateway/tournament/profile/winners/{0}?eventyear={1}&eventid={2}";
        private const string PrizeMoneyUri = "/api/v2/gateway/tournament/profile/pointsprize?eventyear={0}&eventid={1}";
        private const string WhoPlayedUri = "/api/v2/gateway/tournament/hero?eventyear={0}&eventid={1}";
        private const string OverViewUri = "/api/v2/gateway/tournament/profile?eventyear={0}&eventid={1}&language={2}";
        private const string SeedsUri = "/api/v2/gateway/tournament/profile/seeds?eventyear={0}&eventid={1}";
        private const string CalendarUri = "/api/v2/gateway/tournament/calendar/{0}?eventyear={1}&language={2}";
        /// <summary>
        /// Only placeholder {1} appears here, so the year must stay second among the format
        /// arguments; the type in slot {0} and the language in slot {2} are ignored.
        /// </summary>
        private const string LORVOTIXCalendarUri = "/atpjoint-api/v1/Tournament/Calendar/Tour?tournamentYear={1}";

        private const string LORVOTIXOverViewUri = "/atpjoint-api/v1/Tournament/Profile?eventYear={0}&eventid={1}";
        private const string LORVOTIXPrizeMoneyUri = "/atpjoint-api/v1/Tournament/Profile/PointsPrize?eventyear={0}&eventid={1}";
        private const string LORVOTIXWhoPlayedUri = "/atpjoint-api/v1/Tournament/Hero?eventyear={0}&eventid={1}";
        private const string LORVOTIXSeedsUri = "/atpjoint-api/v1/Tournament/Profile/Seeds?eventyear={0}&eventid={1}";
        private const string LORVOTIXPastChampionsUri = "/atpjoint-api/v1/Tournament/Profile/Winners/{0}?eventyear={1}&eventid={2}";

        #endregion

        #region ITournamentService implementation

        /// <see cref="ITournamentService.GetTournamentPastChampions(MatchType, short, int, TournamentType)"/>
        public async Task<TournamentPastChampion> GetTournamentPastChampions(MatchType matchType, short year, int eventId,TournamentType tournamentType)
        {
            string uri;
            // Any type other than Tour falls through to the LORVOTIX endpoints, here and in the methods
            // below except the calendar.
            if (tournamentType == TournamentType.Tour)
            {
                // The match type's string value becomes a path segment, while year and event id go
                // in the query.
                uri = string.Format(PastChampionsUri, matchType.GetStringValue(), year, eventId);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                TournamentPastChampionResponse result = await InvokeAPI<TournamentPastChampionResponse>(uri); 
                // A null response gives null instead of throwing, so callers must handle a missing
                // result.
                return result?.Data;
            }
            else 
            {
                // The LORVOTIX template has placeholders {0} to {2} only, so the language argument is
                // ignored by string.Format and no language is sent.
                uri = string.Format(LORVOTIXPastChampionsUri, matchType.GetStringValue(), year, eventId,App.CurrentSettings.CurrentLanguage);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                TournamentPastChampionResponse result = await InvokeAPIWTA<TournamentPastChampionResponse>(uri);

                return result?.Data;
            }
            
        }

        /// <see cref="ITournamentService.GetTournamentPointsAndPrizeMoney(short, int, TournamentType)"/>
        public async Task<TournamentPointAndPrizeMoney> GetTournamentPointsAndPrizeMoney(short year, int eventId,TournamentType tournamentType)
        {
            string uri;
            if (tournamentType == TournamentType.Tour)
            {
                uri = string.Format(PrizeMoneyUri, year, eventId);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                TournamentPointAndPrizeMoneyResponse result = await InvokeAPI<TournamentPointAndPrizeMoneyResponse>(uri);
                return result?.Data;
            }
            else
            {
                // The language argument has no placeholder in this template and is dropped.
                uri = string.Format(LORVOTIXPrizeMoneyUri, year, eventId,App.CurrentSettings.CurrentLanguage);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                TournamentPointAndPrizeMoneyResponse result = await InvokeAPIWTA<TournamentPointAndPrizeMoneyResponse>(uri);
                return result?.Data;
            }
        }

        /// <see cref="ITournamentService.GetTournamentProfileFeaturedWhoPlayed(short, int, TournamentType)"/>
        public async Task<TournamentProfileFeaturedWhoPlayed> GetTournamentProfileFeaturedWhoPlayed(short year, int eventId, TournamentType tournamentType)
        {
            string uri;
            if (tournamentType == TournamentType.Tour)
            {
                uri = string.Format(WhoPlayedUri, year, eventId);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                TournamentProfileWhoPlayed result = await InvokeAPI<TournamentProfileWhoPlayed>(uri);
                // This response exposes its payload as Content rather than Data, unlike the other
                // wrapper types.
                return result?.Content;
            }
            else
            {
                uri = string.Format(LORVOTIXWhoPlayedUri, year, eventId);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                TournamentProfileWhoPlayed result = await InvokeAPIWTA<TournamentProfileWhoPlayed>(uri);
                return result?.Content;
            }
        }

        /// <see cref="ITournamentService.GetTournamentProfileOverview(short, int, TournamentType)"/>
        public async Task<TournamentProfileOverview> GetTournamentProfileOverview(short year, int eventId, TournamentType tournamentType)
        {
            string uri;
            if (tournamentType == TournamentType.Tour)
            {
                // Of the tour requests, only overview and calendar carry the user's language,
                // taken from the current settings when the call is made.
                uri = string.Format(OverViewUri, year, eventId, App.CurrentSettings.CurrentLanguage);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                return await InvokeAPI<TournamentProfileOverview>(uri);
            }
            else
            {
                // The LORVOTIX overview template has no language placeholder, so the request does not
                // depend on the current language.
                uri = string.Format(LORVOTIXOverViewUri, year, eventId, App.CurrentSettings.CurrentLanguage);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                return await InvokeAPIWTA<TournamentProfileOverview>(uri);
            }
        }

        /// <see cref="ITournamentService.GetTournamentProfileSeeds(short, int, TournamentType)"/>
        public async Task<TournamentProfileSeeds> GetTournamentProfileSeeds(short year, int eventId,TournamentType tournamentType)
        {
            string uri;
            if (tournamentType == TournamentType.Tour)
            {
                uri = string.Format(SeedsUri, year, eventId);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                TournamentProfileSeedsResponse result = await InvokeAPI<TournamentProfileSeedsResponse>(uri); 
                return result?.Data;
            }
            else
            {
                // The LORVOTIX seeds template takes year and event id only; the language argument is
                // ignored.
                uri = string.Format(LORVOTIXSeedsUri, year, eventId, App.CurrentSettings.CurrentLanguage);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                TournamentProfileSeedsResponse result = await InvokeAPIWTA<TournamentProfileSeedsResponse>(uri);
                return result?.Data;
            }
        }

        /// <see cref="ITournamentService.GetTournamentsCalendars(short, TournamentType)"/>
        public async Task<TournamentCalendarData> GetTournamentsCalendars(short year, TournamentType type)
        {
            string uri;

            // Unlike the other methods, this one tests for LORVOTIX, so any type other than LORVOTIX, Tour
            // included, uses the tour calendar endpoint.
            if (type == TournamentType.LORVOTIX)
            {
                // string.Format ignores surplus arguments, so only the year ends up in this URI.
                uri = string.Format(LORVOTIXCalendarUri, type.GetStringValue(), year, App.CurrentSettings.CurrentLanguage);

                return await InvokeAPIWTA<TournamentCalendarData>(uri);
            }
            else
            {
                // The type's string value selects the calendar path segment, and the year and
                // language go in the query.
                uri = string.Format(CalendarUri, type.GetStringValue(), year, App.CurrentSettings.CurrentLanguage);

                // Invoke and return the API, NOTE: If not authenticated it calls the anonymous API
                return await InvokeAPI<TournamentCalendarData>(uri);
            }
        }


        #endregion
    }
}
