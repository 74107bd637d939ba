/*
 * Handles user actions on the current-tournament scores page and loads the team-cup group tables.
 * The header arrows step through HeaderCollection with wrap-around and update the ad view and the
 * cached event fields. SetTabData then clears the live, completed, schedule and draw data, picks
 * the tab set for the event type and reloads through OnTabItemChanged. The two group loaders fill
 * JaltaNixGroupStandingTab and switch between its standings and final-8 panels, driven by the
 * filter control and the "here" links. Tap handlers read the tapped item's BindingContext or
 * gesture parameter to build navigation parameters for profile, head-to-head, tie and video pages.
 */
using SelriTra.Controls;
using SelriTra.Features.JaltaNixScores;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.JaltaNixScores.Templates;
using SelriTra.Features.ChallengerTV;
using SelriTra.Features.Head2Head;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Localization;
using SelriTra.Features.Player;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Features.Scores.Templates;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Match = SelriTra.Features.Scores.Models.Match;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Scores
{
    public partial class CurrentTournamentScoresPage : ContentBasePage
    {
        /// <summary>
        /// Fetches group standings for the shown event in the app's current event year and shows
        /// them grouped by city, or shows an information message when no groups come back. The
        /// finally block clears the busy indicator on every path, including after an error popup.
        /// </summary>
        private async Task LoadTeamGroupStandings()
        {
            try
            {
                // Raises the indicator only when it is not already up, so a caller such as
                // OnGroupStandingFilterTapped that raised it first is left unchanged.
                if (!ActivityIndicator.IsBusy)
                    ActivityIndicator.IsBusy = true;

                int tourId = CurrentTournamentHeaderInfo.EventId;
                TeamCupGroupStandings teamCupStandings = await _scoringService.GetTeamCupGroupStandingsDataAsync(tourId, App.CurrentSettings.CurrentEventYear);

                // A null response, null data, a null group list and an empty group list all fall
                // through to the same "no standings" message.
                if (teamCupStandings?.Data != null && teamCupStandings.Data.Groups != null && teamCupStandings.Data.Groups.Any())
                {
                    TeamCupGroupStandingsData teamCupStandingsData = teamCupStandings.Data;
                    teamCupStandingsData.Groups.ForEach(item =>
                    {
                        // Group names are hidden inside each table, since the GroupBy below puts a
                        // city heading over the groups instead.
                        item.ShowGroupName = false;
                        // The comparison ignores case, so "atpc" also flags every team as an QUATEZO
                        // Cup team.
                        if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0)
                        {
                            item.GroupStandingsTeams.ForEach(c =>
                            {
                                c.IsJaltaNix = true;
                            });
                        }
                        // Teams are reordered by TeamPositionInGroup in ascending order; OrderBy
                        // is stable, so teams that share a position keep the order the service
                        // returned them in.
                        item.GroupStandingsTeams = item.GroupStandingsTeams.OrderBy(team => team.TeamPositionInGroup).ToList();
                    });

                    // Groups that share a GroupCity are merged under one heading, in order of
                    // first appearance. For example, groups A (city X), B (city Y) and C (city X)
                    // give two sections: X with [A, C] and Y with [B].
                    var standingGroupsList = teamCupStandingsData.Groups.GroupBy(groupStandings => groupStandings.GroupCity).Select(groupStandingsGroup =>
                        new GroupStandingsGroup
                        {
                            GroupCity = groupStandingsGroup.Key,
                            GroupStandings = groupStandingsGroup.ToList()
                        });

                    // A new list is assigned so the tab gets a fresh list instance rather than the
                    // lazy LINQ query.
                    JaltaNixGroupStandingTab.GroupStandingsList = new List<GroupStandingsGroup>(standingGroupsList);
                    // Only one panel is visible at a time: the standings panel is shown here and
                    // the final-8 panel is hidden.
                    JaltaNixGroupStandingTab.ShowGroupStandingsFilterData = true;
                    JaltaNixGroupStandingTab.ShowSydneyFinal8PictureFilterData = false;
                    ActivityIndicator.ShowMessage = false;
                }
                else
                {
                    // Empty data is not an error: the user sees an information message and both
                    // panels are hidden.
                    ActivityIndicator.Message = AppResources.GroupStandingsAlertLabel;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    JaltaNixGroupStandingTab.ShowGroupStandingsFilterData = false;
                    JaltaNixGroupStandingTab.ShowSydneyFinal8PictureFilterData = false;
                }
            }
            catch (Exception ex)
            {
                // On failure both panels are hidden before the error popup opens, so stale tables
                // from an earlier load are not left on screen.
                JaltaNixGroupStandingTab.ShowGroupStandingsFilterData = false;
                JaltaNixGroupStandingTab.ShowSydneyFinal8PictureFilterData = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
            }
        }
        /// <summary>
        /// Fetches the final-8 picture for the shown event and stores it on
        /// JaltaNixGroupStandingTab, then shows the final-8 panel when at least one of its three
        /// sections has content. Unlike LoadTeamGroupStandings it has no finally block, so the busy
        /// indicator is cleared here only in the catch.
        /// </summary>
        private async Task LoadFinal8Picture()
        {
            try
            {
                // During pull-to-refresh isRefreshing is true, so the refresh control's own
                // spinner is shown and the page indicator is not raised on top of it.
                if (!ActivityIndicator.IsBusy && !isRefreshing)
                    ActivityIndicator.IsBusy = true;

                int tourId = CurrentTournamentHeaderInfo.EventId;
                JaltaNixFinal8ContentData final8Pictureresult = await _scoringService.GetTeamCupFinal8PictureDataAsync(tourId, App.CurrentSettings.CurrentEventYear);

                if (final8Pictureresult?.Data != null)
                {
                    // The data is stored even when every section flag is false; only the panel
                    // visibility depends on the flags checked next.
                    JaltaNixGroupStandingTab.Final8PictureData = final8Pictureresult.Data;
                    // All three flags false means there is nothing to draw, so this is handled the
                    // same as a null response below.
                    if (!final8Pictureresult.Data.IsCurrentBestSecondPlaceTeams && !final8Pictureresult.Data.IsTeamsInContention && !final8Pictureresult.Data.IsCurrentGroupLeaders)
                    {
                        ActivityIndicator.Message = AppResources.GroupStandingsAlertLabel;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                        JaltaNixGroupStandingTab.ShowGroupStandingsFilterData = false;
                        JaltaNixGroupStandingTab.ShowSydneyFinal8PictureFilterData = false;
                    }
                    else
                    {
                        // Showing the final-8 panel hides the standings panel, keeping the two
                        // panels mutually exclusive.
                        ActivityIndicator.ShowMessage = false;
                        JaltaNixGroupStandingTab.ShowGroupStandingsFilterData = false;
                        JaltaNixGroupStandingTab.ShowSydneyFinal8PictureFilterData = true;
                    }
                }
                else
                {
                    ActivityIndicator.Message = AppResources.GroupStandingsAlertLabel;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    JaltaNixGroupStandingTab.ShowGroupStandingsFilterData = false;
                    JaltaNixGroupStandingTab.ShowSydneyFinal8PictureFilterData = false;
                }
            }
            catch (Exception ex)
            {
                // On failure the panels are left as they were; only the indicator is cleared and
                // the error popup opened.
                ActivityIndicator.IsBusy = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
        }
        /// <summary>
        /// Runs when the user picks an entry in the group-standing filter and loads the matching
        /// view.
        /// </summary>
        private async void OnGroupStandingFilterTapped(object sender, EventArgs e)
        {
            FilterTextControl group = (sender as FilterTextControl);
            QUATEZOCheckMenuItem item = group.SelectedItem;
            // The filter label is updated with the chosen title before loading, so it changes even
            // if the load later fails.
            JaltaNixGroupStandingTab.GroupStandingsFilterTextValue = item.Title;
            ActivityIndicator.IsBusy = true;
            // The title is compared without regard to case with the group-standings text; any
            // other title, not only the final-8 one, loads the final-8 picture.
            if (string.Compare(item.Title, AppResources.GroupStandingsText, true) == 0)
            {
                await LoadTeamGroupStandings();
            }
            else
            {
                await LoadFinal8Picture();
            }
        }
        /// <summary>
        /// Resets the page for the tournament now in CurrentTournamentHeaderInfo: clears stale tab
        /// data, chooses the tab set from the event type and reloads the first tab. It is async
        /// void, so callers such as the header arrows do not wait for the reload to finish.
        /// </summary>
        private async void SetTabData()
        {
            // Data from the previous tournament is cleared before the new tab set is chosen, so no
            // tab briefly shows the old event's scores.
            this.ActivityIndicator.ShowMessage = false;
            this.LiveTab.LiveTournamentScores = null;
            this.CompleteTab.TournamentCompletedScores = null;
            this.CompleteTab.CompletedMatchDates = null;
            this.ScheduleTab.ScoresMatchSchedules = null;
            this.ScheduleTab.ScheduleDateTabs = null;
            this.DrawsTab.DrawItems = null;
            // IsMixedEvent is reset here and set again only for ATPC and UC below.
            this.HeaderControl.IsMixedEvent = false;

            // The switch compares with exact case, unlike the case-insensitive "ATPC" checks used
            // in LoadTeamGroupStandings and OnTieSummaryTapped.
            switch (CurrentTournamentHeaderInfo?.EventType)
            {
                // Each branch assigns ItemsSource only when a different list is shown, so an
                // unchanged tab set is not assigned again.
                case "ATPC":
                    HeaderControl.IsMixedEvent = true;
                    if (TabMenu.ItemsSource != _jaltaNixTabs)
                        TabMenu.ItemsSource = _jaltaNixTabs;
                    break;

                case "UC":
                    HeaderControl.IsMixedEvent = true;
                    if (TabMenu.ItemsSource != _jaltaNixTabs)
                        TabMenu.ItemsSource = _jaltaNixTabs;
                    break;

                case "DCR":
                    // DCR events pick their tab set from the sponsor title: one exact,
                    // case-sensitive title gets the JaltaNix tabs and every other title gets the
                    // non-final tabs.
                    if (string.Compare(CurrentTournamentHeaderInfo.EventSponsorTitle, "Davis Cup Finals") == 0)
                    {
                        if (TabMenu.ItemsSource != _jaltaNixTabs)
                            TabMenu.ItemsSource = _jaltaNixTabs;
                    }
                    else
                    {
                        if (TabMenu.ItemsSource != _nonFinalDavisCupTabs)
                            TabMenu.ItemsSource = _nonFinalDavisCupTabs;
                    }
                    break;

                // XXI and WC share the same final-cup tab set.
                case "XXI":
                    if (TabMenu.ItemsSource != _finalCupTabs)
                        TabMenu.ItemsSource = _finalCupTabs;
                    break;

                case "WC":
                    if (TabMenu.ItemsSource != _finalCupTabs)
                        TabMenu.ItemsSource = _finalCupTabs;
                    break;

                case "GS":
                case "Grand Slam":
                    if (TabMenu.ItemsSource != _nonQuatezoEventTabs)
                        TabMenu.ItemsSource = _nonJaltaNixTabs;
                    break;

                // Unlisted event types, and a null header info, fall back to the non-JaltaNix tabs
                // and assign them unconditionally.
                default:
                    TabMenu.ItemsSource = _nonJaltaNixTabs;
                    break;
            }

            // The first tab of the new set becomes current; SwipeGestureRecognizer_Swiped reads
            // its Slot to work out the neighbouring tab.
            _secondaryCurrentTab = TabMenu.ItemsSource.FirstOrDefault();
            TabMenu.SelectedItemIndex = 0;
            // The appeared flags are reset so each tab treats its next list display as a first
            // appearance for the new event.
            this.ResultTab.HasItemAppeared = this.LiveTab.HasItemAppeared = this.CompleteTab.HasItemAppeared = this.ScheduleTab.HasItemAppeared = false;

            stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.None;
            // isJump true with isRefresh false marks this as a switch to another tournament rather
            // than a pull-to-refresh reload.
            await OnTabItemChanged(isJump: true, isRefresh: false);
        }

        #region private methods
        /// <summary>
        /// Moves to the next tournament in HeaderCollection, wrapping from the last back to the
        /// first, and refreshes the page for it. The code relies on each header's Index matching
        /// its position in HeaderCollection.
        /// </summary>
        private void TournamentHeaderControl_NextTapped(object sender, EventArgs e)
        {
            int nextIndex = CurrentTournamentHeaderInfo.Index + 1;
            // Wrap-around example: with 5 headers and the last one shown (Index 4), nextIndex is
            // 5, which equals Count, so it becomes 0.
            if (nextIndex == this.HeaderCollection.Count)
            {
                nextIndex = 0;
            }
            CurrentTournamentHeaderInfo = HeaderCollection[nextIndex];
            // For DCR events the stored EventCity on the header object is overwritten, so the
            // change persists in HeaderCollection and later shows the same text when the user
            // comes back to it.
            CurrentTournamentHeaderInfo.Location.EventCity = (string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR") == 0) ? "Multiple Cities" : CurrentTournamentHeaderInfo.Location.EventCity;
            HeaderControl.HeaderInfo = CurrentTournamentHeaderInfo;
            // UC events set the ad view's EventType; all other events set its AssociationType from
            // the header's Org instead.
            if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC") == 0)
            {
                QUATEZOAdMobViewName.EventType = "UC";
            }
            else
            {
                // Only "QUATEZO" maps to QUATEZO. Every other org value, including null-free unknowns,
                // selects LORVOTIX for the ad view, and Org must not be null here.
                QUATEZOAdMobViewName.AssociationType = HeaderControl.HeaderInfo.Org.Equals("QUATEZO") ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
            }
            // The cached id and type are updated before SetTabData so the reload and later taps
            // such as OnWatchTapped use the new event.
            this._eventId = CurrentTournamentHeaderInfo.EventId;
            this._eventType = CurrentTournamentHeaderInfo.EventType;
            SetTabData();
        }
        /// <summary>
        /// Mirror of TournamentHeaderControl_NextTapped that steps backwards, wrapping from the
        /// first header to the last.
        /// </summary>
        private void TournamentHeaderControl_PreviousTapped(object sender, EventArgs e)
        {
            int prevIndex = CurrentTournamentHeaderInfo.Index - 1;
            // Example: with 5 headers and the first shown (Index 0), prevIndex is -1 and becomes
            // 4, the last position.
            if (prevIndex == -1)
            {
                prevIndex = HeaderCollection.Count - 1;
            }

            CurrentTournamentHeaderInfo = HeaderControl.HeaderInfo = HeaderCollection[prevIndex];
            CurrentTournamentHeaderInfo.Location.EventCity = (string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR") == 0) ? "Multiple Cities" : CurrentTournamentHeaderInfo.Location.EventCity;
            HeaderControl.HeaderInfo = CurrentTournamentHeaderInfo;
            if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC") == 0)
            {
                QUATEZOAdMobViewName.EventType = "UC";
            }
            else
            {
                QUATEZOAdMobViewName.AssociationType = HeaderControl.HeaderInfo.Org.Equals("QUATEZO") ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
            }
            this._eventId = CurrentTournamentHeaderInfo.EventId;
            this._eventType = CurrentTournamentHeaderInfo.EventType;
            SetTabData();
        }
        /// <summary>
        /// Opens the tournament profile for the shown event when header info exists and profile
        /// navigation is allowed on this page.
        /// </summary>
        private async void HeaderControl_TournamentNameTapped(object sender, EventArgs e)
        {
            if (CurrentTournamentHeaderInfo != null && this.AllowTournamentProfileNavigation)
            {
                // EventYear is narrowed to short and EventId turned into a string to fit
                // TournamentProfileNP; the display name is the event city, and an Org of exactly
                // "QUATEZO" selects QUATEZO while any other value selects LORVOTIX.
                TournamentProfileNP tournamentProfileNP = new TournamentProfileNP
                {
                    EventYear = (short)CurrentTournamentHeaderInfo.EventYear,
                    EventId = CurrentTournamentHeaderInfo.EventId.ToString(),
                    EventDisplayName = CurrentTournamentHeaderInfo.EventCity,
                    AssociationType = (CurrentTournamentHeaderInfo.Org.Equals("QUATEZO") ? AssociationType.QUATEZO : AssociationType.LORVOTIX)
                };
                await NavigateToAsync(new TournamentProfilePage(tournamentProfileNP));
            }
        }
        /// <summary>
        /// Pull-to-refresh handler for ListView senders: closes any error popup, keeps the refresh
        /// spinner up while OnRefresh runs, then clears both the page indicator and the spinner.
        /// </summary>
        private async void ListView_Refreshing(Object sender, EventArgs e)
        {
            CloseErrorPopup();
            var refreshView = sender as ListView;
            refreshView.IsRefreshing = true;
            await OnRefresh();
            // The page indicator is cleared after the reload, since loaders started during the
            // refresh may leave it raised.
            ActivityIndicator.IsBusy = false;
            refreshView.IsRefreshing = false;
        }
        /// <summary>
        /// Pull-to-refresh handler for RefreshView senders; it clears the page indicator before
        /// reloading rather than after.
        /// </summary>
        private async void RefreshView_Refreshing(object sender, EventArgs e)
        {
            CloseErrorPopup();
            ActivityIndicator.IsBusy = false;
            var refreshView = sender as RefreshView;
            refreshView.IsRefreshing = true;
            await OnRefresh();
            refreshView.IsRefreshing = false;
        }
        /// <summary>
        /// Shared refresh routine for both pull-to-refresh handlers: reloads the current tab in
        /// place and resets the layout state.
        /// </summary>
        private async Task OnRefresh()
        {
            // isRefreshing stays true for the whole reload so LoadFinal8Picture does not raise the
            // page indicator while the refresh spinner is visible.
            isRefreshing = true;
            // Score banners are reloaded only when there are no headers yet, so a normal refresh
            // keeps the tournament the user is on.
            if (HeaderCollection == null || !HeaderCollection.Any())
                await LoadScoreBanners();

            ActivityIndicator.ShowMessage = false;
            // isJump false with isRefresh true reloads the current tab's data without treating it
            // as a tournament switch.
            await OnTabItemChanged(isJump: false, isRefresh: true);

            stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.None;
            isRefreshing = false;
        }
        /// <summary>
        /// Opens tie details for a tapped team tie, but only for ATPC or UC events, compared
        /// without regard to case; taps in other events do nothing.
        /// </summary>
        private async void OnTieSummaryTapped(object sender, EventArgs e)
        {
            if (string.Compare(CurrentTournamentHeaderInfo.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo.EventType, "UC", true) == 0)
            {
                var tieSummaryGrid = sender as TieSummaryGrid;
                // The tapped grid's BindingContext must be a TeamTieResults; any other context
                // leaves the tap without effect.
                TeamTieResults result = tieSummaryGrid.BindingContext as TeamTieResults;
                if (result != null)
                {
                    // The year comes from App.CurrentSettings.CurrentEventYear rather than from
                    // the header, and the page's scores logo URL is passed as the sponsor image.
                    TieDetailsNP tieDetailsNP = new TieDetailsNP
                    {
                        EventYear = App.CurrentSettings.CurrentEventYear,
                        EventId = CurrentTournamentHeaderInfo.EventId,
                        EventType = CurrentTournamentHeaderInfo.EventType,
                        TeamCountryCode = result.TeamCountryCode,
                        OpponentTeamCountryCode = result.OpponentTeamCountryCode,
                        IsRoundRobin = result.IsRoundRobin,
                        SponsorImage = _scoresLogoUrl
                    };
                    await NavigateToAsync(new TieDetailsPage(tieDetailsNP));
                }
            }
        }
        /// <summary>
        /// Opens head-to-head for the tapped button's match. The BindingContext is tried as Match,
        /// then ScheduleMatch, then JointLiveMatch, and the first type that fits builds the
        /// parameters and returns.
        /// </summary>
        private async void OnHead2HeadTapped(object sender, EventArgs e)
        {
            try
            {
                string PlayerId, PartnerId, OpponentId, OpponentPartnerId;
                AssociationType assocType;
                var button = sender as Button;
                // Each case reads player ids with null-conditional access, so a missing team or
                // player gives a null id instead of an exception.
                Match result = button.BindingContext as Match;
                if (result != null)
                {
                    PlayerId = result.PlayerTeam1?.PlayerId;
                    PartnerId = result.PlayerTeam1?.PartnerId;
                    OpponentId = result.PlayerTeam2?.PlayerId;
                    OpponentPartnerId = result.PlayerTeam2?.PartnerId;
                    // Any org other than "LORVOTIX" maps to QUATEZO.
                    assocType = result.Org.Equals("LORVOTIX") ? AssociationType.LORVOTIX : AssociationType.QUATEZO;

                    Head2HeadNavParams h2hNav = new Head2HeadNavParams
                    {
                        PlayerId = PlayerId,
                        PartnerId = PartnerId,
                        OpponentId = OpponentId,
                        OpponentPartnerId = OpponentPartnerId,
                        AssociationType = assocType
                    };

                    await NavigateToAsync(new Head2HeadPage(h2hNav));
                    return;
                }

                // For ScheduleMatch the association comes from Tour instead of Org, and each id is
                // read from its own player object.
                var result2 = button.BindingContext as ScheduleMatch;
                if (result2 != null)
                {
                    PlayerId = result2.Player?.PlayerId;
                    PartnerId = result2.Partner?.PlayerId;
                    OpponentId = result2.Opponent?.PlayerId;
                    OpponentPartnerId = result2.OpponentPartner?.PlayerId;
                    // As with Match, any Tour other than exactly "LORVOTIX" selects QUATEZO.
                    assocType = result2.Tour.Equals("LORVOTIX") ? AssociationType.LORVOTIX : AssociationType.QUATEZO;

                    Head2HeadNavParams h2hNav = new Head2HeadNavParams
                    {
                        PlayerId = PlayerId,
                        PartnerId = PartnerId,
                        OpponentId = OpponentId,
                        OpponentPartnerId = OpponentPartnerId,
                        AssociationType = assocType
                    };

                    await NavigateToAsync(new Head2HeadPage(h2hNav));
                    return;
                }

                var result3 = button.BindingContext as JointLiveMatch;
                if (result3 != null)
                {
                    // Here the team objects are read without a null check; only the player and
                    // partner inside them may be null.
                    PlayerId = result3.PlayerTeam1.Player?.PlayerId;
                    PartnerId = result3.PlayerTeam1.Partner?.PlayerId;
                    OpponentId = result3.PlayerTeam2.Player?.PlayerId;
                    OpponentPartnerId = result3.PlayerTeam2.Partner?.PlayerId;
                    assocType = result3.Org.Equals("LORVOTIX") ? AssociationType.LORVOTIX : AssociationType.QUATEZO;

                    Head2HeadNavParams h2hNav = new Head2HeadNavParams
                    {
                        PlayerId = PlayerId,
                        PartnerId = PartnerId,
                        OpponentId = OpponentId,
                        OpponentPartnerId = OpponentPartnerId,
                        AssociationType = assocType
                    };

                    await NavigateToAsync(new Head2HeadPage(h2hNav));
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from calling Equals on a null Org or Tour, is only
                // recorded in telemetry; the user sees no message.
                telemetryService.TrackException(ex);
            }
        }
        /// <summary>
        /// Opens the external video app for the given match key, or that app's store page when the
        /// platform reports it cannot open the link. Being async void and called without await, its
        /// errors do not reach the caller's catch block.
        /// </summary>
        private async void OnWatchTv(string watchLiveVideoMobileMatchKey)
        {
            string webUrl, storeUrl;
            // iOS and every other platform build different links. For a key K the iOS link is the
            // iOS base URI plus "?video=K", and the other link is the Android base URI plus
            // "deeplink?video=K".
            if (Device.RuntimePlatform == "iOS")
            {
                webUrl = App.CurrentSettings.TennisTVUriiOS + "?video=" + watchLiveVideoMobileMatchKey;
                storeUrl = App.CurrentSettings.TennisTVStoreUrliOS;
            }
            else
            {
                webUrl = App.CurrentSettings.TennisTVUriAndroid + "deeplink?video=" + watchLiveVideoMobileMatchKey;
                storeUrl = App.CurrentSettings.TennisTVStoreUrlAndroid;
            }
            if (await Launcher.CanOpenAsync(webUrl))
                await Launcher.OpenAsync(webUrl);
            else
            {
                // Falls back to the store URL whenever CanOpenAsync returns false for the video
                // link.
                await Launcher.OpenAsync(storeUrl);
            }
        }
        /// <summary>
        /// Handles the watch button: events with a ChallengerTV video open the in-app detail page,
        /// other matches go to the external video app, and unknown binding types get a "no video"
        /// message.
        /// </summary>
        private async void OnWatchTapped(object sender, EventArgs e)
        {
            try
            {
                Button button = sender as Button;
                Match result = button?.BindingContext as Match;
                if (result != null)
                {
                    // Only a value of true opens the ChallengerTV page; anything else falls
                    // through to the external app.
                    if(result.HasChallengerTV == true)
                    {
                        // The event id comes from the cached _eventId set by the header arrows,
                        // not from the match.
                        await NavigateToAsync(new ChallengerTvDetailPage(_eventId.ToString(), result.MatchId, App.CurrentSettings.CurrentEventYear, VideoBy.Tournament));
                        return;
                    }

                    OnWatchTv(result.WatchLiveVideoMobileMatchKey);
                    return;
                }

                var result2 = button?.BindingContext as JointLiveMatch;
                if (result2 != null)
                {
                    // A JointLiveMatch opens ChallengerTV when either its general or its mobile
                    // flag is true.
                    if (result2.HasChallengerTv == true || result2.HasChallengerTvMobile == true)
                    {
                        await NavigateToAsync(new ChallengerTvDetailPage(_eventId.ToString(), result2.MatchId, App.CurrentSettings.CurrentEventYear, VideoBy.Tournament));
                        return;
                    }

                    OnWatchTv(result2.WatchLiveVideoMobileMatchKey);
                    return;
                }

                // Reached when the BindingContext is neither a Match nor a JointLiveMatch,
                // including when the sender is not a Button.
                SetActivityStatusGrid(true, AppResources.NoVideoAvailableMessage, MessageTypes.InformationMsg);
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
                // Failures are shown in the same status area as the "no video" message, using the
                // error message type.
                SetActivityStatusGrid(true, AppResources.ErrorMsg, MessageTypes.ErrorMsg);
            }
        }
        /// <summary>
        /// Sets the page indicator's message text, type and visibility in one call.
        /// </summary>
        private void SetActivityStatusGrid(bool showMessage, string message, MessageTypes messageType)
        {
            this.ActivityIndicator.ShowMessage = showMessage;
            this.ActivityIndicator.Message = message;
            this.ActivityIndicator.MessageType = messageType;
        }
        /// <summary>
        /// Opens the schedule PDF link through LaunchExternalSite, then records an "appExit"
        /// telemetry event tagged "web" with the same link.
        /// </summary>
        private async void OnDownloadBtnTapped(object sender, EventArgs e)
        {
            await LaunchExternalSite(AvailableScheduleData?.TournamentSchedules?.SchedulePdfUrl);

            // The telemetry event is sent after the launch call returns, with the same
            // null-conditional link value.
            telemetryService.TrackEvent(
                "appExit",
                "web",
                AvailableScheduleData?.TournamentSchedules?.SchedulePdfUrl);
        }
        /// <summary>
        /// Handles the "here" link in the group standings: loads the final-8 picture, switches the
        /// tab to the final-8 panel and scrolls down to it.
        /// </summary>
        private async void JaltaNixGroupStandingTab_HereTapped(object sender, EventArgs e)
        {
            await LoadFinal8Picture();
            // These assignments run after the load and override the panel visibility and filter
            // text it set, so the final-8 panel is shown even when the load found no sections.
            JaltaNixGroupStandingTab.ShowGroupStandingsFilterData = false;
            JaltaNixGroupStandingTab.ShowSydneyFinal8PictureFilterData = true;
            JaltaNixGroupStandingTab.GroupStandingsFilterTextValue = AppResources.SydneyFinal8PictureText.ToUpper();

            // The ScrollView is expected three Parent levels above the tapped label; if that
            // ancestor is not a ScrollView the scroll step is skipped.
            var scrollView = (sender as Label).Parent.Parent.Parent as ScrollView;
            if (scrollView != null)
            {
                // Scrolls to horizontal 0 and vertical 750 without animation.
                await scrollView.ScrollToAsync(0, 750, false);
            }
        }

        /// <summary>
        /// Same "here" flow for FinalsGroupStandingTab: loads the final-8 picture, updates this
        /// tab's filter flag and text, then scrolls.
        /// </summary>
        private async void FinalsGroupStandingTab_HereTapped(object sender, EventArgs e)
        {
            await LoadFinal8Picture();
            this.FinalsGroupStandingTab.ShowGroupStandingsFilterData = false;
            this.FinalsGroupStandingTab.GroupStandingsFilterTextValue = AppResources.SydneyFinal8PictureText.ToUpper();

            // Uses the same three-level Parent lookup and fixed vertical offset as
            // JaltaNixGroupStandingTab_HereTapped.
            var scrollView = (sender as Label).Parent.Parent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(0, 750, false);
            }
        }
        /// <summary>
        /// Clears the page indicator as soon as a list item appears, so the spinner goes away once
        /// content is on screen.
        /// </summary>
        private void ListView_ItemAppeared(object sender, EventArgs e)
        {
            ActivityIndicator.IsBusy = false;
            System.Console.WriteLine("called ItemAppeared");
        }
        /// <summary>
        /// Opens a player profile from a tapped player in the live list; the player comes from the
        /// tap gesture's parameter and taps without a player id do nothing.
        /// </summary>
        private async void OnPlayer_Tapped(object sender, EventArgs e)
        {
            TappedEventArgs t = e as TappedEventArgs;
            var player = t.Parameter as JointPlayerInfo;
            if (player != null && !string.IsNullOrEmpty(player.PlayerId))
            {
                AssociationType associationType = AssociationType.QUATEZO;
                // The flag is true when the id contains at least one letter. For "Mixed", an id
                // such as "AB12" opens an QUATEZO profile and an all-digit id opens a LORVOTIX profile.
                bool isNumericPlayerId = Regex.IsMatch(player.PlayerId, "[a-zA-Z]");
                // Exact-case org values "QUATEZO" and "LORVOTIX" pick their association directly.
                switch (player.Org)
                {
                    case "QUATEZO":
                        associationType = AssociationType.QUATEZO;
                        break;
                    case "LORVOTIX":
                        associationType = AssociationType.LORVOTIX;
                        break;
                    case "Mixed":
                        // The id pattern only decides the association for "Mixed". Any other
                        // unlisted org keeps the QUATEZO default set above.
                        associationType = isNumericPlayerId ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
                        break;
                }
                await NavigateToAsync(new PlayerProfilePage(player.PlayerId, associationType));
            }
        }
        /// <summary>
        /// Opens a player profile from the schedule tab. The association is chosen from the match's
        /// Tour, not from the player, so the sender label must be bound to a ScheduleMatch.
        /// </summary>
        private async void ScheduleTab_PlayerTapped(object sender, EventArgs e)
        {
            Label lblSender = sender as Label;
            ScheduleMatch result = lblSender.BindingContext as ScheduleMatch;
            if (result != null)
            {
                TappedEventArgs t = e as TappedEventArgs;
                var player = t.Parameter as SchedulePlayerInfo;
                // Ids that are empty, exactly "TBD", or that contain "competitor" in any case do
                // not open a profile.
                if (player != null && !String.IsNullOrEmpty(player.PlayerId) && player.PlayerId != "TBD")
                {
                    if (player.PlayerId.ToLower().Contains("competitor"))
                        return;

                    AssociationType associationType = AssociationType.QUATEZO;
                    // Same rule as the live list: any letter in the id selects QUATEZO for "Mixed" and
                    // for any unlisted tour value, and all-digit ids select LORVOTIX.
                    bool isNumericPlayerId = Regex.IsMatch(player.PlayerId, "[a-zA-Z]");
                    // Unlike OnPlayer_Tapped, unlisted Tour values go through the id pattern in
                    // the default branch instead of keeping the QUATEZO default.
                    switch (result.Tour)
                    {
                        case "QUATEZO":
                            associationType = AssociationType.QUATEZO;
                            break;
                        case "LORVOTIX":
                            associationType = AssociationType.LORVOTIX;
                            break;
                        case "Mixed":
                            associationType = isNumericPlayerId ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
                            break;
                        default:
                            associationType = isNumericPlayerId ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
                            break;
                    }
                    await NavigateToAsync(new PlayerProfilePage(player.PlayerId, associationType));
                }
            }
        }
        /// <summary>
        /// Moves the tab menu one tab per swipe, without wrapping: a right swipe selects the
        /// previous tab and a left swipe the next one.
        /// </summary>
        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            var currentItemSlot = _secondaryCurrentTab.Slot;
            switch (e.Direction)
            {
                // At the first slot a right swipe keeps the current slot.
                case SwipeDirection.Right:
                    if (_secondaryCurrentTab.Slot != 0)
                    {
                        currentItemSlot = _secondaryCurrentTab.Slot - 1;
                    }
                    break;

                // At the last slot a left swipe keeps the current slot; for example with 4 tabs,
                // slot 3 stays at 3.
                case SwipeDirection.Left:
                    if (_secondaryCurrentTab.Slot != (TabMenu.ItemsSource.Count - 1))
                    {
                        currentItemSlot = (_secondaryCurrentTab.Slot + 1);
                    }
                    break;
            }
            // The index is assigned even when unchanged, and for swipe directions other than left
            // and right it stays at the current slot.
            TabMenu.SelectedItemIndex = currentItemSlot;
        }
        #endregion
    }
}
