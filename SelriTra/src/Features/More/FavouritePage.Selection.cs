/*
 * Drives the favourites popup: tournament search, favouriting tournaments and players, and
 * swapping one favourite for another once a limit is reached. Search text filters
 * TournamentsCalendarCollection into month groups for TournamentCollectionView, and the popular
 * list is shown whenever there are no results. Favourite taps go through _favouriteService. After
 * a change, notification subscriptions are re-sent through
 * _notificationService.SetSubscriptions(GetSubscribedChannels()). The summary panels rely on a
 * call order: FavouritePlayersSummaryPage or FavouriteTournamnetsSummaryPage stores the pending
 * item in currentPlayer or currentTournament, and the matching OnAppearing method then reads it to
 * choose between normal mode and replace mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Features.Favourites;
using SelriTra.Features.Localization;
using SelriTra.Features.MyFeed;
using SelriTra.Features.Player.Models;
using SelriTra.Features.Shell;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.More
{
    public partial class FavouritePage : PopupPage
    {
        /// <summary>
        /// Stores the raw text in SearchText first, then takes one of four paths. Empty text resets
        /// to the popular list. Text containing any character other than a letter, space, dot or
        /// hyphen shows an information message and searches nothing. Text of three or more allowed
        /// characters is filtered. One or two allowed characters hide the results.
        /// </summary>
        private void OnSearchCommand(string searchedText)
        {
            SearchText = searchedText;
            try
            {
                if (string.IsNullOrEmpty(searchedText))
                {
                    // Clearing ItemsSource drops earlier results, so they cannot show again when
                    // the collection is made visible later.
                    TournamentCollectionView.ItemsSource = null;
                    TournamentCollectionView.IsVisible = false;
                    PopularSearchlist1.IsVisible = true ;
                    Noresult1.IsVisible = false;
                    ActivityIndicatorGrid.ShowMessage = false;
                    LoadTopTourments();
                }
                else
                {
                    // Shows the term in double quotes, so typing open displays "open".
                    searchText1.Text = "\"" + searchedText + "\"";
                    Noresult1.IsVisible = false;
                    // The finally block clears IsBusy on every path, including when an exception
                    // is thrown.
                    ActivityIndicatorGrid.IsBusy = true;
                    ActivityIndicatorGrid.ShowMessage = false;

                    if (!string.IsNullOrEmpty(searchedText))
                    {
                        // The pattern matches any run of characters outside space, A–Z, a–z, dot
                        // and hyphen. For example, "open2" matches because of the digit, while
                        // "st. open-cup" does not.
                        bool hasNonAscii = Regex.IsMatch(searchedText, "[^ a-zA-Z.-]+", RegexOptions.IgnoreCase);
                        if (hasNonAscii)
                        {
                            searchedText = hasNonAscii
                                ? searchedText
                                : searchedText.Remove(searchedText.Length - 1);
                            // No filtering runs on this path; the popular list stays visible and
                            // the message explains why.
                            TournamentCollectionView.IsVisible = false;
                            PopularSearchlist1.IsVisible = true;
                            ActivityIndicatorGrid.Message = AppResources.NonAsciiMsg;
                            ActivityIndicatorGrid.MessageType = MessageTypes.InformationMsg;
                            ActivityIndicatorGrid.ShowMessage = true;
                        }
                        else if (searchedText.Length >= 3)
                        {
                            searchedText = Regex.Replace(searchedText, @"[^ a-zA-Z.-]+", "");
                            // Items are sorted by year and then by month before grouping, and
                            // GroupBy keeps first-occurrence order, so the month groups come out
                            // chronologically. Matching is a case-insensitive substring test on
                            // Filter: "ope" matches "Spring Open". Each MonthYear key gets one
                            // GroupedList holding its matches.
                            var groupedTournamentCalendar =
                                 TournamentsCalendarCollection
                                    .OrderBy(tournamentCalendarItems => tournamentCalendarItems.YearNumber)
                                    .ThenBy(tournamentCalendarItems => tournamentCalendarItems.MonthNumber)
                                    .Where(tournamentCalendarItems =>
                                        tournamentCalendarItems.Filter.ToLower().Contains(searchedText.ToLower()))
                                    .GroupBy(tournamentCalendarItems => tournamentCalendarItems.MonthYear)
                                    .Select(tournamentCalenderGroup =>
                                        new GroupedList<string, TournamentCalendar>(tournamentCalenderGroup.Key,
                                            tournamentCalenderGroup));
                            // The query is lazy. Count() enumerates it once, and the List
                            // constructor runs it again, so ItemsSource receives a materialized
                            // copy.
                            if (groupedTournamentCalendar != null && groupedTournamentCalendar.Count() > 0)
                            {
                                TournamentCollectionView.ItemsSource = new List<GroupedList<string, TournamentCalendar>>(groupedTournamentCalendar);
                                TournamentCollectionView.IsVisible = true;
                                PopularSearchlist1.IsVisible = false;
                            }
                            else
                            {
                                // With zero matches, the popular list and the no-result label are
                                // shown together.
                                TournamentCollectionView.IsVisible = false;
                                PopularSearchlist1.IsVisible = true;
                                Noresult1.IsVisible = true;
                            }
                            // Logged only for searches that actually filtered. For example, typing
                            // open logs "{AssociationType}/TournamentSearch/open".
                            _telemetryService.TrackEvent("search", "search_term", $"{AssociationType}/TournamentSearch/{searchedText}");
                        }
                        else
                        {
                            // In this branch the text has one or two characters, so the expression
                            // evaluates to false: results are hidden and the popular list is
                            // shown.
                            TournamentCollectionView.IsVisible = TournamentCollectionView.IsVisible && (!string.IsNullOrEmpty(searchedText) && searchedText?.Length >= 3);
                            PopularSearchlist1.IsVisible = !TournamentCollectionView.IsVisible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error snackbar is skipped when Constants.IsMessagePopopOpen is set, but the
                // exception is still sent to telemetry.
                if (!Constants.IsMessagePopopOpen)
                {
                    PopupNavigation.Instance.PushAsync(new SnackBar(MessageTypes.ErrorMsg, AppResources.ErrorMsg, true));
                }
                _telemetryService.TrackException(ex);

            }
            finally
            {
                ActivityIndicatorGrid.IsBusy = false;
            }

        }
        /// <summary>
        /// When the service reports any favourite tournament for this association, the summary page
        /// opens. Otherwise subscriptions are synced and MainPage is replaced with a new AppShell,
        /// which discards the current navigation stack.
        /// </summary>
        private async void OnContinueSelectedTapped(object sender, EventArgs e)
        {
            if (_favouriteService.GetFavoriteTournamentsDetailsList(AssociationType)?.Count > 0)
            {
                await NavigateToAsync(new FavouriteTournamnetsSummaryPage(AssociationType));
            }
            else
            {
                await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                Application.Current.MainPage = new AppShell();
            }
        }

        /// <summary>
        /// Subscriptions are re-sent only when the service reports modified favourites. Leaving
        /// always rebuilds the shell.
        /// </summary>
        private async void OnSkipSelectedTapped(object sender, EventArgs e)
        {
            if (_favouriteService.IsFavouritesModified())
            {
                await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
            }
            Application.Current.MainPage = new AppShell();
        }

        /// <summary>
        /// Expects to be wired to an ImageButton whose BindingContext is a TournamentCalendar; any
        /// other sender makes the cast line throw. When UpdateFavouriteTournament returns false,
        /// the summary page opens for this tournament. Subscriptions sync only if the item is now
        /// favourite and the service reports a change, so un-favouriting does not sync here.
        /// </summary>
        private async void OnFavoriteSelectedTapped(object sender, EventArgs e)
        {

            var item = (sender as ImageButton).BindingContext;
            TournamentCalendar tournamentItem = item as TournamentCalendar;
            if (tournamentItem != null)
            {
                if (!_favouriteService.UpdateFavouriteTournament(tournamentItem, AssociationType))
                {
                    await NavigateToAsync(new FavouriteTournamnetsSummaryPage(tournamentItem, AssociationType));

                }
                if (tournamentItem.IsFavorite && _favouriteService.IsFavouritesModified())
                {
                    await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                }
                // Refreshes the favourites list when the search bar is showing it, so the toggled
                // tournament's state is redrawn.
                if (TournamentSearchBar.IsFavListEnable)
                {
                    PopularSearchlist1.SetFavTournments();
                }
            }
        }

        /// <summary>
        /// Taps are ignored while the favourites list is shown or when _hasBlockTPSelected is set.
        /// Otherwise the tournament profile opens with the app's current event year.
        /// </summary>
        private async void OnTournamentSelectedTapped(object sender, EventArgs e)
        {
            if(TournamentSearchBar.IsFavListEnable)
            {
                return;
            }    
            if (_hasBlockTPSelected)
            {
                return;
            }
            var tournmentItem = (sender as EventCard).BindingContext as TournamentCalendar;
            if (tournmentItem != null)
            {
                var tournamentProfileNavigationParam = new TournamentProfileNP
                {
                    EventYear = App.CurrentSettings.CurrentEventYear,
                    EventId = tournmentItem.EventId,
                    EventDisplayName = tournmentItem.EventDisplayName,
                    AssociationType = AssociationType
                };

                await NavigateToAsync(new TournamentProfilePage(tournamentProfileNavigationParam));
            }
        }

        /// <summary>
        /// ClosePopup is async void and is not awaited, so the push can start while the popups are
        /// still being removed.
        /// </summary>
        private async Task NavigateToAsync(ContentBasePage tournamentProfilePage)
        {
            ClosePopup();
            await Application.Current.MainPage.Navigation.PushAsync(tournamentProfilePage);
        }
        private void TournamentSearchBar_CloseSearchTap(object sender, EventArgs e)
        {
            Noresult1.IsVisible = false;
            ClosePopup();
        }
        /// <summary>
        /// Sends the "MyFeed" message with an empty string as sender, so subscribers registered on
        /// a string sender for that message are notified. It then pops every popup with animation.
        /// The Any() check skips PopAllAsync when the popup stack is empty.
        /// </summary>
        private async void ClosePopup()
        {
            Xamarin.Forms.MessagingCenter.Send(string.Empty, "MyFeed");
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                await PopupNavigation.Instance.PopAllAsync(true);
            }
        }
        private void SearchBar_CloseSearchTap(object sender, EventArgs e)
        {
            ClosePopup();
        }
        private void Done_CloseSearchTap(object sender, EventArgs e)
        {
            ClosePopup();
        }
        /// <summary>
        /// Backs the player summary list; each OnAppearingPlayerSummary call replaces it with a
        /// fresh collection built from the service.
        /// </summary>
        public ObservableRangeCollection<PlayerInfo> FavPlayers { get; set; }
        /// <summary>
        /// Must run before OnAppearingPlayerSummary, which reads currentPlayer. It also wires both
        /// search commands to the parameterless OnSearchCommand overload.
        /// </summary>
        public void FavouritePlayersSummaryPage(PlayerInfo playerInfo)
        {
            currentPlayer = playerInfo;
            SearchControlName.SearchTapCommand = SearchControlName.SearchCommand = new AsyncCommand(OnSearchCommand);
        }
        /// <summary>
        /// Replace mode applies only when a pending player exists and at least 20 favourites are
        /// stored. In that mode the favourite button and search are hidden and the replace messages
        /// are shown. For example, with a pending player, 20 favourites gives replace mode and 19
        /// gives normal mode. Every branch rebuilds FavPlayers and rebinds it.
        /// </summary>
        protected void OnAppearingPlayerSummary()
        {
            var favPlayers = _favouriteService.GetFavoritePlayersDetailsList(AssociationType).ToList();
            if (currentPlayer == null)
            {
                ShowFavPlayerBtn = true;
                SummaryMsgLabel.IsVisible = ReplacePlayerMsgLabel.IsVisible = false;
                SearchControlName.IsVisible = Headerlabel.IsVisible = true;
                FavPlayers = new ObservableRangeCollection<PlayerInfo>(favPlayers);
                FavPlayersCollectionView.ItemsSource = FavPlayers;
            }
            else if (favPlayers != null && (favPlayers.Count >= 20))
            {
                ShowFavPlayerBtn = false;
                SummaryMsgLabel.IsVisible = ReplacePlayerMsgLabel.IsVisible = true;
                SearchControlName.IsVisible = Headerlabel.IsVisible = false;
                FavPlayers = new ObservableRangeCollection<PlayerInfo>(favPlayers);
                FavPlayersCollectionView.ItemsSource = FavPlayers;
            }
            else
            {
                ShowFavPlayerBtn = true;
                SummaryMsgLabel.IsVisible = ReplacePlayerMsgLabel.IsVisible = false;
                SearchControlName.IsVisible = Headerlabel.IsVisible = true;
                FavPlayers = new ObservableRangeCollection<PlayerInfo>(favPlayers);
                FavPlayersCollectionView.ItemsSource = FavPlayers;
            }

            // Logged on every call, whichever mode was chosen.
            _telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}/MyFeed/PlayersSummary");
        }
        /// <summary>
        /// Needs both the tapped player and a pending currentPlayer. The tapped player is removed
        /// from the service and the bound list, then the pending player is added with fresh
        /// PlayerNotifications, so the count is unchanged (20 stays 20). Subscriptions sync before
        /// the view returns to the player panel.
        /// </summary>
        private async void OnReplaceTapped(object sender, EventArgs e)
        {
            var item = (sender as QUATEZOPlayerCardFrame).BindingContext;
            PlayerInfo playerItem = item as PlayerInfo;
            if (playerItem != null && currentPlayer != null)
            {
                ///here we will remove selected item and add current item to Favourites
                ///i.e replacing the tapped item 
                _favouriteService.RemoveFavoritePlayer(playerItem);
                FavPlayers.Remove(playerItem);

                _favouriteService.AddFavoritePlayer(new PlayerSettings()
                {
                    PlayerDetails = currentPlayer,
                    Notifications = new PlayerNotifications()
                }, AssociationType);
                FavPlayers.Add(currentPlayer);
                FavPlayersCollectionView.ItemsSource = FavPlayers;

                await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                PlayerPage.IsVisible = true;
                playersummary.IsVisible = false;
                LoadPopularPlayerList(rankingsResponse);

            }
        }
        /// <summary>
        /// Unlike the string overload, this opens a new FavouritePage popup for player search with
        /// HasBlockPlayerSelected set and the select button hidden.
        /// </summary>
        private async Task OnSearchCommand()
        {
            PlayerSearchNP playerSearch = new PlayerSearchNP()
            {
                ShowSelectPlayerBtn = false,
                Player = false,
                HasBlockPlayerSelected = true,
            };
            await PopupNavigation.Instance.PushAsync(new FavouritePage(playerSearch), true);
        }

        /// <summary>
        /// Leaves favourites untouched; it returns to the player panel and reloads popular players
        /// from rankingsResponse.
        /// </summary>
        private void OnCancelTapped(object sender, EventArgs e)
        {
            PlayerPage.IsVisible = true;
            playersummary.IsVisible = false;
            LoadPopularPlayerList(rankingsResponse);
        }

        /// <summary>
        /// Enters player replace flow: stores the player, recomputes the summary mode, then shows
        /// the summary panel in place of the player panel.
        /// </summary>
        private void QUATEZOPlayerCardFrame_ReplacePlayer(object sender, PlayerInfo e)
        {
            FavouritePlayersSummaryPage(e);
            OnAppearingPlayerSummary();

            playersummary.IsVisible = true;
            PlayerPage.IsVisible = false;
        }
        /// <summary>
        /// Set by OnAppearingTournmentSummary; true only in tournament replace mode.
        /// </summary>
        public bool ShowReplaceTournamentBtn { get; set; }
        public bool ShowFavTournamentBtn { get; set; }
        /// <summary>
        /// Must run before OnAppearingTournmentSummary, which reads currentTournament. It wires the
        /// search box to OnSearchTapped.
        /// </summary>
        public void FavouriteTournamnetsSummaryPage(TournamentCalendar tournamentItem)
        {
            currentTournament = tournamentItem;
            PlayerSearchBox.SearchTapCommand = PlayerSearchBox.SearchCommand = new AsyncCommand(OnSearchTapped);
        }
        /// <summary>
        /// Same three-way choice as the player summary, but the limit here is 10. With a pending
        /// tournament and 10 or more favourites, the replace button and warning are shown and
        /// search is hidden. FavTournaments is rebuilt on every path and bound once at the end.
        /// </summary>
        protected void OnAppearingTournmentSummary()
        {
            _telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}/MyFeed/TournamentsSummary");
            var favTournaments = _favouriteService.GetFavoriteTournamentsDetailsList(AssociationType);

            if (currentTournament == null)
            {
                ShowReplaceTournamentBtn = false;
                ShowFavTournamentBtn = true;
                SummaryWarningLabel.IsVisible = ReplaceTournamentsMsgLabel.IsVisible = false;
                SummaryLabel.IsVisible = PlayerSearchBox.IsVisible = true;
                FavTournaments = new ObservableRangeCollection<TournamentCalendar>(favTournaments);
            }
            else if (favTournaments != null && (favTournaments.Count >= 10))
            {
                ShowReplaceTournamentBtn = true;
                ShowFavTournamentBtn = false;
                SummaryWarningLabel.IsVisible = ReplaceTournamentsMsgLabel.IsVisible = true;
                SummaryLabel.IsVisible = PlayerSearchBox.IsVisible = false;
                FavTournaments = new ObservableRangeCollection<TournamentCalendar>(favTournaments);
            }
            else
            {
                ShowReplaceTournamentBtn = false;
                ShowFavTournamentBtn = true;
                SummaryWarningLabel.IsVisible = ReplaceTournamentsMsgLabel.IsVisible = false;
                SummaryLabel.IsVisible = true;
                PlayerSearchBox.IsVisible = true; ;
                FavTournaments = new ObservableRangeCollection<TournamentCalendar>(favTournaments);
            }
            TournamentsListView.ItemsSource = FavTournaments;
        }
        /// <summary>
        /// Opens calendar search limited to Tour tournaments, with HasBlockTPSelected passed as
        /// true.
        /// </summary>
        private async Task OnSearchTapped()
        {
            var navigationparams = new CalendarSearchNP { TournamentType = TournamentType.Tour, HasBlockTPSelected = true };
            await NavigateToAsync(new CalendarSearchPage(navigationparams));
        }
       

        /// <summary>
        /// Same swap as OnReplaceTapped, applied to tournaments: remove the tapped item and add
        /// currentTournament with fresh TournamentNotifications, keeping the count. It then syncs
        /// subscriptions and reloads the top tournaments before switching back to the tournament
        /// panel.
        /// </summary>
        private async void OnReplaceTappedTournment(object sender, EventArgs args)
        {
            var item = (sender as EventCard).BindingContext;
            TournamentCalendar tournmentItem = item as TournamentCalendar;
            if (tournmentItem != null && currentTournament != null)
            {
                ///here we will remove selected item and add current item to Favourites
                ///i.e replacing the tapped item 
                _favouriteService.RemoveFavoriteTournament(tournmentItem);
                FavTournaments.Remove(tournmentItem);

                _favouriteService.AddFavoriteTournament(new TournamentSettings()
                {
                    TournamentDetails = currentTournament,
                    Notifications = new TournamentNotifications()
                }, AssociationType);
                FavTournaments.Add(currentTournament);
                TournamentsListView.ItemsSource = FavTournaments;

                await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                LoadTopTourments();
                TournmentPage.IsVisible = true;
                tournmentsummary.IsVisible = false;
            }
        }
        /// <summary>
        /// Discards the pending tournament change and restores the tournament panel with a fresh
        /// top list.
        /// </summary>
        private void OnCancelSelectedTapped(object sender, EventArgs e)
        {
            LoadTopTourments();
            TournmentPage.IsVisible = true;
            tournmentsummary.IsVisible = false;
        }

        /// <summary>
        /// Subscriptions sync only when favourites changed. On Android the page closes through
        /// OnBackButtonPressed, and its return value is not used; other platforms replace MainPage
        /// with a new AppShell.
        /// </summary>
        private async void OnContinueSelectedTappedTournment(object sender, EventArgs e)
        {
            if (_favouriteService.IsFavouritesModified())
            {
                await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
            }
            if (Device.RuntimePlatform.Equals("Android"))
            {
                OnBackButtonPressed();
            }
            else
            {
                Application.Current.MainPage = new AppShell();
            }
        }

        /// <summary>
        /// Raised by the popular search list to start tournament replace flow with the given
        /// tournament.
        /// </summary>
        private void PopularSearchlist1_ReplaceTournment(object sender, TournamentCalendar e)
        {
            FavouriteTournamnetsSummaryPage(e);
            OnAppearingTournmentSummary();

            tournmentsummary.IsVisible = true;
            TournmentPage.IsVisible = false;
        }

        /// <summary>
        /// The null-conditional means a sender that isn't an ImageButton yields no item and nothing
        /// happens. When UpdateFavouritePlayer returns false, replace flow starts with this player.
        /// When the player is now favourite and favourites changed, subscriptions sync and a popup
        /// reports the new count.
        /// </summary>
        private async void QUATEZOPlayerCardFrame_FavSelectedTapped(object sender, EventArgs e)
        {

            var item = (sender as ImageButton)?.BindingContext;
            PlayerInfo favouriteItem = item as PlayerInfo;
            if (favouriteItem != null)
            {
                if (!_favouriteService.UpdateFavouritePlayer(favouriteItem, AssociationType))
                {
                    QUATEZOPlayerCardFrame_ReplacePlayer(sender, favouriteItem);
                }
                if (favouriteItem.IsFavorite)
                {
                    if (_favouriteService.IsFavouritesModified())
                    {
                        await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                        // Passes null when the service returns no list, which leads to the success
                        // message.
                        await OpenPlayerFavouritePopup(_favouriteService.GetFavoritePlayersList(AssociationType)?.Count);
                    }
                }
                if (PlayerSearchBar.IsFavListEnable)
                {
                    PopularSearchlist.SetFavPlayers();
                }
            }
        }

        /// <summary>
        /// Maps the favourite count to a message. 19 shows the information warning, and 20 shows
        /// the warning with 20 formatted into PlayerFavMaximumMsg. Any other count, including null,
        /// shows the success message.
        /// </summary>
        protected async Task OpenPlayerFavouritePopup(int? count)
        {
            if (count.HasValue)
                switch (count)
                {
                    case 19:
                        await OpenErrorPopup(MessageTypes.InformationMsg, AppResources.PlayerFavWarningMsg,false);
                        break;
                    case 20:
                        await OpenErrorPopup(MessageTypes.WarningMsg, string.Format(AppResources.PlayerFavMaximumMsg, 20), false);
                        break;
                    default:
                        await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.PlayerFavouriteMsg, false);
                        break;
                }
            else
            {
                await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.PlayerFavouriteMsg, false);
            }
        }

        /// <summary>
        /// Nothing is shown while Constants.IsMessagePopopOpen is set, so the message is dropped
        /// rather than queued. hasBottomTab is passed through to SnackBar and defaults to false.
        /// </summary>
        protected async Task OpenErrorPopup(MessageTypes messageType, string message,bool hasBottomTab=false)
        {

            if (!Constants.IsMessagePopopOpen)
            {
                await PopupNavigation.Instance.PushAsync(new SnackBar(messageType, message, hasBottomTab));
            }
        }
    }

}
