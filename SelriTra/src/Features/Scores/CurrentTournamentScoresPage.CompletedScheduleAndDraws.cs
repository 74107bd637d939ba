/*
 * Loads three tabs of the tournament scores page: completed matches, the match schedule and the
 * draws, each fetched from the scoring service for the header's event id and the current event
 * year. Each loader turns the shared ActivityIndicator busy, then either fills its tab and date or
 * country filter or shows an information message. In the three async loaders, any exception turns
 * the indicator off, opens an error popup and is sent to telemetry. The header's event type picks
 * the path: ATPC, UC and DCR use the result tab's country filter and the QUATEZO schedule tab,
 * while other types use the completed tab and the plain schedule tab. Date filters come from
 * GetFilterDateItems, newest first, and the tap handlers move the IsSelected flag to the tapped
 * item and reload that date from the page fields (_matchesRepository, ScoresScheduleRepository)
 * that the loaders filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTra.Controls;
using SelriTra.Extensions;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.JaltaNixScores.Templates;
using SelriTra.Features.Localization;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Features.Scores.Templates;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Services;
using SelriTra.Utils;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SelriTra.Features.Scores
{
    public partial class CurrentTournamentScoresPage : ContentBasePage
    {
        #region completedScores
        /// <summary>
        /// Get tournament completed score matches tab data from events service.
        /// </summary>
        /// <returns></returns>
        private async Task LoadCompletedScores()
        {
            // Fetches completed matches and keeps the response data in _matchesRepository, which
            // LoadScores filters by date later. A missing or empty match list goes to the else
            // branch, which clears the completed tab and shows the completed-scores message.
            try
            {

                // Within this method the indicator is turned off again only on empty data and on
                // error; LoadScores turns it off when the chosen date has no matches.
                if (!ActivityIndicator.IsBusy)
                {
                    ActivityIndicator.IsBusy = true;
                }

                var eventId = CurrentTournamentHeaderInfo.EventId;
                var scoreResponse = await _scoringService.GetCompletedMatchScoresAsync(eventId, App.CurrentSettings.CurrentEventYear);


                // The null-conditional chain sends a null response, null Data or null Matches down
                // the same empty branch as an empty list.
                if (scoreResponse?.Data?.Matches != null && scoreResponse.Data.Matches.Any())
                {
                    this._matchesRepository = scoreResponse.Data;


                    //for ATPC
                    if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR", true) == 0)
                    {

                        // Reached for header event types ATPC, UC or DCR, compared ignoring case.
                        // With MatchCountries present, results get a country filter; without them,
                        // the result tab falls back to a date filter.
                        if (_matchesRepository?.MatchCountries != null)
                        {
                            // The country menu is built only once: if an earlier load already
                            // filled CountryFilterMenuItemLinks, nothing below runs, so the
                            // existing menu and selection stay and LoadResultScore is not called
                            // from here.
                            if (ResultTab.CountryFilterMenuItemLinks == null || !ResultTab.CountryFilterMenuItemLinks.Any())
                            {
                                // Country items get Ids from 1 upward in the order MatchCountries
                                // enumerates, with Title from each entry's Value and Key from its
                                // Key; two countries give Ids 1 and 2.
                                int id = 1;

                                ObservableRangeCollection<QUATEZOCheckMenuItem> countryFilterMenuItems = new ObservableRangeCollection<QUATEZOCheckMenuItem>();

                                _matchesRepository?.MatchCountries?.ForEach((country) =>
                                {
                                    countryFilterMenuItems.Add
                                        (new QUATEZOCheckMenuItem()
                                        {
                                            Id = id,
                                            Title = country.Value,
                                            Key = country.Key
                                        });

                                    id++;
                                });

                                // The placeholder is inserted at index 0 after the loop, so it
                                // keeps the default Id and a null Key and sits above the numbered
                                // countries.
                                countryFilterMenuItems.Insert(0, new QUATEZOCheckMenuItem() { Key = null, Title = "Select a Country" });
                                ResultTab.ResultFilterTextValue = "Select a Country";
                                ResultTab.CountryFilterMenuItemLinks = countryFilterMenuItems;


                                // None of the items built above is given IsSelected, so this
                                // normally lands on the first item, the placeholder, and
                                // LoadResultScore receives a null key.
                                var menu = ResultTab.CountryFilterMenuItemLinks?.FirstOrDefault(k => k.IsSelected) ?? ResultTab.CountryFilterMenuItemLinks?.FirstOrDefault();

                                LoadResultScore(menu.Key);


                            }
                        }
                        else
                        {
                            // Without country data the result filter is hidden and the menu holds
                            // every completed date, newest first; the lookup below then passes
                            // that item's Key, which GetFilterDateItems does not set.
                            ResultTab.ShowResultFilter = false;
                            ResultTab.CountryFilterMenuItemLinks = GetFilterDateItems(_matchesRepository.MatchDates, false, false);

                            var menu = ResultTab.CountryFilterMenuItemLinks?.FirstOrDefault(k => k.IsSelected) ?? ResultTab.CountryFilterMenuItemLinks?.FirstOrDefault();
                            LoadResultScore(menu.Key);
                        }

                    }
                    else
                    {
                        // Only when the returned data is of type GS is its EventType copied onto
                        // every match, before the date filter is built.
                        if (_matchesRepository?.EventType == "GS")
                        {
                            _matchesRepository?.Matches?.ForEach(k =>
                            {
                                k.EventType = this._matchesRepository.EventType;
                            });
                        }



                        // All completed dates are listed newest first, without the two-date limit
                        // used for schedules, and LoadScores(null) then shows the newest date.
                        CompleteTab.CompletedMatchDates = GetFilterDateItems(_matchesRepository.MatchDates, false, false);
                        CompleteTab.IsVisible = true;

                        LoadScores(null);
                    }

                    // Set whenever matches came back, in either branch, including the one that
                    // fills only the completed tab.
                    ResultTab.HasResultMatchData = true;
                }
                else
                {
                    // Empty result: both tabs are marked as having no data, and the completed
                    // tab's list and dates are cleared so neither keeps data from an earlier load.
                    ActivityIndicator.IsBusy = false;

                    ActivityIndicator.Message = AppResources.CompletedScoresAlertLabel;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    CompleteTab.TournamentCompletedScores = null;
                    CompleteTab.CompletedMatchDates = null;
                    ResultTab.HasResultMatchData = false;
                    CompleteTab.HasCompletedMatchData = false;
                }

            }
            catch (Exception ex)
            {
                // The indicator is cleared before the awaited error popup, and the exception is
                // tracked only after that call returns.
                ActivityIndicator.IsBusy = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Load scores
        /// </summary>
        /// <param name="selectedDate"></param>
        private void LoadScores(DateTime? selectedDate)
        {
            // A null date means nothing has been chosen yet: the first date item, which is the
            // newest, is taken and its Title written to the filter label. With no dates,
            // selectedDate stays null and the list is not rebuilt.
            if (selectedDate == null && CompleteTab.CompletedMatchDates != null && CompleteTab.CompletedMatchDates.Any())
            {
                var firstFilterItem = CompleteTab.CompletedMatchDates.First();
                CompleteTab.FilterValue = firstFilterItem.Title;
                selectedDate = firstFilterItem.DateItem;
            }


            if (selectedDate != null)
            {
                // Only the calendar date is compared, so times of day on MatchDate and on the
                // selected item are ignored.
                IEnumerable<JointLiveMatch> completedMatches = this._matchesRepository.Matches.Where(m => m.MatchDate.Date == selectedDate.Value.Date);
                // Cards alternate starting with SecondaryListColor: id 1 is odd, so matches 1, 3,
                // 5 get the secondary colour and 2, 4 the primary one. The colour is stored on
                // each match object itself.
                var id = 1;

                foreach (var completedMatch in completedMatches)
                {
                    completedMatch.CardBackgroundColor = id % 2 == 0 ? (Color)Xamarin.Forms.Application.Current.Resources["PrimaryListColor"] : (Color)Xamarin.Forms.Application.Current.Resources["SecondaryListColor"];
                    id++;
                }

                CompleteTab.TournamentCompletedScores = new ObservableRangeCollection<JointLiveMatch>(completedMatches);

            }

            // Reached when the filtered list is null or empty; clearing CompletedMatchDates here
            // removes the date filter too, and on this path the busy indicator is turned off.
            if (CompleteTab.TournamentCompletedScores == null || !CompleteTab.TournamentCompletedScores.Any())
            {
                ActivityIndicator.Message = AppResources.CompletedScoresAlertLabel;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
                CompleteTab.TournamentCompletedScores = null;
                CompleteTab.CompletedMatchDates = null;
                CompleteTab.HasCompletedMatchData = false;

                ActivityIndicator.IsBusy = false;
                return;
            }

            // On success only the message is hidden; this method leaves IsBusy as it is.
            CompleteTab.HasCompletedMatchData = true;
            ActivityIndicator.ShowMessage = false;
        }

        /// <summary>
        /// Event handler for tap to toggle filter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompleteTab_CompletedScoresDateTapped(object sender, EventArgs e)
        {
            // The sender is the filter header control, and its SelectedItem is the tapped date
            // item. The previous selection is cleared before the tapped item is marked, so the
            // selection moves rather than adding up, and then the label and list are reloaded for
            // the tapped date.
            try
            {
                var filterControl = sender as FilterTextHeaderControl;
                var selectedOption = filterControl.SelectedItem;

                if (selectedOption != null)
                {
                    QUATEZOCheckMenuItem prevSelectedMenuItem = this.CompleteTab.CompletedMatchDates.FirstOrDefault(k => k.IsSelected);
                    if (prevSelectedMenuItem != null)
                    {
                        prevSelectedMenuItem.IsSelected = false;
                    }

                    selectedOption.IsSelected = true;

                    CompleteTab.FilterValue = selectedOption.Title;
                    LoadScores(selectedOption.DateItem);
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }
        #endregion


        #region ScoresSchedule
        private async Task LoadMatchSchedules(string scheduleEventDate)
        {
            // Fetches the schedule, keeps the response in AvailableScheduleData and its
            // ScheduleDays in ScoresScheduleRepository, builds the date tabs and loads the day to
            // show.
            try
            {
                // While isRefreshing is set, this load does not switch the busy indicator on.
                if (!ActivityIndicator.IsBusy && !this.isRefreshing)
                {
                    ActivityIndicator.IsBusy = true;
                }


                var eventId = CurrentTournamentHeaderInfo.EventId;
                // For LORVOTIX tournaments, Grand Slams are still requested with the quatezo association.
                // Only non-Slam LORVOTIX events use lorvotix. Every other org uses quatezo.
                AssociationType org = string.Compare(CurrentTournamentHeaderInfo.Org, "LORVOTIX", true) == 0 ? (string.Compare(_eventType, "GS", true) == 0 || string.Compare(_eventType, "Grand Slam", true) == 0 ? AssociationType.QUATEZO : AssociationType.LORVOTIX) : AssociationType.QUATEZO;
                AvailableScheduleData = await _scoringService.GetTournamentScoresScheduleAsync(eventId, App.CurrentSettings.CurrentEventYear, org);


                // The download icon follows the schedule PDF link: it is shown only when a
                // non-empty SchedulePdfUrl came back, and hidden again after a load without one.
                HeaderControl.ShowDownloadIcon = !string.IsNullOrEmpty(AvailableScheduleData?.TournamentSchedules?.SchedulePdfUrl);


                // Tabs are built only when MatchDates has an entry, so GetFilterDateItems never
                // gets an empty list on this path. If dates exist but ScheduleDays is empty,
                // neither inner branch runs and the tabs stay unchanged.
                if (AvailableScheduleData != null && AvailableScheduleData.TournamentSchedules != null && AvailableScheduleData.TournamentSchedules.MatchDates.Any())
                {
                    if (AvailableScheduleData != null && AvailableScheduleData.TournamentSchedules.ScheduleDays != null && AvailableScheduleData.TournamentSchedules.ScheduleDays.Any())
                    {
                        ScoresScheduleRepository = AvailableScheduleData.TournamentSchedules.ScheduleDays;

                        // ATPC, DCR and UC events use the QUATEZO schedule tab and
                        // LoadJaltaNixSchedules; every other type uses ScheduleTab and
                        // LoadSchedules.
                        if (string.Compare(CurrentTournamentHeaderInfo.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR", true) == 0 || string.Compare(CurrentTournamentHeaderInfo.EventType, "UC", true) == 0)
                        {
                            // Only UC lists every schedule date; ATPC and DCR keep just the last
                            // two dates of the server list, as GetFilterDateItems decides.
                            bool IsprevYear = string.Compare(CurrentTournamentHeaderInfo.EventType, "UC", true) == 0;
                            QuatezoScheduleTab.ScheduleDateTabs = GetFilterDateItems(AvailableScheduleData.TournamentSchedules.MatchDates, true, IsprevYear);

                            DateTime? _scheduleDate = null;
                            if (AvailableScheduleData.TournamentSchedules.ActiveScheduleDay != null)
                            {
                                // Equals compares the whole DateItem value with ActiveScheduleDay,
                                // time of day included, unlike the date-only lookups in LoadScores
                                // and LoadSchedules.
                                var _selecttedTab = QuatezoScheduleTab.ScheduleDateTabs.FirstOrDefault(item => item.DateItem.Equals(AvailableScheduleData.TournamentSchedules.ActiveScheduleDay));
                                if (_selecttedTab != null)
                                {
                                    _selecttedTab.IsSelected = true;
                                    QuatezoScheduleTab.FilterValue = _selecttedTab.Title;
                                    _scheduleDate = _selecttedTab.DateItem;
                                }
                                else
                                {
                                    // When the server's active day is not among the tabs, the
                                    // first tab is labelled and written back as ActiveScheduleDay,
                                    // but _scheduleDate stays null. When ActiveScheduleDay is
                                    // null, this branch sets no label.
                                    QuatezoScheduleTab.FilterValue = QuatezoScheduleTab.ScheduleDateTabs.FirstOrDefault().Title;
                                    AvailableScheduleData.TournamentSchedules.ActiveScheduleDay = QuatezoScheduleTab.ScheduleDateTabs.FirstOrDefault().DateItem;
                                }
                            }
                            LoadJaltaNixSchedules(_scheduleDate);
                        }
                        else
                        {
                            // Non-UC schedule tabs hold at most the last two server dates, newest
                            // first. Server dates 10, 11, 12 give tabs 12 (Id 0) and 11 (Id 1); a
                            // single date gives one tab.
                            ScheduleTab.ScheduleDateTabs = GetFilterDateItems(AvailableScheduleData.TournamentSchedules.MatchDates, true, false);
                            DateTime? _scheduleDate = null;
                            if (AvailableScheduleData.TournamentSchedules.ActiveScheduleDay != null)
                            {
                                var _selecttedTab = ScheduleTab.ScheduleDateTabs.FirstOrDefault(item => item.DateItem.Equals(AvailableScheduleData.TournamentSchedules.ActiveScheduleDay));
                                if (_selecttedTab != null)
                                {
                                    _selecttedTab.IsSelected = true;
                                    ScheduleTab.FilterValue = _selecttedTab.Title;
                                    _scheduleDate = _selecttedTab.DateItem;
                                }
                                else
                                {
                                    // The filter label shows the first tab, and a null date is
                                    // passed on. LoadSchedules then loads the first tab as well.
                                    ScheduleTab.FilterValue = ScheduleTab.ScheduleDateTabs.FirstOrDefault().Title;
                                }
                            }
                            else
                            {
                                // With no active day from the server, the first tab is labelled
                                // and _scheduleDate stays null, so LoadSchedules picks the first
                                // tab as well.
                                ScheduleTab.FilterValue = ScheduleTab.ScheduleDateTabs.FirstOrDefault().Title;
                            }

                            LoadSchedules(_scheduleDate);
                        }
                    }
                }
                else
                {
                    // Schedule missing or without dates: both schedule tabs are marked empty, but
                    // only ScheduleTab's date tabs are cleared.
                    ActivityIndicator.IsBusy = false;

                    ActivityIndicator.Message = AppResources.ScheduleScoresVisibiltyAlert;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    ScheduleTab.ScheduleDateTabs = null;
                    ScheduleTab.HasScheduleData = false;
                    QuatezoScheduleTab.HasScheduleData = false;
                }
            }
            catch (Exception ex)
            {
                ActivityIndicator.IsBusy = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Load schedules of the selected date
        /// </summary>
        /// <param name="selectedDate"></param>
        private void LoadSchedules(DateTime? selectedDate)
        {
            // Builds one group per court for the chosen day and hands the groups to ScheduleTab; a
            // missing day, or one with no courts, shows the schedule message instead.
            var scheduleGroupedList = new List<GroupedList<string, ScheduleMatch>>();

            if (selectedDate == null)
            {
                // With no date chosen, this falls back to the first tab. Because tabs are sorted
                // newest first, that is the newest date offered. selectedDate must be non-null
                // before the lookup below, because .Value is read inside the predicate.
                selectedDate = ScheduleTab.ScheduleDateTabs?.First()?.DateItem;
            }

            // Only the calendar date is compared, and the first ScheduleDays entry on that date is
            // used, so a later entry for the same date is ignored.
            var selectedSchedule = ScoresScheduleRepository.FirstOrDefault(m => m.MatchDate.Date == selectedDate.Value.Date);


            if (selectedSchedule != null && selectedSchedule.ScheduleCourts.Any())
            {
                selectedSchedule.ScheduleCourts
                    .ForEach(court =>
                    {
                        // id restarts at 1 for each court, so each court's first card gets
                        // SecondaryListColor and colours alternate within a court.
                        var id = 1;
                        // Entries with a null or empty MatchId are left out, and the rest are
                        // ordered by MatchSequence. The query is lazy: the colouring loop and the
                        // group each enumerate it, and both see the same objects from
                        // court.ScheduleMatches.
                        var matches = court.ScheduleMatches.Where(k =>
                                !string.IsNullOrEmpty(k.MatchId))
                            .OrderBy(seq => seq.MatchSequence);
                        foreach (var match in matches)
                        {
                            match.CardBackgroundColor = id % 2 == 0
                                ? (Color)Xamarin.Forms.Application.Current.Resources[
                                    "PrimaryListColor"]
                                : (Color)Xamarin.Forms.Application.Current.Resources[
                                    "SecondaryListColor"];
                            id++;
                        }

                        // Groups are keyed by CourtName in ScheduleCourts order; a court whose
                        // matches all lack a MatchId still adds an empty group.
                        scheduleGroupedList.Add(new GroupedList<string, ScheduleMatch>(court.CourtName,
                            matches));
                    });

                // The whole grouped list is replaced rather than edited in place.
                ScheduleTab.ScoresMatchSchedules = scheduleGroupedList;

                ActivityIndicator.ShowMessage = false;
                ScheduleTab.HasScheduleData = true;

            }
            else
            {
                // ScoresMatchSchedules keeps whatever it last held; only HasScheduleData and the
                // message change, and the busy indicator is turned off.
                ActivityIndicator.Message = AppResources.ScheduleScoresVisibiltyAlert;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
                ScheduleTab.HasScheduleData = false;
                ActivityIndicator.IsBusy = false;
            }
        }

        /// <summary>
        /// Accepts QUATEZODate and return QUATEZO Date items. Clones and sorts server date.
        /// </summary>
        /// <param name="dates"></param>
        /// <returns></returns>
        public ObservableRangeCollection<QUATEZOCheckMenuItem> GetFilterDateItems(List<QUATEZODate> dates, bool isSchedule, bool isEventUc = false)
        {
            // Turns server dates into menu items, copying DateItem and Title. Completed filters
            // (isSchedule false) get every date, newest first. Schedule filters with two or more
            // dates get every date for UC, otherwise only the last two, sorted newest first.
            var filterDates = new ObservableRangeCollection<QUATEZOCheckMenuItem>();

            var id = -1;
            List<QUATEZODate> dateItems = new List<QUATEZODate>();
            if (isSchedule)
            {
                // TakeLast works on list position, not on date, so the non-UC case keeps the last
                // two entries as the server ordered them.
                if (dates.Count() >= 2)
                {
                    if (isEventUc)
                    {
                        dateItems = dates.OrderByDescending(item => item.DateItem).ToList();
                    }
                    else
                    {
                        dateItems = dates.TakeLast(2).OrderByDescending(item => item.DateItem).ToList();
                    }
                }
                else
                {
                    // With fewer than two dates the first is taken as is and isEventUc has no
                    // effect; the schedule caller shown checks the list is not empty.
                    dateItems.Add(dates.FirstOrDefault());
                }
            }
            else
            {
                dateItems = dates.OrderByDescending(item => item.DateItem).ToList();
            }

            foreach (var date in dateItems)
            {
                // id starts at -1 and is incremented before use, so the first item gets Id 0 and
                // the second Id 1.
                id++;
                filterDates.Add(new QUATEZOCheckMenuItem() { Id = id, DateItem = date.DateItem, Title = date.Title });
            }
            return filterDates;
        }

        /// <summary>
        /// Event for handling schedule event day change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScheduleTab_MatchScheduleDateTapped(object sender, EventArgs e)
        {
            // The cast gives null for any other sender, and the null-conditional read then leaves
            // selectedOption null, so nothing is reloaded.
            var filterControl = sender as FilterTextHeaderControl;

            try
            {
                var selectedOption = filterControl?.SelectedItem;
                if (selectedOption != null)
                {
                    // DCR is included here, matching the load above, which sends DCR to the
                    // QUATEZO schedule tab.
                    if (string.Compare(CurrentTournamentHeaderInfo.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo.EventType, "UC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo.EventType, "DCR", true) == 0)
                    {
                        // As in the completed tab, the previous selection is cleared before the
                        // tapped item is marked, and the label takes the tapped item's Title.
                        var prevSelectedItems = QuatezoScheduleTab.ScheduleDateTabs.FirstOrDefault(tab => tab.IsSelected);
                        if (prevSelectedItems != null)
                        {
                            prevSelectedItems.IsSelected = false;
                        }

                        selectedOption.IsSelected = true;
                        QuatezoScheduleTab.FilterValue = selectedOption.Title;
                        LoadJaltaNixSchedules(selectedOption.DateItem);
                    }
                    else
                    {
                        var prevSelectedItems = ScheduleTab.ScheduleDateTabs.FirstOrDefault(tab => tab.IsSelected);
                        if (prevSelectedItems != null)
                        {
                            prevSelectedItems.IsSelected = false;
                        }

                        selectedOption.IsSelected = true;
                        ScheduleTab.FilterValue = selectedOption.Title;
                        LoadSchedules(selectedOption.DateItem);
                    }
                }
            }
            catch (Exception ex)
            { }
        }
        #endregion


        #region ScoresDraws
        private async Task LoadScoresDraws()
        {
            // Fetches draw data, then either fetches the JaltaNix draw into its own tab or hands
            // the data to LoadDraws, depending on the draw event type.
            try
            {
                if (!ActivityIndicator.IsBusy)
                {
                    ActivityIndicator.IsBusy = true;
                }


                // Any message still shown from an earlier load is hidden before the request.
                ActivityIndicator.ShowMessage = false;




                // Same association choice as in LoadMatchSchedules, based on the Org and
                // _eventType values.
                AssociationType org = string.Compare(CurrentTournamentHeaderInfo.Org, "LORVOTIX", true) == 0 ? (string.Compare(_eventType, "GS", true) == 0 || string.Compare(_eventType, "Grand Slam", true) == 0 ? AssociationType.QUATEZO : AssociationType.LORVOTIX) : AssociationType.QUATEZO;


                var response = await _scoringService.GetDrawEventDataAsync(CurrentTournamentHeaderInfo.EventId, App.CurrentSettings.CurrentEventYear, org);
                if (response?.Data != null)
                {
                    // The draws tab becomes visible as soon as draw data exists, before the type
                    // decides which view is filled.
                    DrawsTab.IsVisible = true;
                    var drawInfo = response.Data;
                    // For LORVOTIX Finals, the header's event type overrides the type returned with the
                    // draw, which decides which draw view is loaded.
                    drawEventType = !string.IsNullOrEmpty(CurrentTournamentHeaderInfo.EventSponsorTitle) && CurrentTournamentHeaderInfo.EventSponsorTitle.Contains("LORVOTIX Finals", StringComparison.CurrentCultureIgnoreCase) ?
                                      CurrentTournamentHeaderInfo.EventType : drawInfo.EventType;
                                      
                    // The chosen type is kept in the drawEventType field; only ATPC, compared
                    // ordinally and ignoring case, takes a second service call. This method clears
                    // the busy indicator on that branch only, not after LoadDraws.
                    if (string.Compare(drawEventType, "ATPC", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        JaltaNixDrawsTab.JaltaNixDraw = await _scoringService.GetJaltaNixScoreDrawAsync(CurrentTournamentHeaderInfo.EventId, App.CurrentSettings.CurrentEventYear);
                        ActivityIndicator.IsBusy = false;
                    }
                    else
                    {
                        LoadDraws(drawInfo);
                    }
                }
                else
                {
                    // No draw data: the draws tab is hidden and the draws message is shown.
                    ActivityIndicator.IsBusy = false;
                    ActivityIndicator.Message = AppResources.DrawsScoresVisibiltyAlert;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    DrawsTab.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Same error handling as the other loaders: indicator off, awaited error popup,
                // then telemetry.
                ActivityIndicator.IsBusy = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
        }

        #endregion
    }
}
