/*
 * Fills the draws, team draw, group standings, results and schedule tabs of the current tournament
 * scores page from data the page already holds or fetches through the scoring service. Draw
 * buttons come from the given draw data, or from unpublished placeholders when none arrived, and
 * tapping a published draw either opens its PDF externally or navigates to a draw page. Results
 * and schedules are grouped for display by match date or match time, and flags on each match's
 * TeamTieResults are set before the grouped lists are bound. Most loaders share ActivityIndicator:
 * they clear IsBusy when done and show a notice in place of an empty tab.
 */
using SelriTra.Controls;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.JaltaNixScores.Templates;
using SelriTra.Features.Localization;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Features.Scores.Templates;
using SelriTra.Framework.IoC;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Scores
{
    public partial class CurrentTournamentScoresPage : ContentBasePage
    {
        /// <summary>
        /// Source list for LoadResultScore, which reads Matches without a null check, so it must be
        /// set before results are loaded or filtered.
        /// </summary>
        public Models.CompletedMatchScores.Data _matchesRepository { get; private set; } 
        /// <summary>
        /// Assigns DrawsTab.DrawItems and clears the busy indicator; any exception is logged and
        /// swallowed rather than rethrown.
        /// </summary>
        private void LoadDraws(TournamentScoresDrawEventData tournamentDrawData)
        {
            try
            {
                // QUATEZO events and Grand Slam events, matched on either event code without regard to
                // case, get the singles, doubles and qualifying placeholders. All other events get
                // the second set.
                if (CurrentTournamentHeaderInfo.Org.Equals(AssociationType.QUATEZO.ToString()) ||
                    string.Compare(_eventType, "GS", true) == 0 || string.Compare(_eventType, "Grand Slam", true) == 0)
                {
                    // A null list makes the null-conditional Count null, and null > 0 is false, so
                    // both null data and an empty list fall to the placeholders.
                    if (tournamentDrawData != null && tournamentDrawData.TournamentDrawEventsItem?.Count > 0)
                    {
                        DrawsTab.DrawItems = tournamentDrawData?.TournamentDrawEventsItem;
                    }
                    else
                    {
                        // Only the item list of this object is used; the placeholders are all
                        // unpublished, so the tap handler ignores them.
                        var tournamentDrawEventType = new TournamentScoresDrawEventData()
                        {
                            EventYear = App.CurrentSettings.CurrentEventYear,
                            EventId = 0,
                            EventType = "",
                            TournamentDrawEventsItem = new List<TournamentScoresDrawEventItem>()
                                                        {   new TournamentScoresDrawEventItem(){ DrawEventType = "MS", IsDrawPublished = false},
                                                            new TournamentScoresDrawEventItem(){ DrawEventType = "MD", IsDrawPublished = false},
                                                            new TournamentScoresDrawEventItem(){ DrawEventType = "QS", IsDrawPublished = false},
                                                            new TournamentScoresDrawEventItem(){ DrawEventType = "QD", IsDrawPublished = false},}
                        };
                        DrawsTab.DrawItems = tournamentDrawEventType.TournamentDrawEventsItem;
                    }
                }
                else
                {
                    if (tournamentDrawData != null && tournamentDrawData.TournamentDrawEventsItem?.Count > 0)
                    {
                        DrawsTab.DrawItems = tournamentDrawData?.TournamentDrawEventsItem;
                    }
                    else
                    {
                        var tournamentDrawEventType = new TournamentScoresDrawEventData()
                        {
                            EventYear = App.CurrentSettings.CurrentEventYear,
                            EventId = 0,
                            EventType = "",
                            TournamentDrawEventsItem = new List<TournamentScoresDrawEventItem>()
                                                        {   new TournamentScoresDrawEventItem(){ DrawEventType = "LS", IsDrawPublished = false},
                                                            new TournamentScoresDrawEventItem(){ DrawEventType = "LD", IsDrawPublished = false},
                                                            new TournamentScoresDrawEventItem(){ DrawEventType = "RS", IsDrawPublished = false},}
                        };
                        DrawsTab.DrawItems = tournamentDrawEventType.TournamentDrawEventsItem;
                    }
                }
                // Busy is cleared on success here and on failure in the catch block.
                ActivityIndicator.IsBusy = false;
            }
            catch (Exception ex)
            {
                ActivityIndicator.IsBusy = false;
                telemetryService.TrackException(ex);
            }
        }
        /// <summary>
        /// Handles a draw button tap; items that are missing or not yet published do nothing.
        /// </summary>
        private async void DrawsTab_DrawItemTapped(object sender, EventArgs e)
        {
            var item = (sender as ListButtonControl).BindingContext as TournamentScoresDrawEventItem;
            if (item != null && item.IsDrawPublished)
            {
                // The test uses the page-level drawEventType field, not the tapped item, matched
                // without regard to case. For those three values the draw's PDF link is opened
                // outside the app; every other event navigates in-app using the header's EventId.
                if (string.Compare(drawEventType, "xxi", true) == 0 || string.Compare(drawEventType, "wc", true) == 0 || string.Compare(drawEventType, AssociationType.LORVOTIX.ToString(), true) == 0)
                {
                    await LaunchExternalSite(item.DrawPdfUrl);
                }
                else
                {
                    await NavigateToDrawPage(item, CurrentTournamentHeaderInfo.EventId);
                }

            }
        }
        /// <summary>
        /// Ignores which item was tapped and always opens the team draw for the current event,
        /// passing the sponsor title as the display text and QUATEZO as the association.
        /// </summary>
        private async void TeamDrawsTab_DrawItemTapped(object sender, EventArgs e)
        {
            TournamentDrawNP TournamentDrawNP = new TournamentDrawNP()
            {
                EventYear = App.CurrentSettings.CurrentEventYear,
                EventId = CurrentTournamentHeaderInfo.EventId,
                EventType = _eventType,
                DrawEventTypeText = CurrentTournamentHeaderInfo.eventSponsorTitle,
                AssociationType = AssociationType.QUATEZO
            };
            await NavigateToAsync(new TeamDrawPage(TournamentDrawNP));
        }
        /// <summary>
        /// Repeats the null and published checks, so callers other than the tap handler also skip
        /// unpublished draws.
        /// </summary>
        protected async Task NavigateToDrawPage(TournamentScoresDrawEventItem drawEventType, int eventId)
        {
            if (drawEventType != null)
            {
                if (drawEventType.IsDrawPublished)
                {
                    var param = new TournamentDrawNP()
                    {
                        EventYear = App.CurrentSettings.CurrentEventYear,
                        EventId = eventId,
                        DrawEventType = drawEventType?.DrawEventType,
                        DrawEventTypeText = drawEventType?.DrawEventTypeText,
                        EventType = _eventType,
                        AssociationType = CurrentTournamentHeaderInfo.Org.Equals(AssociationType.LORVOTIX.ToString()) ? AssociationType.LORVOTIX : AssociationType.QUATEZO
                    };
                    await NavigateToAsync(new TournamentDrawPage(param));

                }
            }
        }
        /// <summary>
        /// Fetches singles and then doubles standings, one after the other, and builds a list of at
        /// most two entries for the standings tab. Example: singles only gives one entry with no
        /// Type; both give a "Singles" entry followed by a "Doubles" entry; doubles only gives one
        /// "Doubles" entry.
        /// </summary>
        private async Task LoadGroupStandings()
        {
            try
            {
                if (!ActivityIndicator.IsBusy)
                {
                    ActivityIndicator.IsBusy = true;
                }
                List<Scores.Models.Data> group = new List<Scores.Models.Data>();
                int eventId = CurrentTournamentHeaderInfo.EventId;
                // A failure in either fetch goes to the catch block, and no partial list is bound.
                FinalsGroupStandings FinalsGroupStandingsContentDataSGL = await _scoringService.GetGroupStandingsDataAsync("Singles", eventId, App.CurrentSettings.CurrentEventYear);
                FinalsGroupStandings FinalsGroupStandingsContentDataDBL = await _scoringService.GetGroupStandingsDataAsync("Doubles", eventId, App.CurrentSettings.CurrentEventYear);
                // Data that is present but has no groups adds nothing.
                if (FinalsGroupStandingsContentDataSGL?.Data != null && FinalsGroupStandingsContentDataSGL.Data.Groups.Any())
                {
                    group.Add(new Scores.Models.Data()
                    {
                        Groups = FinalsGroupStandingsContentDataSGL.Data.Groups
                    });
                    ActivityIndicator.ShowMessage = false;
                    FinalsGroupStandingTab.ShowGroupStandingsFilterData = true;
                }
                if (FinalsGroupStandingsContentDataDBL?.Data != null && FinalsGroupStandingsContentDataDBL.Data.Groups.Any())
                {
                    // The singles entry is labelled only once a doubles entry joins it, so a
                    // singles-only list keeps a null Type.
                    if (group.Any())
                        group[0].Type = "Singles";

                    group.Add(new Scores.Models.Data()
                    {
                        Type = "Doubles",
                        Groups = FinalsGroupStandingsContentDataDBL.Data.Groups,
                    });
                    ActivityIndicator.ShowMessage = false;
                    FinalsGroupStandingTab.ShowGroupStandingsFilterData = true;
                }
                // The notice appears only when both responses lack Data. If Data is present but
                // both group lists are empty, an empty list is bound and no notice is shown.
                if (FinalsGroupStandingsContentDataSGL?.Data == null && FinalsGroupStandingsContentDataDBL?.Data == null)
                {
                    ActivityIndicator.Message = AppResources.GroupStandingsAlertLabel;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    FinalsGroupStandingTab.ShowGroupStandingsFilterData = false;
                    return;
                }


                FinalsGroupStandingTab.GroupStandingsList = group;
            }
            catch (Exception ex)
            {
                // Shows the error popup before logging; the finally block clears busy here, after
                // the early return above and after success.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
            }
        }
        /// <summary>
        /// Binds the results tab. A null or empty countryKey shows every match; otherwise it keeps
        /// matches where either the team or the opponent code equals the key, ignoring case.
        /// </summary>
        private void LoadResultScore(string countryKey)
        {
            List<JointLiveMatch> matches = null;
            if (!string.IsNullOrEmpty(countryKey))
            {
                matches = _matchesRepository.Matches.Where(k => string.Compare(k.TeamTieResults.TeamCountryCode, countryKey, true) == 0
                                      || string.Compare(k.TeamTieResults.OpponentTeamCountryCode, countryKey, true) == 0)?.ToList();
            }
            else
            {
                matches = _matchesRepository.Matches;
            }

            if (matches != null && matches.Any())
            {
                // ATPC and UC events, matched ignoring case, take this branch; every other event
                // type takes the else branch.
                if (string.Compare(CurrentTournamentHeaderInfo.EventType, "ATPC", true) == 0
                    || string.Compare(CurrentTournamentHeaderInfo.EventType, "UC", true) == 0)
                {
                    // Reduces the list to one match for each team, opponent and match date
                    // combination before grouping.
                    matches = matches.DistinctBy(p =>
                        new Tuple<string, string, DateTime?>(
                            p?.TeamTieResults?.TeamCountryCode,
                            p?.TeamTieResults?.OpponentTeamCountryCode,
                            p?.MatchDate)).ToList();
                    matches.ForEach(it => { it.TeamTieResults.IsFirstItem = true; });
                    // Groups by match date, newest first. Each header shows the weekday name,
                    // abbreviated month, two-digit day and four-digit year.
                    var grouped = matches.OrderByDescending(tournamentCalendarItems => tournamentCalendarItems.MatchDate).GroupBy(tournamentCalendarItems => tournamentCalendarItems.MatchDate)
                                    .Select(tournamentCalenderGroup => new GroupedList<string, JointLiveMatch>(tournamentCalenderGroup.Key.ToString("dddd, MMM dd, yyyy"), tournamentCalenderGroup));

                    // For ATPC only, the first match in each date group is flagged IsJaltaNix.
                    if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0)
                    {
                        grouped.ToList().ForEach(item =>
                        {
                            item.FirstOrDefault().TeamTieResults.IsJaltaNix = true;
                        });
                    }
                    ResultTab.JaltaNixScoreResultMatchs = new List<GroupedList<string, JointLiveMatch>>(grouped);
                    ActivityIndicator.ShowMessage = false;
                    ResultTab.HasResultMatchData = true;
                }
                else
                {
                    // In this branch the deduplicated list is used only to set IsFirstItem and to
                    // copy the match Org onto both teams and onto their players and partners; the
                    // grouping below uses the full filtered list.
                    matches.DistinctBy(p =>
                       new Tuple<string, string, DateTime?>(
                           p?.TeamTieResults?.TeamCountryCode,
                           p?.TeamTieResults?.OpponentTeamCountryCode,
                           p?.MatchDate)).ToList().ForEach(it =>
                    {
                        it.TeamTieResults.IsFirstItem = true;
                        it.PlayerTeam2.Org = it.PlayerTeam1.Org = it.Org;
                        it.PlayerTeam1.Player.Org = it.PlayerTeam1.Partner.Org = it.PlayerTeam2.Player.Org = it.PlayerTeam2.Partner.Org = it.Org;
                    });
                    // Sorts by team code, then opponent code, then date descending, and then
                    // groups by date. GroupBy keeps groups in order of each key's first appearance
                    // in that sort. Example: if A v B is on day 2 and A v C on day 1, day 2's
                    // group comes first because A v B sorts ahead.
                    var grouped = matches.OrderBy(tournamentCalendarItems => tournamentCalendarItems.TeamTieResults.TeamCountryCode).ThenBy(tournamentCalendarItems => tournamentCalendarItems.TeamTieResults.OpponentTeamCountryCode)
                                   .ThenByDescending(tournamentCalendarItems => tournamentCalendarItems.MatchDate).GroupBy(tournamentCalendarItems => tournamentCalendarItems.MatchDate)
                                   .Select(tournamentCalenderGroup => new GroupedList<string, JointLiveMatch>(tournamentCalenderGroup.Key.ToString("dddd, MMM dd, yyyy"), tournamentCalenderGroup));

                    ResultTab.JaltaNixScoreResultMatchs = new List<GroupedList<string, JointLiveMatch>>(grouped);
                    ActivityIndicator.ShowMessage = false;
                    ResultTab.HasResultMatchData = true;
                }

            }
            else
            {
                // Only the empty case clears IsBusy here; the branches that bind results leave it
                // as it was.
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.Message = AppResources.EmptyMsg;
                ActivityIndicator.ShowMessage = true;
                ResultTab.HasResultMatchData = false;
                ActivityIndicator.IsBusy = false;
            }
        }
        /// <summary>
        /// Shows the chosen filter's title and reloads results with its key, which LoadResultScore
        /// uses as the country code filter.
        /// </summary>
        private void ResultTab_JaltaNixResultFilterTapped(object sender, EventArgs e)
        {
            // SelectedItem is dereferenced directly, so a selection must exist when this fires.
            var item = (sender as FilterTextControl).SelectedItem;
            ResultTab.ResultFilterTextValue = item.Title;
            LoadResultScore(item.Key);
        }
        private void LoadJaltaNixSchedules(DateTime? selectedDate)
        {
            List<JaltaNixScheduleGrouped> jaltaNixGrouped = new List<JaltaNixScheduleGrouped>();
            if (!selectedDate.HasValue)
            {
                // With no date given, the active schedule day is used. If there is none, the last
                // date tab is used. With no tabs at all, no date is found and the schedule notice
                // is shown.
                selectedDate = AvailableScheduleData.TournamentSchedules.ActiveScheduleDay ?? QuatezoScheduleTab.ScheduleDateTabs?.LastOrDefault()?.DateItem;
            }
            // Only the date part is compared, so the time of day on either value does not matter;
            // the first schedule that matches is used.
            var availableSchedule = selectedDate.HasValue ? ScoresScheduleRepository.FirstOrDefault(m => m.MatchDate.Date == selectedDate.Value.Date) : null;
            if (availableSchedule != null && availableSchedule.ScheduleCourts.Any())
            {
                // Builds one outer group per court entry, keyed by its city name. Inside it,
                // matches are grouped by their display time string, and each inner group takes its
                // TeamTieResults from its first match.
                availableSchedule.ScheduleCourts.ForEach(t =>
                {
                    t.ScheduleMatches.ForEach(it =>
                   {
                       it.TeamTieResults.IsFirstItem = true;
                   });
                    var grouped = t.ScheduleMatches.GroupBy(matchObj => matchObj.DisplayMatchTimeString)
                                   .Select(matchGroup => new GroupedList<string, ScheduleMatch>(matchGroup.Key, matchGroup));
                    // For ATPC only, ignoring case, the first match of each time group is flagged
                    // IsJaltaNix.
                    if (string.Compare(CurrentTournamentHeaderInfo.EventType, "ATPC", true) == 0)
                    {
                        grouped.ToList().ForEach(item =>
                        {
                            item.FirstOrDefault().TeamTieResults.IsJaltaNix = true;
                        });
                    }
                    var courtObj = grouped.Select(m => new JaltaNixScheduleInnerGroup
                    {
                        TeamTieResults = m.FirstOrDefault().TeamTieResults,
                        ScheduleMatches = m
                    });
                    jaltaNixGrouped.Add(new JaltaNixScheduleGrouped
                    {
                        Key = t?.CityName,
                        GroupedSchedules = courtObj.ToList(),
                    });
                });
                // A new list is assigned, not the one being built, so the tab's property receives
                // its own instance.
                QuatezoScheduleTab.JaltaNixScheduleGrouped = new List<JaltaNixScheduleGrouped>(jaltaNixGrouped);
                ActivityIndicator.ShowMessage = false;
                QuatezoScheduleTab.HasScheduleData = true;
            }
            else
            {
                ActivityIndicator.Message = AppResources.ScheduleScoresVisibiltyAlert;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
                QuatezoScheduleTab.HasScheduleData = false;
            }
            // Busy is cleared whether or not schedule data was found.
            ActivityIndicator.IsBusy = false;
        }
        /// <summary>
        /// Loads team group standings when the filter text equals the localized group standings
        /// label, ignoring case; any other filter text loads the final 8 picture instead.
        /// </summary>
        private async Task LoadTeamGroupStandingsData()
        {
            if (string.Compare(JaltaNixGroupStandingTab.GroupStandingsFilterTextValue, AppResources.GroupStandingsText, true) == 0)
            {
                await LoadTeamGroupStandings();
            }
            else
            {
                await LoadFinal8Picture();
            }
        }
    }
}
