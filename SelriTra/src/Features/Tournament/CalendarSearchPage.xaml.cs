/*
 * Shows a searchable calendar of tournaments for one association and lets the user mark
 * favourites, open a tournament profile, or finish onboarding. A navigation parameter either
 * supplies the tournaments or says to fetch the current event year's calendar (Tour, Challenger or
 * both). The list is kept in TournamentsCalendarCollection after favourite flags are applied to
 * it. Each search filters that list into month groups. The last query is kept in SearchText so it
 * can be re-run after reloads and when the page reappears. Favourite and finish taps go through
 * the favourite service, and may push notification subscriptions before the app shell replaces the
 * main page.
 */
using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Convertors;
using SelriTra.Features.Favourites;
using SelriTra.Features.Localization;
using SelriTra.Features.MyFeed;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Features.Tournament.Models;
using SelriTra.Features.Tournament.Templates;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using FFImageLoading.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Core;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;
using FontImageSource = Xamarin.Forms.FontImageSource;

namespace SelriTra.Features.Tournament
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarSearchPage : ContentBasePage
    {
        #region Fields

        /// <summary>
        /// Resolved from ServiceLocator in the parameterless constructor; it applies favourite
        /// flags to tournaments and keeps the favourite state used by the tap handlers.
        /// </summary>
        readonly IFavouriteService _favouriteService;
        readonly ITournamentService _tournamentProfileService;

        readonly INotificationService _notificationService;

        /// <summary>
        /// Chooses the association for every favourite, popular-list and profile call: Tour gives
        /// QUATEZO, anything else LORVOTIX.
        /// </summary>
        TournamentType _tournamentType;

        /// <summary>
        /// Full unfiltered calendar that each search filters. It is null until a load succeeds or
        /// tournaments are supplied.
        /// </summary>
        List<TournamentCalendar> TournamentsCalendarCollection;

        /// <summary>
        /// Copied from the navigation parameter only when the calendar is fetched rather than
        /// supplied; when true, tapping a tournament card does nothing.
        /// </summary>
        bool _hasBlockTPSelected;

        /// <summary>
        /// Last text passed to OnSearchCommand, including empty text. OnAppearing and LoadCalendar
        /// re-run it to rebuild the results.
        /// </summary>
        string SearchText;

        #endregion Fields

        public CalendarSearchPage()
        {
            // Must run before the lines below, which touch controls created from the XAML.
            InitializeComponent();

            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            _tournamentProfileService = ServiceLocator.Instance.Resolve<ITournamentService>();
            _notificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            // Submitting the search bar routes its text into OnSearchCommand.
            TournamentSearchBar.SearchCommand = new Command<string>(OnSearchCommand);

            // Replaces the shell back button so that it also goes through OnBackPress, which
            // clears the results list.
            Xamarin.Forms.Shell.SetBackButtonBehavior(this,
                new BackButtonBehavior()
                {
                    IconOverride = (FontImageSource)Application.Current.Resources["BackArrowIconDark"],
                    Command = new Command(() => { OnBackPress(); })
                });
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the services and search command exist before
        /// loading starts.
        /// </summary>
        public CalendarSearchPage(CalendarSearchNP calendarSearchParams) : this()
        {
            TournamentSearchBar.SearchFocused = true;
            ActivityIndicatorGrid.ShowMessage = false;
            Noresult.IsVisible = false;
            _tournamentType = calendarSearchParams.TournamentType;

            if (calendarSearchParams != null)
            {
                // LoadCalendar is async void, so the constructor continues and returns while the
                // fetch is still running; the list is filled in later.
                LoadCalendar(calendarSearchParams);
            }

            // With the header shown the page runs in favourite-picking mode; IsFavListEnable also
            // makes tournament card taps do nothing.
            if (calendarSearchParams.ShowHeader)
            {
                Header.IsVisible = true;
                TournamentSearchBar.IsFavListEnable = true;
            }
            else
            {
                TournamentSearchBar.IsFavListEnable = false;
            }
            telemetryService.TrackEvent("screenView", "screenName", "Search/Tournament");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // ItemsSource is non-null only while search results are shown. Favourite flags are
            // then re-applied, since they may have changed on another page, and the query is
            // re-run to rebuild the groups.
            if (TournamentCollectionView.ItemsSource != null)
            {
                TournamentCollectionView.ItemsSource = _favouriteService
                    .InitFavTournaments(TournamentsCalendarCollection, _tournamentType == TournamentType.Tour ? AssociationType.QUATEZO : AssociationType.LORVOTIX);
                OnSearchCommand(SearchText);
            }
        }
        #region Private Methods
        void LoadTopTourments()
        {
            // Tour maps to the QUATEZO association, and every other type maps to LORVOTIX. The
            // same mapping is used throughout the page.
            PopularSearchlist.SetAssociationType(_tournamentType == TournamentType.Tour ? AssociationType.QUATEZO : AssociationType.LORVOTIX);
            if (TournamentsCalendarCollection != null)
            {
                PopularSearchlist.SetPopularTournments(TournamentsCalendarCollection);
            }

            if (TournamentSearchBar.IsFavListEnable)
            {
                PopularSearchlist.SetFavTournments();
            }
        }

        async void LoadCalendar(CalendarSearchNP calendarSearchParams)
        {
            try
            {
                // Supplied tournaments are used as given and nothing is fetched; only an empty or
                // null list triggers a service call.
                if (calendarSearchParams.Tournaments != null && calendarSearchParams.Tournaments.Any())
                {
                    TournamentsCalendarCollection = _favouriteService
                        .InitFavTournaments(calendarSearchParams.Tournaments, _tournamentType == TournamentType.Tour ? AssociationType.QUATEZO : AssociationType.LORVOTIX);
                    // Re-runs any query typed before the list was ready; with empty SearchText
                    // this just resets to the popular list.
                    OnSearchCommand(SearchText);
                }
                else
                {
                    _hasBlockTPSelected = calendarSearchParams.HasBlockTPSelected;

                    if (calendarSearchParams.BothTournaments)
                    {
                        await LoadBothTournamentTypeCalendar();
                    }
                    else
                    {
                        await LoadTournaments(calendarSearchParams.TournamentType);
                    }
                    // Favourite flags are applied after either fetch path, whatever list the fetch
                    // left in the field.
                    TournamentsCalendarCollection = _favouriteService.InitFavTournaments(TournamentsCalendarCollection, _tournamentType == TournamentType.Tour ? AssociationType.QUATEZO : AssociationType.LORVOTIX);
                    // A search is only re-run when results are already on screen. If the user is
                    // still on the popular list, no results are forced in.
                    if (TournamentCollectionView.ItemsSource != null)
                    {
                        OnSearchCommand(SearchText);
                    }
                }
                // Runs on both paths so the popular and favourite lists match the loaded calendar.
                LoadTopTourments();
            }

            catch (Exception ex)
            {
                // Exceptions are logged and then ignored; the page stays with whatever state it
                // had reached.
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Fetches Tour and then Challenger for the current event year, one after the other, and
        /// merges them into one list.
        /// </summary>
        async Task LoadBothTournamentTypeCalendar()
        {
            try
            {
                short year = App.CurrentSettings.CurrentEventYear;
                var fetchedTourTournamentsCalender = await _tournamentProfileService.GetTournamentsCalendars(year, TournamentType.Tour);
                var fetechedChallengerTournamentsCalender = await _tournamentProfileService.GetTournamentsCalendars(year, TournamentType.Challenger);

                if (fetchedTourTournamentsCalender?.Data?.Tournaments != null && fetchedTourTournamentsCalender.Data.Tournaments.Any())
                {
                    TournamentsCalendarCollection = fetchedTourTournamentsCalender.Data.Tournaments;
                }

                if (fetechedChallengerTournamentsCalender?.Data?.Tournaments != null && fetechedChallengerTournamentsCalender.Data.Tournaments.Any())
                {
                    // Challenger items are appended to the Tour list object returned by the
                    // service. For example, 10 Tour and 4 Challenger events give one list of 14
                    // with the Tour events first. The search later re-sorts them by year and
                    // month.
                    if (TournamentsCalendarCollection != null && TournamentsCalendarCollection.Count > 0)
                    {
                        TournamentsCalendarCollection.AddRange(fetechedChallengerTournamentsCalender.Data.Tournaments);
                    }
                    else
                    {
                        TournamentsCalendarCollection = fetechedChallengerTournamentsCalender.Data.Tournaments;
                    }
                }
                // The error banner shows only when the field is still null after both fetches. An
                // empty response from both services leaves the field as it was before this call.
                if (TournamentsCalendarCollection == null)
                {
                    ActivityIndicatorGrid.Message = AppResources.ErrorMsg;
                    ActivityIndicatorGrid.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicatorGrid.ShowMessage = true;
                }
                else
                {
                    ActivityIndicatorGrid.ShowMessage = false;
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        async Task LoadTournaments(TournamentType tournamentType)
        {
            try
            {
                ActivityIndicatorGrid.ShowMessage = false;

                short year = App.CurrentSettings.CurrentEventYear;
                var fetchedTournamentsCalender = await _tournamentProfileService.GetTournamentsCalendars(year, tournamentType);

                // On an empty or failed response the previous collection is kept and only the
                // no-result view is shown.
                if (fetchedTournamentsCalender?.Data?.Tournaments != null && fetchedTournamentsCalender.Data.Tournaments.Any())
                {
                    TournamentsCalendarCollection = fetchedTournamentsCalender.Data.Tournaments;
                }
                else
                {
                    Noresult.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        void OnSearchCommand(string searchedText)
        {
            // Stored before any check so that an empty query is also remembered; a later replay
            // then restores the popular list.
            SearchText = searchedText;
            try
            {
                if (string.IsNullOrEmpty(searchedText))
                {
                    // Empty text resets to the popular list. The early return still runs the
                    // finally block, which clears IsBusy.
                    TournamentCollectionView.ItemsSource = null;
                    TournamentCollectionView.IsVisible = false;
                    PopularSearchlist.IsVisible = true;
                    Noresult.IsVisible = false;
                    ActivityIndicatorGrid.ShowMessage = false;
                    return;
                }

                searchText.Text = "\"" + searchedText + "\"";
                Noresult.IsVisible = false;
                ActivityIndicatorGrid.IsBusy = true;
                ActivityIndicatorGrid.ShowMessage = false;

                if (!string.IsNullOrEmpty(searchedText))
                {
                    // The pattern matches any character other than a space, an ASCII letter, a
                    // period or a hyphen. Digits and accented letters therefore also trigger the
                    // message below.
                    bool hasNonASCIICharacter = Regex.IsMatch(searchedText, @"[^ a-zA-Z.-]+", RegexOptions.IgnoreCase);

                    if (hasNonASCIICharacter)
                    {
                        searchedText = (hasNonASCIICharacter) ? searchedText : searchedText.Remove(searchedText.Length - 1);
                        TournamentCollectionView.IsVisible = false;
                        PopularSearchlist.IsVisible = true;

                        ActivityIndicatorGrid.Message = AppResources.NonAsciiMsg;
                        ActivityIndicatorGrid.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicatorGrid.ShowMessage = true;
                    }
                    else if (searchedText.Length >= 3)
                    {
                        searchedText = Regex.Replace(searchedText, @"[^ a-zA-Z.-]+", "");
                        // Items are sorted by year and then month before grouping. GroupBy keeps
                        // groups in the order their first item appears, so the month headers come
                        // out in date order. The match is a case-insensitive substring test on
                        // each item's Filter text.
                        var tournamentItems = TournamentsCalendarCollection?.OrderBy(tournamentCalendarItems => tournamentCalendarItems.YearNumber)
                        .ThenBy(tournamentCalendarItems => tournamentCalendarItems.MonthNumber)
                        .Where(tournamentCalendarItems => tournamentCalendarItems.Filter.ToLower().Contains(searchedText.ToLower()))
                        .GroupBy(tournamentCalendarItems => tournamentCalendarItems.MonthYear)
                        .Select(tournamentCalenderGroup => new GroupedList<string, TournamentCalendar>(tournamentCalenderGroup.Key, tournamentCalenderGroup));

                        // The query is deferred, so Count() runs the filter once and building the
                        // List runs it again.
                        if (tournamentItems != null && tournamentItems.Count() > 0)
                        {
                            TournamentCollectionView.ItemsSource = new List<GroupedList<string, TournamentCalendar>>(tournamentItems);
                            TournamentCollectionView.IsVisible = true;
                            PopularSearchlist.IsVisible = false;
                        }
                        else
                        {
                            TournamentCollectionView.IsVisible = false;
                            PopularSearchlist.IsVisible = true;
                            Noresult.IsVisible = true;
                        }
                        // Logs the term after the regex replace, whether or not anything matched.
                        telemetryService.TrackEvent("search", "search_term", $"TournamentSearch/{searchedText}");
                    }
                    else
                    {
                        // For one or two characters the right-hand side is false, so the results
                        // list is hidden and the popular list is shown instead.
                        TournamentCollectionView.IsVisible &= !string.IsNullOrEmpty(searchedText) && searchedText?.Length >= 3;
                        PopularSearchlist.IsVisible = !TournamentCollectionView.IsVisible;
                    }
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
            finally
            {
                // Clears the busy state on every exit path, including the early return and any
                // caught exception.
                ActivityIndicatorGrid.IsBusy = false;
            }
        }

        async void OnContinueSelectedTapped(object sender, EventArgs e)
        {
            // If any favourites exist for this association, the user goes to the summary page.
            // Otherwise subscriptions are pushed at once and onboarding ends.
            if (_favouriteService.GetFavoriteTournamentsDetailsList
                    (_tournamentType == TournamentType.Tour ? AssociationType.QUATEZO : AssociationType.LORVOTIX)?.Count > 0)
            {
                await NavigateToAsync(new FavouriteTournamnetsSummaryPage(
                    _tournamentType == TournamentType.Tour ? AssociationType.QUATEZO : AssociationType.LORVOTIX));
            }
            else
            {
                await _notificationService.SetSubscriptions(
                        _favouriteService.GetSubscribedChannels());
                // Replacing MainPage discards the current navigation stack and starts the app
                // shell.
                Application.Current.MainPage = new Shell.AppShell();
            }
        }

        async void OnSkipSelectedTapped(object sender, EventArgs e)
        {
            // Subscriptions are sent only when favourites changed, but the shell always replaces
            // the main page.
            if (_favouriteService.IsFavouritesModified())
            {
                await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
            }

            Application.Current.MainPage = new Shell.AppShell();
        }

        async void OnFavoriteSelectedTapped(object sender, EventArgs e)
        {
            // The tapped image button's BindingContext is the tournament on that row; any other
            // context yields null and the tap is ignored.
            TournamentCalendar tournamentItem = (sender as ImageButton).BindingContext as TournamentCalendar;
            if (tournamentItem != null)
            {
                // When the service reports that the update did not happen (returns false), the
                // summary page is opened for this tournament instead.
                if (!_favouriteService.UpdateFavouriteTournament(tournamentItem,
                        _tournamentType.Equals(TournamentType.Tour) ? AssociationType.QUATEZO : AssociationType.LORVOTIX))
                {
                    await NavigateToAsync(new FavouriteTournamnetsSummaryPage(tournamentItem,
                        _tournamentType == TournamentType.Tour ? AssociationType.QUATEZO : AssociationType.LORVOTIX));
                }

                // Subscriptions are pushed only when the tournament ended up marked as favourite
                // and the service reports changes, not when a favourite is removed.
                if (tournamentItem.IsFavorite && _favouriteService.IsFavouritesModified())
                {
                    await _notificationService.SetSubscriptions(
                        _favouriteService.GetSubscribedChannels());
                }
                // Broadcasts the change under the message name "UpdateFavoriteTournaments". The
                // string is the sender, so subscribers must register with sender type string to
                // receive it.
                MessagingCenter.Send<string>("Update Favorite Tournament", "UpdateFavoriteTournaments");
            }
        }

        async void OnTournamentSelectedTapped(object sender, EventArgs e)
        {
            // Card taps do nothing in favourite-picking mode or when the blocking flag is set;
            // only the favourite button reacts then.
            if (TournamentSearchBar.IsFavListEnable)
            {
                return;
            }
            if (_hasBlockTPSelected)
            {
                return;
            }

            // The pattern match ignores taps whose sender is not an EventCard bound to a
            // TournamentCalendar.
            if (sender is EventCard card && card.BindingContext is TournamentCalendar tournamentItem)
            {
                // The profile always opens for the current event year from settings, not the
                // tapped item's YearNumber.
                TournamentProfileNP parameters = new TournamentProfileNP()
                {
                    EventYear = App.CurrentSettings.CurrentEventYear,
                    EventId = tournamentItem.EventId,
                    EventDisplayName = tournamentItem.EventDisplayName,
                    AssociationType = _tournamentType.Equals(TournamentType.Tour) ? AssociationType.QUATEZO : AssociationType.LORVOTIX
                };

                await NavigateToAsync(new TournamentProfilePage(parameters));
            }
        }

        async Task NavigateToAsync(ContentBasePage tournamentProfilePage)
        {
            // Pushes onto the navigation stack of the application's main page rather than this
            // page's own Navigation.
            await Application.Current.MainPage.Navigation.PushAsync(tournamentProfilePage);
        }

        void TournamentSearchBar_CloseSearchTap(object sender, EventArgs e)
        {
            // The Task from OnBackPress is not awaited, so any error in it is not observed here.
            OnBackPress();
        }

        async void PopularSearchlist_OnSearchTournment(object sender, TournamentCalendar tournamentCalendarItem)
        {
            // As the list tap, this passes the page's AssociationType.
            TournamentProfileNP tournamentProfileParam = new TournamentProfileNP
            {
                EventYear = App.CurrentSettings.CurrentEventYear,
                EventId = tournamentCalendarItem.EventId,
                EventDisplayName = tournamentCalendarItem.EventDisplayName,
                AssociationType = _tournamentType.Equals(TournamentType.Tour) ? AssociationType.QUATEZO : AssociationType.LORVOTIX
            };

            await NavigateToAsync(new TournamentProfilePage(tournamentProfileParam));
        }

        void SearchBar_CloseSearchTap(object sender, EventArgs e)
        {
            OnBackPress();
        }

        void Done_CloseSearchTap(object sender, EventArgs e)
        {
            OnBackPress();
        }

        public override Task OnBackPress()
        {
            // Clearing ItemsSource makes OnAppearing skip its refresh if this page instance is
            // shown again. It also releases the grouped results before the base class handles the
            // back navigation.
            TournamentCollectionView.ItemsSource = null;
            return base.OnBackPress();
        }
        #endregion Private Methods
    }
}
