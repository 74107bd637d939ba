/*
 * Fills and refreshes the rankings page for two tours, QUATEZO and LORVOTIX, and reacts to taps,
 * swipes, tab changes and pull-to-refresh. Tab and toggle handlers set the shared fields
 * _currentMenuId and associationType, then call OnTabItemChanged, which picks a track and calls
 * LoadRankings or LoadLiveRankings and then SetDescription. GetAvailableRankingsFull serves
 * ranking data from the PlayerRankingsData cache, keyed by menu id and tour, and refetches only on
 * a miss or a refresh. Sponsor images, button texts, full-rankings links and description texts are
 * all reset on each load. These all depend on the tour and tab in force when the load runs.
 */
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Headers;
using SelriTra.Pages;
using SelriTra.Features.Rankings.Templates;
using SelriTra.Features.Rankings.Models;
using Xamarin.Forms;
using SelriTra.Features.Localization;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using SelriTra.Features.Player;
using System.Linq;
using SelriTra.Features.More;
using SelriTra.Templates;
using Xamarin.CommunityToolkit.UI.Views;
using SelriTra.Utils;
using SelriTra.Features.Player.Models;
using SelriTra.Controls;
using FFImageLoading.Forms;
using Plugin.Multilingual;

namespace SelriTra.Features.Rankings
{
    public partial class RankingsPage : ContentBasePage
    {
        #region Event Handlers
        /// <summary>
        /// Shapes the doubles team list for the shared list template. Ad rows are added in place to
        /// the list that is passed in, so the caller's list also gains them.
        /// </summary>
        private void InitDoublesRankingData(List<TeamRanking> TeamRankings)
        {
            // Each tour has its own ad switch in the joint app settings, and no ad rows are added
            // when the current tour's switch is off.
            if ((associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Ads.ShowAds : App.JointAppSettingsContent.LORVOTIX.Ads.ShowAds))
            {
                // The guard keeps ad rows from being added twice when the same list is shaped
                // again, for example after a tab is revisited.
                if (!TeamRankings.Any(team => team.HasAds == true))
                {
                    // One ad row goes after the tenth team (index 10) and one goes at the end.
                    // List.Insert at index 10 needs at least 10 entries already in the list.
                    // HasAds takes the ShowAds value, which is true inside this branch.
                    TeamRankings.Insert(10, new TeamRanking { HasAds = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Ads.ShowAds : App.JointAppSettingsContent.LORVOTIX.Ads.ShowAds });
                    TeamRankings.Add(new TeamRanking { HasAds = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Ads.ShowAds : App.JointAppSettingsContent.LORVOTIX.Ads.ShowAds });
                }
            }
            // All teams, ad rows included, go into one group whose key comes from
            // GetRankString(0).
            TeamRankingsItems = new List<GroupedList<string, TeamRanking>>
            {
                new GroupedList<string, TeamRanking>(GetRankString(0), TeamRankings)
            };

            // The template takes the tour as a plain string, so it must be kept in step with
            // associationType. Any value that is not QUATEZO maps to "LORVOTIX".
            RankingsListTemplate.Org = associationType.Equals(AssociationType.QUATEZO) ? "QUATEZO" : "LORVOTIX";
            // The doubles data is shown through the same PlayerRankingsItems property that the
            // template uses for players.
            RankingsListTemplate.PlayerRankingsItems = TeamRankingsItems;
        }

        private async void SearchIcon_Tapped(object sender, System.EventArgs e)
        {
            // This registers the "OpponentInfo" handler before the search popup opens, so a player
            // chosen in the popup opens that player's profile. MessagingCenter.Subscribe does not
            // replace an earlier subscription with the same subscriber and message, so
            // SubScribeMsgCenter removes any earlier one first.
            SubScribeMsgCenter(true);
            // The search page opens without its own header, is bound to the current tour and shows
            // a select-player button. It is pushed as a popup inside a FavouritePage.
            PlayerSearchNP player = new PlayerSearchNP();
            player.ShowHeader = false;
            player.AssociationType = associationType;
            player.ShowSelectPlayerBtn = true;
            await PopupNavigation.Instance.PushAsync(new FavouritePage(player), true);
        }

        /// <summary>
        /// Does nothing when hasPlayer is false.
        /// </summary>
        private void SubScribeMsgCenter(bool hasPlayer)
        {
            if (hasPlayer)
            {
                MessagingCenter.Unsubscribe<PlayerInfo>(this, "OpponentInfo");
                MessagingCenter.Subscribe<PlayerInfo>(this, "OpponentInfo", async (player) =>
                {
                    // associationType is read when the message arrives, not when the handler is
                    // subscribed. A tour toggle made after the popup opened is therefore reflected
                    // in the profile that opens.
                    await NavigateToAsync(new PlayerProfilePage(player.PlayerId, associationType));
                });
            }
        }

        /// <summary>
        /// This handles pull-to-refresh on the ranking list. QUATEZO with the Official/Live segment
        /// visible reloads whichever segment is selected, and QUATEZO without the segment (the race
        /// tabs) always reloads live rankings. LORVOTIX always reloads the official rankings with
        /// isRefreshing true, which bypasses the cache.
        /// </summary>
        private async void ListViewView_Refreshing(object sender, System.EventArgs e)
        {
            // Switches the layout to its custom state before the reload. The singles load in
            // GetAvailableRankingsFull may then pick a custom state name.
            stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.Custom;

            // Any error popup left from an earlier failed load is closed, so a new failure can
            // show its own.
            CloseErrorPopup();
            (sender as ListView).IsRefreshing = true;
            if (associationType == AssociationType.QUATEZO)
            {
                if (RankingsSegmentControl.IsVisible)
                {
                    // Segment index 1 is the live button and index 0 the official one, as
                    // OnSegmentControlTapped stores them in RankingsSegmentControl.TabIndex.
                    if (RankingsSegmentControl.TabIndex == 1)
                        await LoadLiveRankings();
                    else
                        await LoadRankings(true);
                }
                else
                    await LoadLiveRankings();
            }
            else
                await LoadRankings(true);
            (sender as ListView).IsRefreshing = false;

            // This visibility logic repeats the tail of OnTabItemChanged. Keep the two in step. On
            // QUATEZO the description always shows, and the segment control shows only for singles
            // and doubles. LORVOTIX hides both.
            if (associationType == AssociationType.QUATEZO)
            {
                // LiveDesc is hidden first, and both branches below show it again, so on QUATEZO
                // it always ends visible.
                LiveDesc.IsVisible = false;
                if (_currentMenuId.Equals("singles") || _currentMenuId.Equals("doubles"))
                {
                    RankingsSegmentControl.IsVisible = true;
                    LiveDesc.IsVisible = true;
                }
                else
                {
                    RankingsSegmentControl.IsVisible = false;
                    LiveDesc.IsVisible = true;
                }
            }
            else
            {
                LiveDesc.IsVisible = RankingsSegmentControl.IsVisible = false;
            }
        }

        /// <summary>
        /// Handles pull-to-refresh on the JaltaNix view. On any other track the indicator is
        /// switched on and straight off again, with no reload.
        /// </summary>
        private async void RefreshView_Refreshing(object sender, System.EventArgs e)
        {
            CloseErrorPopup();
            (sender as RefreshView).IsRefreshing = true;
            if (RankingTrack == RankingTrack.JaltaNix)
                await LoadJaltaNixRankings();
            (sender as RefreshView).IsRefreshing = false;
        }

        #region Load Rankings
        /// <summary>
        /// Reloads the page for the tab in _currentMenuId and the tour in associationType. It is
        /// async void, so callers cannot await it. The code after their call runs while the load is
        /// still pending.
        /// </summary>
        async private void OnTabItemChanged()
        {
            // Hides the segment control, description, sponsor strip and any error popup while the
            // load runs. Each branch below shows again only what its tab needs.
            ActivityIndicator.IsBusy = true;
            LiveDesc.IsVisible = RankingsSegmentControl.IsVisible = false;
            // Detaches ListviewItemAppearing from the current list view. The null check covers a
            // list view that does not exist yet.
            if (listView != null)
                listView.ItemAppearing -= ListviewItemAppearing;
            stackSponsor.IsVisible = false;
            ActivityIndicator.ShowMessage = false;
            CloseErrorPopup();

            stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.Custom;

            // LORVOTIX has no cup, race or live views, so it always loads the official list and returns
            // early. That skips SetDescription and leaves the segment control and description
            // hidden.
            if (associationType == AssociationType.LORVOTIX)
            {
                await LoadRankings(false);
                stackSponsor.IsVisible = true;
                RankingsListTemplate.ShowLiveRanking = false;
                ActivityIndicator.IsBusy = false;
                return;
            }

            // The JaltaNix tab has its own template, so the ranking list and RankingsStack are
            // hidden before its data loads.
            if (_currentMenuId == "jaltanix")
            {
                RankingsListTemplate.IsVisible = RankingsStack.IsVisible = false;
                await LoadJaltaNixRankings();
                stackSponsor.IsVisible = true;
            }
            else
            {
                // Every other tab hides the JaltaNix template, so only the ranking list shows.
                JaltaNixTemplate.IsVisible = false;

                // An unknown menu id leaves RankingTrack unchanged. "jaltanix" is handled above, so
                // it never reaches this switch.
                switch (_currentMenuId)
                {
                    case "singles":
                        RankingTrack = RankingTrack.Singles;
                        break;
                    case "doubles":
                        RankingTrack = RankingTrack.Doubles;
                        break;
                    case "racetofinals":
                        RankingTrack = RankingTrack.RaceToFinals;
                        break;
                    case "racetomilan":
                        RankingTrack = RankingTrack.RaceToMilan;
                        break;
                    case "doublesrace":
                        RankingTrack = RankingTrack.DoublesRace;
                        break;
                }

                // Singles and doubles open on the official list with live columns off. The race
                // tabs have only a live list, so ShowLiveRanking is turned on.
                if (_currentMenuId.Equals("singles") || _currentMenuId.Equals("doubles"))
                {
                    RankingsListTemplate.ShowLiveRanking = false;
                    await LoadRankings(false);
                }
                else
                {
                    RankingsListTemplate.ShowLiveRanking = true;
                    await LoadLiveRankings();
                }
                stackSponsor.IsVisible = true;
            }

            // OfficialBtn is passed so that singles and doubles get their official text. The race
            // cases and the default case do not read the button. An id with no case of its own,
            // such as "jaltanix", gets the default doubles-race text.
            SetDescription(OfficialBtn);
            if (associationType == AssociationType.QUATEZO)
            {
                if (_currentMenuId.Equals("singles") || _currentMenuId.Equals("doubles"))
                {
                    RankingsSegmentControl.IsVisible = true;
                    LiveDesc.IsVisible = true;
                }
                else
                {
                    RankingsSegmentControl.IsVisible = false;
                    LiveDesc.IsVisible = true;
                }
            }

            ActivityIndicator.IsBusy = false;
        }

        /// <summary>
        /// Returns the ranking data for the current tab and tour, from the cache when possible. As
        /// side effects it sets RankingTrack, TotalResults, FullRankingsUrl, the sponsor image and
        /// the button texts. It returns null for an unhandled menu id or after a failure, so
        /// callers must handle null.
        /// </summary>
        private async Task<RankingsFull> GetAvailableRankingsFull(bool isRefreshing)
        {
            try
            {
                // The flag is cleared at the start, so it reports only the outcome of this call.
                HasAvailableRankingsException = false;

                // Singles and doubles multiply this by 10 and ask for 1000 entries. The race tabs
                // keep 100.
                TotalResults = 100;
                switch (_currentMenuId)
                {
                    case "singles":
                        RankingTrack = RankingTrack.Singles;
                        TotalResults = TotalResults * 10; //1000 for Singles

                        // QUATEZO picks the English URL when the language is "en" and the "Es" URL
                        // for every other language. LORVOTIX has one URL regardless of language.
                        FullRankingsUrl = associationType == AssociationType.QUATEZO ? 
                            App.CurrentSettings.CurrentLanguage.Equals("en") ? App.CurrentSettings.SinglesFullRankingsUrl : App.CurrentSettings.SinglesFullRankingsUrlEs :
                            App.CurrentSettings.LORVOTIXSinglesFullRankingsUrl;

                        // The segment buttons are relabelled for the track. The race cases do not
                        // touch them, because the segment control is hidden on those tabs.
                        OfficialBtn.Text = AppResources.Singles;
                        LiveBtn.Text = AppResources.SinglesLive;
                        // The cache key joins the menu id and the tour, for example "singles_LORVOTIX",
                        // so each tour keeps its own copy of each tab. The list is hidden behind
                        // the loading state only on a first load, not on a refresh.
                        if (!PlayerRankingsData.ContainsKey($"{_currentMenuId}_{associationType}") && !isRefreshing)
                        {
                            RankingsListTemplate.IsVisible = false;
                            stateLayoutManager.CustomState = "PlayerRankingsView";
                        }

                        // Fetches on a cache miss or on any refresh. The cache entry is written
                        // only after GetRankingsAsync returns. If the call throws, the catch block
                        // runs and any earlier cached data for this key stays as it was.
                        if (!PlayerRankingsData.ContainsKey($"{_currentMenuId}_{associationType}") || isRefreshing)
                            PlayerRankingsData[$"{_currentMenuId}_{associationType}"] =
                                 await _rankingsService.GetRankingsAsync(1, TotalResults, RankingTrack, associationType);

                        // SetOnAppTheme gives the sponsor image one source for the light theme and
                        // one for the dark theme, taken from the current tour's settings.
                        if(associationType == AssociationType.QUATEZO)
                            RankingSponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.SinglesImageLightMode,
                                App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.SinglesImageDarkMode);
                        else
                            RankingSponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.SinglesImageLightMode,
                                App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.SinglesImageDarkMode);

                        // The screen name joins the tour and track names, for example
                        // "QUATEZO/Rankings/Singles".
                        telemetryService.TrackEvent("screenView", "screenName", $"{associationType}/Rankings/{RankingTrack}");
                        return PlayerRankingsData[$"{_currentMenuId}_{associationType}"];

                    // Works like the singles case, except that the list is not hidden behind a
                    // loading state on a first load.
                    case "doubles":
                        RankingTrack = RankingTrack.Doubles;
                        TotalResults = TotalResults * 10; //1000 for Doubles

                        FullRankingsUrl = associationType == AssociationType.QUATEZO ?
                            App.CurrentSettings.CurrentLanguage.Equals("en") ? App.CurrentSettings.DoublesFullRankingsUrl : App.CurrentSettings.DoublesFullRankingsUrlEs :
                            App.CurrentSettings.LORVOTIXDoublesFullRankingsUrl;

                        OfficialBtn.Text = AppResources.Doubles;
                        LiveBtn.Text = AppResources.DoublesLive;
                        if (!PlayerRankingsData.ContainsKey(string.Format("{0}_{1}", _currentMenuId, associationType)) | isRefreshing)
                            PlayerRankingsData[string.Format("{0}_{1}", _currentMenuId, associationType)] =
                                await _rankingsService.GetRankingsAsync(1, TotalResults, RankingTrack, associationType);

                        if (associationType == AssociationType.QUATEZO)
                            RankingSponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.DoublesImageLightMode,
                              App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.DoublesImageDarkMode);
                        else
                            RankingSponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.DoublesImageLightMode,
                              App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.DoublesImageDarkMode);

                        telemetryService.TrackEvent("screenView", "screenName", $"{associationType}/Rankings/{RankingTrack}");
                        return PlayerRankingsData[string.Format("{0}_{1}", _currentMenuId, associationType)];

                    // The race cases keep TotalResults at 100 and do not relabel the segment
                    // buttons.
                    case "racetofinals":
                        RankingTrack = RankingTrack.RaceToFinals;

                        FullRankingsUrl = associationType == AssociationType.QUATEZO ?
                           App.CurrentSettings.CurrentLanguage.Equals("en") ? App.CurrentSettings.RaceToFinalsFullRankingsUrl : App.CurrentSettings.RaceToFinalsFullRankingsUrlEs :
                           App.CurrentSettings.LORVOTIXRaceToFinalFullRankingsUrl;
                        if (!PlayerRankingsData.ContainsKey(string.Format("{0}_{1}", _currentMenuId, associationType)) | isRefreshing)
                            PlayerRankingsData[string.Format("{0}_{1}", _currentMenuId, associationType)] =
                                await _rankingsService.GetRankingsAsync(1, TotalResults, RankingTrack, associationType);

                        if (associationType == AssociationType.QUATEZO)
                            RankingSponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.SinglesRaceLightMode,
                                App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.SinglesRaceImageDarkMode);
                        else
                            RankingSponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.SinglesRaceLightMode,
                                App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.SinglesRaceImageDarkMode);

                        telemetryService.TrackEvent("screenView", "screenName", $"{associationType}/Rankings/{RankingTrack}");
                        return PlayerRankingsData[string.Format("{0}_{1}", _currentMenuId, associationType)];

                    case "racetomilan":
                        RankingTrack = RankingTrack.RaceToMilan;

                        // This URL is chosen only by language, for both tours.
                        FullRankingsUrl = App.CurrentSettings.CurrentLanguage.Equals("en") ? App.CurrentSettings.RaceToMilanFullRankingsUrl : App.CurrentSettings.RaceToMilanFullRankingsUrlEs;
                        if (!PlayerRankingsData.ContainsKey(string.Format("{0}_{1}", _currentMenuId, associationType)) | isRefreshing)
                            PlayerRankingsData[string.Format("{0}_{1}", _currentMenuId, associationType)] =
                                await _rankingsService.GetRankingsAsync(1, TotalResults, RankingTrack, associationType);

                        if (associationType == AssociationType.QUATEZO)
                            RankingSponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.NextGenRaceLightMode,
                                App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.NextGenRaceDarkMode);
                        else
                            RankingSponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.NextGenRaceLightMode,
                                App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.NextGenRaceDarkMode);

                        telemetryService.TrackEvent("screenView", "screenName", $"{associationType}/Rankings/{RankingTrack}");
                        return PlayerRankingsData[string.Format("{0}_{1}", _currentMenuId, associationType)];
                    // "jaltanix" and any unknown id fall here, so no fetch, sponsor change or
                    // telemetry event happens.
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                // Sets the flag so callers can tell a failure from the null of an unknown tab. The
                // user sees an error popup and the exception is sent to telemetry.
                HasAvailableRankingsException = true;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, true);
                telemetryService.TrackException(ex);
                return null;
            }
        }

        /// <summary>
        /// Handles taps from either the official row view or the live row view. The bound model
        /// decides which link is opened, and a missing link is passed on as an empty string.
        /// </summary>
        private async void Rankings_TopCourtTapped(object sender, EventArgs e)
        {
            if ((sender as PlayerRankingView)?.BindingContext is PlayerRanking player)
            {
                await LaunchExternalSite(player.TopCourtLink ?? "");
            }
            else if ((sender as LiveRankingDataTemplate)?.BindingContext is PlayerLiveRanking liveRanking)
            {
                await LaunchExternalSite(liveRanking.TopCourtLink ?? "");
            }
        }

        private async void Rankings_RankPointsTapped(object sender, EventArgs e)
        {
            // Points details open only for QUATEZO, and only from the official row view. Taps from
            // live rows or on LORVOTIX do nothing.
            if (associationType == AssociationType.QUATEZO)
            {
                if ((sender as PlayerRankingView)?.BindingContext is PlayerRanking player)
                {
                    // Uses the PlayerProfilePage constructor with an extra true argument, unlike
                    // the two-argument call used after a player search.
                    await NavigateToAsync(new PlayerProfilePage(player.PlayerId, true, associationType));
                }
            }
        }

        private void OnViewFullRankingsTapped(object sender, EventArgs e)
        {
            // The full rankings open in the browser, as the view-rankings button does.
            ViewRankingsBtn_Clicked(sender, e);
        }
        #endregion
        /// <summary>
        /// Switches the page between the two tours. Any key other than "QUATEZO", in any letter
        /// case, selects LORVOTIX.
        /// </summary>
        private void OnQUATEZOToggleViewTapped(object sender, PageTabEventArgs e)
        {
            // The old tour's sponsor image is cleared first, so it never shows beside the new
            // tour's list. It stays cleared if the method returns at the next check.
            RankingSponsorImg.Source = null;
            if (selriTraTabs == null)
                return;
            if (string.Compare(e.SmartTabItem.Key, "QUATEZO", true) == 0)
            {
                // The chained assignment keeps the control template, this page and the list
                // template on the same tour. Each one reads its own copy.
                controlTemplate.CurrentAssociationType = associationType = RankingsListTemplate.CurrentAssociationType = AssociationType.QUATEZO;
                TabMenu.ItemsSource = selriTraTabs;
            }
            else
            {
                controlTemplate.CurrentAssociationType = associationType = RankingsListTemplate.CurrentAssociationType = AssociationType.LORVOTIX;
                TabMenu.ItemsSource = lorvotixTourTabs;
            }
            // Every toggle starts again on the first tab, "singles", with the matching tab set for
            // that tour.
            TabMenu.SelectedItemIndex = 0;
            _currentMenuId = "singles";
            OnTabItemChanged();
            // OnTabItemChanged is not awaited, so this event is sent once the reload has started,
            // not after it ends.
            telemetryService.TrackEvent("screenView", "toggle", $"{e.SmartTabItem.Key}/Rankings");
        }

        private void TabMenu_ItemTapped(object sender, PageTabEventArgs e)
        {
            // The segment goes back to the official button before the new tab loads, so the new
            // tab does not open in live mode.
            SetSegmentControl(0);
            _currentMenuId = e.SmartTabItem.Key;
            OnTabItemChanged();
        }

        /// <summary>
        /// A left swipe moves to the next tab and a right swipe to the previous one. Each stops at
        /// the first or last tab.
        /// </summary>
        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            switch (e.Direction)
            {
                case SwipeDirection.Left:
                    if (TabMenu.SelectedItemIndex != this.TabMenu.ItemsSource.Count - 1)
                        TabMenu.SelectedItemIndex = ++TabMenu.SelectedItemIndex;
                    break;
                case SwipeDirection.Right:
                    if (TabMenu.SelectedItemIndex != 0)
                        TabMenu.SelectedItemIndex = --TabMenu.SelectedItemIndex;
                    break;
            }
        }

        /// <summary>
        /// Switches between official (button TabIndex 0) and live (TabIndex 1). The chosen index is
        /// stored on RankingsSegmentControl, where pull-to-refresh reads it.
        /// </summary>
        async private void OnSegmentControlTapped(object sender, EventArgs e)
        {
            var selectedBtn = sender as Button;
            ActivityIndicator.IsBusy = true;

            RankingsSegmentControl.TabIndex = selectedBtn.TabIndex;
            if (selectedBtn.TabIndex == 0)
            {           
                // The official view reruns the whole tab load. That call is not awaited, so the
                // steps below run before the official data arrives.
                OnTabItemChanged();
            }
            else
            {
                RankingsListTemplate.ShowLiveRanking = true;
                await LoadLiveRankings();
            }

            SetSegmentControl(selectedBtn.TabIndex);

            ActivityIndicator.IsBusy = false;
            // Called after the load so the description matches the button that was tapped.
            SetDescription(selectedBtn);
        }

        /// <summary>
        /// Fills the two description lines and their links for the current tab. The link texts are
        /// English when the language is "en" and Spanish otherwise. Only singles and doubles read
        /// the button's TabIndex, choosing official text for 0 and live text for any other value.
        /// </summary>
        private void SetDescription(Button selectedBtn)
        {
            switch (_currentMenuId)
            {
                case "singles":
                    if (selectedBtn.TabIndex == 0)
                    {
                        // The official views use one line only, so the second line and its link
                        // are emptied. Otherwise they would keep text from a live view.
                        Desc2.Text = Desc2Link.Text = string.Empty;
                        Desc1.Text = AppResources.SinglesRankingDesc1;
                        Desc1Link.Text = App.CurrentSettings.CurrentLanguage.Equals("en") ? "FAQ page. " : "página de preguntas frecuente. ";
                        Desc1Link.Url = AppResources.FAQLink;
                    }
                    else
                    {
                        Desc1.Text = AppResources.LiveSinglesRankingDesc1;
                        Desc1Link.Text = App.CurrentSettings.CurrentLanguage.Equals("en") ? "Live FAQ page. " : "preguntas frecuentes sobre la carrera en vivo. ";
                        Desc1Link.Url = AppResources.FAQLiveLink;
                        Desc2.Text = AppResources.LiveSinglesRankingDesc2;
                        Desc2Link.Text = App.CurrentSettings.CurrentLanguage.Equals("en") ? "here. " : "aqui. ";
                        Desc2Link.Url = AppResources.FeedbackFormLink;
                    }
                    break;
                case "doubles":
                    if (selectedBtn.TabIndex == 0)
                    {
                        Desc2.Text = Desc2Link.Text = string.Empty;
                        Desc1.Text = AppResources.DoublesRankingDesc;
                        Desc1Link.Text = App.CurrentSettings.CurrentLanguage.Equals("en") ? "FAQ page. " : "página de preguntas frecuente. ";
                        Desc1Link.Url = AppResources.FAQLink;
                    }
                    else
                    { 
                        Desc1.Text = AppResources.LiveDoublesRankingDesc;
                        Desc1Link.Text = App.CurrentSettings.CurrentLanguage.Equals("en") ? "Live FAQ page. " : "preguntas frecuentes sobre la carrera en vivo. ";
                        Desc1Link.Url = AppResources.FAQLiveLink;
                        Desc2.Text = AppResources.LiveSinglesRankingDesc2;
                        Desc2Link.Text = App.CurrentSettings.CurrentLanguage.Equals("en") ? "here. " : "aqui. ";
                        Desc2Link.Url = AppResources.FeedbackFormLink;
                    }
                    break;
                case "racetomilan":
                    if (App.CurrentSettings.CurrentLanguage.Equals("en"))
                    {
                        Desc1.Text = AppResources.LiveMilanRankingDesc1;
                        Desc1Link.Text = "Live FAQ page. ";
                        Desc1Link.Url = AppResources.FAQLiveLink;
                        Desc2.Text = AppResources.LiveSinglesRankingDesc2;
                        Desc2Link.Text = "here. ";
                        Desc2Link.Url = AppResources.FeedbackFormLink;
                    }
                    else
                    {
                        Desc1.Text = AppResources.LiveMilanRankingDesc1;
                        Desc1Link.Text = "preguntas frecuentes sobre la carrera en vivo. ";
                        Desc1Link.Url = AppResources.FAQLiveLink;
                        Desc2.Text = AppResources.LiveSinglesRankingDesc2;
                        Desc2Link.Text = "aqui. ";
                        Desc2Link.Url = AppResources.FeedbackFormLink;
                    }
                    break;
                case "racetofinals":
                    if (App.CurrentSettings.CurrentLanguage.Equals("en"))
                    {
                        Desc1.Text = AppResources.LiveTurinRankingDesc1;
                        Desc1Link.Text = "Live FAQ page. ";
                        Desc1Link.Url = AppResources.FAQLiveLink;
                        Desc2.Text = AppResources.LiveSinglesRankingDesc2;
                        Desc2Link.Text = "here. ";
                        Desc2Link.Url = AppResources.FeedbackFormLink;
                    }
                    else
                    {
                        Desc1.Text = AppResources.LiveTurinRankingDesc1;
                        Desc1Link.Text = "preguntas frecuentes sobre la carrera en vivo. ";
                        Desc1Link.Url = AppResources.FAQLiveLink;
                        Desc2.Text = AppResources.LiveSinglesRankingDesc2;
                        Desc2Link.Text = "aqui. ";
                        Desc2Link.Url = AppResources.FeedbackFormLink;
                    }
                    break;
                default:
                    if (App.CurrentSettings.CurrentLanguage.Equals("en"))
                    {
                        Desc1.Text = AppResources.LiveDoubleRaceRankingDesc1;
                        Desc1Link.Text = "Live FAQ page. ";
                        Desc1Link.Url = AppResources.FAQLiveLink;
                        Desc2.Text = AppResources.LiveSinglesRankingDesc2;
                        Desc2Link.Text = "here. ";
                        Desc2Link.Url = AppResources.FeedbackFormLink;
                    }
                    else
                    {
                        Desc1.Text = AppResources.LiveDoubleRaceRankingDesc1;
                        Desc1Link.Text = "preguntas frecuentes sobre la carrera en vivo. ";
                        Desc1Link.Url = AppResources.FAQLiveLink;
                        Desc2.Text = AppResources.LiveSinglesRankingDesc2;
                        Desc2Link.Text = "aqui. ";
                        Desc2Link.Url = AppResources.FeedbackFormLink;
                    }
                    break;
            }
            // The fade is not awaited. SetDescriptionHeight runs right after the new text is set,
            // while the fade is still going.
            LiveDesc.FadeTo(1, 100);
            SetDescriptionHeight();
        }
        #endregion
    }
}
