using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTra.Abstractions;
using SelriTra.Extensions;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Models.CompletedMatchScores;
using SelriTra.Models.Enums;
using SelriTra.Services;
using SelriTra.Utils;
using Xamarin.Forms;
using Timer = System.Timers.Timer;

namespace SelriTra.Features.Scores.Services
{
    /// <summary>
    /// Polls live scores on a timer and broadcasts each result through MessagingCenter. What it
    /// polls depends on IsHomePageVisible and LiveEvent.
    /// </summary>
    public class ScoresService : AppMBaaSBase, IScoresService
    {
        /// <summary>
        /// This is null until InitiateLiveScores runs, and null again after StopLiveScores. OnTimer
        /// checks it for null before restarting, so a stop during a poll ends the loop.
        /// </summary>
        private Timer LiveScoreTimer;
        /// <summary>
        /// The event polled for live scores when the home page is not visible. If it is null, ticks
        /// off the home page send nothing.
        /// </summary>
        public EventForLiveScore LiveEvent { get; set; }
        /// <summary>
        /// When true, the timer fetches top matches instead of the scores for LiveEvent.
        /// </summary>
        public bool IsHomePageVisible { get; set; }
        /// <summary>
        /// Set for the length of one poll, so a tick that fires while a fetch is still awaiting
        /// returns at once instead of overlapping it.
        /// </summary>
        private bool IsBusyWithLiveScores;
        private readonly ITelemetryService telemetryService;
        /// <summary>
        /// The v2 gateway paths are sent with InvokeAPI. The "/atpjoint-api" paths are sent with
        /// InvokeAPIWTA and carry an explicit api-version.
        /// </summary>
        const string LiveMatcheIdsUri = "/api/v2/gateway/LiveMatches/Tournaments/CurrentlyLive";
        const string TopMatchesUri = "/api/v2/gateway/scores/top/currentweek?language={0}";
        const string LiveMatchesScoreUri = "/api/v2/gateway/livematches?eventid={0}&eventYear={1}";
        const string LiveEventsUri = "/api/v2/gateway/scores/events/CurrentWeek?EventType={0}";
        const string CompletedMatchesUri = "/api/v2/gateway/results/completed?eventId={0}&eventYear={1}";
        /// <summary>
        /// The placeholders are ordered matchType, eventYear, eventId, which is not the method's
        /// argument order. GetGroupStandingsDataAsync reorders them to match.
        /// </summary>
        const string GroupStandingsUri = "/api/v2/gateway/groupstandings/{0}?eventyear={1}&eventid={2}";
        const string CurrentWeekScheduleUri = "/api/v2/gateway/scores/schedule?eventId={0}&eventYear={1}";
        const string LorvotixCurrentWeekScheduleUri = "/atpjoint-api/v1/Scores/Schedule?eventId={0}&eventYear={1}&api-version={2}";
        const string DrawEventsUri = "/api/v2/gateway/draws/events/list?eventId={0}&eventYear={1}";
        /// <summary>
        /// Year comes before id here, unlike DrawEventsUri. The callers pass the arguments in each
        /// template's own order.
        /// </summary>
        const string LORVOTIXDrawEventsUri = "/atpjoint-api/v1/TournamentDraws/events?eventYear={0}&eventId={1}&api-version={2}";
        const string TournamentDrawsUri = "/api/v2/gateway/draws/{0}?eventId={1}&eventYear={2}";
        const string LORVOTIXTournamentDrawsUri = "/atpjoint-api/v1/TournamentDraws/draws?eventYear={0}&eventId={1}&drawType={2}&api-version={3}";
        /// <summary>
        /// This one template serves both the availability check and the draw-event fetch, with the
        /// tournament type lowercased into the query.
        /// </summary>
        const string DrawsByTournamentTypeUri = "/api/gateway/draws.drawarchiveevents?eventtype={0}&eventid={1}";
        const string ArchiveDrawsUri = "/api/gateway/draws.drawarchiveevents?eventId={0}&eventyear={1}";
        const string TeamCupTieDetails = "/api/v2/gateway/draws/teamcup/tiedetails?eventyear={0}&eventId={1}&teamcountrycode={2}&opponentteamcountrycode={3}&isroundrobin={4}";
        const string TeamCupGroupStandingsUri = "/api/v2/gateway/groupstandings/team?eventyear={0}&eventid={1}";
        const string TeamCupFinal8PictureUri = "/api/v2/gateway/draws/teamcup/final8picture?eventyear={0}&eventid={1}";
        const string TeamCupKnockOuttiesUri = "/api/v2/gateway/draws/teamcup/knockout/ties?eventid={0}&eventYear={1}";

        /// <summary>
        /// The telemetry service is resolved once here, so ServiceLocator must have
        /// ITelemetryService registered before the first ScoresService is built.
        /// </summary>
        public ScoresService()
        {
            telemetryService = ServiceLocator.Instance.Resolve<ITelemetryService>();
        }

        /// <summary>
        /// Gets the live matchIds
        /// </summary>
        /// <returns></returns>
        public async Task<List<int>> GetLiveMatchIds()
        {
            // Returns null if the response, its Data, or its EventIds is null. Callers must treat
            // null differently from an empty list.
            var eventListData = await InvokeAPI<CurrentEventResponse>(LiveMatcheIdsUri);
            return eventListData?.Data?.EventIds;
        }

        /// <summary>
        /// Gets the match live scores by event
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="eventYear"></param>
        /// <returns></returns>
        public async Task<LiveJointMatchResponse> GetMatchLiveScoresByIdAsync(int eventId, short eventYear)
        {
            var uri = string.Format(LiveMatchesScoreUri, eventId, eventYear);
            return await InvokeAPI<LiveJointMatchResponse>(uri);
        }

        /// <summary>
        /// Gets the top matches
        /// </summary>
        /// <returns></returns>
        public async Task<List<Match>> GetTopMatchesAsync()
        {
            // The request is localised with the current app language, so displayed names follow
            // the setting at the time of the call.
            var uri = string.Format(TopMatchesUri, App.CurrentSettings.CurrentLanguage);
            var data = await InvokeAPI<TopMatchesResponse>(uri);
            // Returns null when there is no payload, and returns an empty list when events exist
            // but carry no matches. The timer only broadcasts a non-null result.
            if (data?.Data != null)
            {
                // Each match is stamped with its parent event's id, name and type before
                // flattening, because the flat list loses the grouping.
                data.Data.ForEach(k =>
                {
                    k.Matches?.ForEach(item =>
                    {
                        item.TournamentId = k.EventId;
                        item.EventDisplayName = k.EventDisplayName;
                        item.EventType = k.EventType;
                    });
                });
                // Events with a null Matches list add nothing instead of throwing inside
                // SelectMany.
                return data.Data.SelectMany(k => k.Matches ?? Enumerable.Empty<Match>()).ToList();
            }
            return null;
        }



        /// <summary>
        /// Gets the scores banners.
        /// </summary>
        /// <returns>The scores banners.</returns>
        public async Task<ScoresBannerCollection> GetScoresBanners(TournamentType tournamentType)
        {
            // The tournament type is sent as its GetStringValue text, not as its enum name.
            var uri = string.Format(LiveEventsUri, tournamentType.GetStringValue());
            return await InvokeAPI<ScoresBannerCollection>(uri);
        }
        /// <summary>
        /// Gets the Live events
        /// </summary>
        /// <returns></returns>
        public async Task<LiveEventsResponse> GetLiveEventsAsync()
        {
            // "All" requests events of every type for the current week.
            var uri = string.Format(LiveEventsUri, "All");
            return await InvokeAPI<LiveEventsResponse>(uri);
        }


        /// <summary>
        /// Gets the completed match scores asynchronous.
        /// </summary>
        /// <returns>The completed match scores asynchronous.</returns>
        /// <param name="eventId">eventId.</param>
        /// <param name="eventYear">eventYear.</param>
        public async Task<CompletedMatchScores> GetCompletedMatchScoresAsync(int eventId, short eventYear)
        {
            var uri = string.Format(CompletedMatchesUri, eventId, eventYear, App.CurrentSettings.CurrentLanguage);
            return await InvokeAPI<CompletedMatchScores>(uri);
        }


        /// <summary>
        /// Gets the group standings data.
        /// </summary>
        /// <returns>The group standings data.</returns>
        public async Task<FinalsGroupStandings> GetGroupStandingsDataAsync(string matchType, int eventId, short eventYear)
        {
            // The arguments are reordered to the template's order: type, then year, then id.
            var uri = string.Format(GroupStandingsUri, matchType, eventYear, eventId);
            return await InvokeAPI<FinalsGroupStandings>(uri);
        }

        public async Task<TournamentScoresScheduleData> GetTournamentScoresScheduleAsync(int eventId, short eventYear, SelriTra.Models.Enums.AssociationType associationType)
        {
            // QUATEZO uses the v2 gateway. Every other association goes to the joint API with
            // api-version 1.0.
            if (associationType.Equals(SelriTra.Models.Enums.AssociationType.QUATEZO))
            {
                var uri = string.Format(CurrentWeekScheduleUri, eventId, eventYear);
                return await InvokeAPI<TournamentScoresScheduleData>(uri);
            }
            else
            {
                // The version 1.0 is formatted with the current culture, so the query text depends
                // on the device culture.
                var uri = string.Format(LorvotixCurrentWeekScheduleUri, eventId, eventYear, 1.0);
                return await InvokeAPIWTA<TournamentScoresScheduleData>(uri);
            }
        }

        public async Task<TournamentScoresDrawEvent> GetDrawEventDataAsync(int eventId, short eventYear, SelriTra.Models.Enums.AssociationType associationType)
        {
            if (associationType.Equals(SelriTra.Models.Enums.AssociationType.QUATEZO))
            {
                var uri = string.Format(DrawEventsUri, eventId, eventYear);
                return await InvokeAPI<TournamentScoresDrawEvent>(uri);
            }
            else
            {
                // Year and id are passed in the joint template's order, which is the reverse of
                // the QUATEZO template.
                var uri = string.Format(LORVOTIXDrawEventsUri, eventYear, eventId, 1.0);
                return await InvokeAPIWTA<TournamentScoresDrawEvent>(uri);
            }
        }


        /// <summary>
        /// Gets the tournament draw async.
        /// </summary>
        /// <returns>The tournament draw async.</returns>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="drawType">Draw type.</param>
        public async Task<TournamentDraw> GetTournamentDrawAsync(int eventId, int eventYear, DrawEventType drawType, AssociationType associationType)
        {
            if (associationType.Equals(SelriTra.Models.Enums.AssociationType.QUATEZO))
            {
                // The draw type enum name is lowercased into the path, for example a value named
                // Singles becomes "singles".
                var uri = string.Format(TournamentDrawsUri, drawType.ToString().ToLower(), eventId, eventYear);
                return await InvokeAPI<TournamentDraw>(uri);
            }
            else
            {
                // Same lowercased draw type, but placed in the query after year and id.
                var uri = string.Format(LORVOTIXTournamentDrawsUri, eventYear, eventId, drawType.ToString().ToLower(), 1.0);
                return await InvokeAPIWTA<TournamentDraw>(uri);
            }
        }


        /// <summary>
        /// Gets the is tournament draw available asynchronous.
        /// </summary>
        /// <returns>The is tournament draw available asynchronous.</returns>
        /// <param name="tournamentType">Tournament type.</param>
        /// <param name="eventId">Event identifier.</param>
        public async Task<bool> GetIsTournamentDrawAvailableAsync(TournamentType tournamentType, int eventId)
        {
            // Stays false on a null response, missing data, or an empty list of draw events.
            bool IsTournamentDrawAvailable = false;

            var uri = string.Format(DrawsByTournamentTypeUri, tournamentType.ToString().ToLower(), eventId);
            var response = await InvokeAPI<TournamentScoresDrawEvent>(uri);
            if (response != null)
            {
                var drawEvents = response?.Data;
                if (drawEvents?.TournamentDrawEventsItem != null && drawEvents.TournamentDrawEventsItem.Any())
                {
                    // A single published draw event is enough for the result to be true.
                    IsTournamentDrawAvailable = drawEvents.TournamentDrawEventsItem.FirstOrDefault(d => d.IsDrawPublished) != null;
                }
            }
            return IsTournamentDrawAvailable;
        }

        /// <summary>
        /// Gets the tournament draw events by tournament type asynchronous.
        /// </summary>
        /// <returns>The tournament draw events.</returns>
        /// <param name="tournamentType">Tournament type.</param>
        /// <param name="eventId">Event identifier.</param>
        public async Task<TournamentScoresDrawEvent> GetTournamentDrawAvailableAsync(TournamentType tournamentType, int eventId)
        {
            var uri = string.Format(DrawsByTournamentTypeUri, tournamentType.ToString().ToLower(), eventId);
            return await InvokeAPI<TournamentScoresDrawEvent>(uri);

        }


        /// <summary>
        /// Gets the tournament archive draw event data.
        /// </summary>
        /// <returns>The tournament archive draw event data.</returns>
        /// <param name="eventId">Event identifier.</param>
        public async Task<TournamentScoresDrawEvent> GetTournamentArchiveDrawEventData(int eventId, string eventYear)
        {
            var uri = string.Format(ArchiveDrawsUri, eventId, eventYear);
            return await InvokeAPI<TournamentScoresDrawEvent>(uri);
        }

        /// <summary>
        /// Gets the team cup tiedetails asynchronous.
        /// </summary>
        /// <returns>The team cup tiedetails asynchronous.</returns>
        /// <param name="eventYear">Event year.</param>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="teamCountryCode">Team country code.</param>
        /// <param name="opponentteamCountryCode">Opponentteam country code.</param>
        /// <param name="isroundRobin">If set to <c>true</c> isround robin.</param>
        public async Task<TeamCupTiedetails> GetTeamCupTiedetails(int eventYear, int eventId, string teamCountryCode, string opponentteamCountryCode, bool isroundRobin)
        {
            // The bool is formatted as "True" or "False" in the query.
            var uri = string.Format(TeamCupTieDetails, eventYear, eventId, teamCountryCode, opponentteamCountryCode, isroundRobin);
            return await InvokeAPI<Features.JaltaNixScores.Models.TeamCupTiedetails>(uri);
        }

        /// <summary>
        /// Gets the team cup group standings data async.
        /// </summary>
        /// <returns>The team cup group standings data async.</returns>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="eventYear">Event year.</param>
        public async Task<TeamCupGroupStandings> GetTeamCupGroupStandingsDataAsync(int eventId, short eventYear)
        {
            var uri = string.Format(TeamCupGroupStandingsUri, eventYear, eventId);
            return await InvokeAPI<Features.JaltaNixScores.Models.TeamCupGroupStandings>(uri);
        }




        /// <summary>
        /// Gets the team cup final8picture data async.
        /// </summary>
        /// <returns>The team cup final8picture data async.</returns>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="eventYear">Event year.</param>
        public async Task<JaltaNixFinal8ContentData> GetTeamCupFinal8PictureDataAsync(int eventId, short eventYear)
        {
            var uri = string.Format(TeamCupFinal8PictureUri, eventYear, eventId);
            return await InvokeAPI<Features.JaltaNixScores.Models.JaltaNixFinal8ContentData>(uri);
        }


        /// <summary>
        /// Gets the QUATEZO cup knockout ties.
        /// </summary>
        /// <returns>The QUATEZO cup knockout ties.</returns>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="eventYear">Event year.</param>
        public async Task<TeamCupKnockOut> GetJaltaNixScoreDrawAsync(int eventId, int eventYear)
        {
            var uri = string.Format(TeamCupKnockOuttiesUri, eventId, eventYear);
            return await InvokeAPI<Features.JaltaNixScores.Models.TeamCupKnockOut>(uri);
        }

        /// <summary>
        /// Initiates the live scores.
        /// </summary>
        public void InitiateLiveScores()
        {
            if (LiveScoreTimer == null)
            {
                // The first tick comes after one second. After each poll the interval is reset
                // from settings in OnTimer.
                LiveScoreTimer = new Timer(1000);
                // The handler is attached only when the timer is created, so calling this again
                // does not add a second subscription.
                LiveScoreTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer);
            }
            LiveScoreTimer.Start();
        }

        /// <summary>
        /// Stops the live scores.
        /// </summary>
        public void StopLiveScores()
        {
            // Dispose and clear, so the next InitiateLiveScores builds a fresh timer with the
            // one-second first tick.
            LiveScoreTimer?.Stop();
            LiveScoreTimer?.Dispose();
            LiveScoreTimer = null;
        }

        /// <summary>
        /// This is async void because it is an event handler. Every fetch failure is caught and
        /// sent to telemetry, so nothing escapes to the timer thread.
        /// </summary>
        private async void OnTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (IsBusyWithLiveScores)
            {
                return;
            }
            // The timer is stopped while awaiting, so slow responses do not pile up ticks. It
            // restarts only after the poll finishes.
            LiveScoreTimer?.Stop();
            IsBusyWithLiveScores = true;
            try
            {
                // Only one feed is fetched per tick: top matches on the home page, otherwise the
                // selected live event.
                if (IsHomePageVisible)
                {
                    var data = await GetTopMatchesAsync();
                    if (data != null)
                    {
                        // Subscribers listen for ScoreUpdateMessage with the key "Update".
                        MessagingCenter.Send(new ScoreUpdateMessage { TopMatches = data }, "Update");
                    }
                }
                else
                {
                    if (LiveEvent != null)
                    {
                        var responseData = await GetMatchLiveScoresByIdAsync(LiveEvent.EventId, LiveEvent.EventYear);
                        if (responseData != null)
                        {
                            // Subscribers listen for LiveScoreUpdateMessage with the key
                            // "LiveScores".
                            MessagingCenter.Send(new LiveScoreUpdateMessage { LiveScores = responseData }, "LiveScores");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
            finally
            {
                IsBusyWithLiveScores = false;
            }
            // If StopLiveScores ran during the await, the field is null and polling stays stopped.
            var timer = LiveScoreTimer;
            if (timer != null)
            {
                // The setting is in seconds, so a value of 30 gives a 30000 ms interval. A value
                // of zero or less would be rejected by the timer.
                try
                {
                    timer.Interval = App.CurrentSettings.LiveUpdatesPollingFrequencySeconds * 1000;
                    timer.Start();
                }
                catch (ObjectDisposedException)
                {
                    // StopLiveScores disposed this timer meanwhile, so polling stays stopped.
                }
            }
        }
    }
}
