using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Features.Favourites;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.MyFeed
{
    using Shell = Xamarin.Forms.Shell;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavouriteTournamnetsSummaryPage : ContentBasePage
    {

        #region Private Variables
        protected readonly IFavouriteService FavouriteService;
        protected readonly INotificationService NotificationService;

        private TournamentCalendar currentTournament;
        private ObservableRangeCollection<TournamentCalendar> FavTournaments;
        private AssociationType _associationtype;
        #endregion

        #region Properties

        public bool ShowReplaceTournamentBtn { get; set; } // Show Replace Tournament Button
        public bool ShowFavTournamentBtn { get; set; } // Show FavTournament Button

        #endregion

        #region Constructors
        public FavouriteTournamnetsSummaryPage(AssociationType associationtype)
        {
            InitializeComponent();
            _associationtype = associationtype;

            #region IOS Fixes
            // Android keeps its default back icon. Every other platform gets the "Back" icon
            // override.
            var Iconoverride = "";
            if (DeviceInfo.Platform.ToString() != "Android")
                Iconoverride = "Back";

            // The back command goes through OnBackPress so that the references are released on
            // navigation too.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior()
            {
                IconOverride = Iconoverride,
                Command = new Command(() =>
                {
                    OnBackPress();
                })
            });
            #endregion

            //Getting instance and register appropriate services
            FavouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();

            NotificationService = ServiceLocator.Instance.Resolve<INotificationService>();


            // The search box has SearchEnabled off in XAML. Tapping it or submitting a search both
            // just open the calendar search page.
            PlayerSearchBox.SearchTapCommand = PlayerSearchBox.SearchCommand = new AsyncCommand(OnSearchTapped);
        }

        /// <summary>
        /// Used when a tournament is being added. It runs the base constructor first, so services
        /// and back behaviour are set before currentTournament.
        /// </summary>
        public FavouriteTournamnetsSummaryPage(TournamentCalendar tournamentItem, AssociationType type) : this(type)
        {
            //Add current tournament to bind to current page
            currentTournament = tournamentItem;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies the page's button flags onto each card frame as it loads. Cards loaded before
        /// OnAppearing has run would get the default false for both.
        /// </summary>
        void OnFrameLoaded(object sender, EventArgs e)
        {
            (sender as SelriTranamentCardFrame).IsVisibileFavButton = ShowFavTournamentBtn;
            (sender as SelriTranamentCardFrame).IsVisibileButton = ShowReplaceTournamentBtn;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
                
            //Track screen view
            telemetryService.TrackEvent("screenView", "screenName", "MyFeed/TournamentsSummary");

            //Get fav tournament list
            List<TournamentCalendar> _favTournaments = FavouriteService.GetFavoriteTournamentsDetailsList(_associationtype);

            //Check if current tournament added or not and return appropriate page
            //For examples - if current tournament not added that mean we need to view all fav tournamnet for add new fav tournamnet will the current tournament
            //Once Current tournament added then we need to replace in fav tournament list
            if (currentTournament == null)
            {
                // In every branch the two button flags are opposite. OnFrameLoaded reads them
                // later, so they must be set before the list is bound.
                ShowReplaceTournamentBtn = false;
                ShowFavTournamentBtn = true;
                SummaryWarningLabel.IsVisible = ReplaceTournamentsMsgLabel.IsVisible = false;
                SummaryLabel.IsVisible = PlayerSearchBox.IsVisible = true;
                FavTournaments = new ObservableRangeCollection<TournamentCalendar>(_favTournaments);
            }
            //If Current tournament - Then replace with Favourite Tournaments and return all tournaments
            else if (_favTournaments != null && _favTournaments.Count >= 10)
            {
                ShowReplaceTournamentBtn = true;
                ShowFavTournamentBtn = false;
                SummaryWarningLabel.IsVisible = ReplaceTournamentsMsgLabel.IsVisible = true;
                SummaryLabel.IsVisible = PlayerSearchBox.IsVisible = false;
                FavTournaments = new ObservableRangeCollection<TournamentCalendar>(_favTournaments);
            }
            //Fewer than 10 favourite tournaments - no replacement needed
            else
            {
                ShowReplaceTournamentBtn = false;
                ShowFavTournamentBtn = true;
                SummaryWarningLabel.IsVisible = ReplaceTournamentsMsgLabel.IsVisible = false;
                SummaryLabel.IsVisible = true;
                PlayerSearchBox.IsVisible = true;
                FavTournaments = new ObservableRangeCollection<TournamentCalendar>(_favTournaments);
            }
            //Bind Tournament list to the List view
            TournamentsListView.ItemsSource = FavTournaments;
        }
        #endregion


        #region Protected Methods
        async Task OnSearchTapped()
        {
            // Search opens on Tour tournaments with the block filter preselected.
            CalendarSearchNP _navObj = new CalendarSearchNP
            {
                TournamentType = TournamentType.Tour,
                HasBlockTPSelected = true
            };
            await NavigateToAsync(new CalendarSearchPage(_navObj));
        }
        #endregion


        #region Events
        /// <summary>
        /// Replaces the tapped favourite with currentTournament. The card raises both
        /// FavoriteSelectedTapped and its tap gesture into this handler. The first call clears
        /// currentTournament before its first await, so the currentTournament check makes a
        /// second event do nothing and it cannot add the tournament twice.
        /// </summary>
        async void OnReplaceTapped(object sender, EventArgs args)
        {
            //Correct favourite tournament to remove from Favourites
            var FavTournament = (sender as EventCard).BindingContext as TournamentCalendar;
            if (FavTournament != null && currentTournament != null)
            {
                var tournamentToAdd = currentTournament;
                currentTournament = null;
                // Remove comes before add so the saved list never holds more than the ten it held
                // when replace mode was chosen.
                FavouriteService.RemoveFavoriteTournament(FavTournament); //Remove Fav tournament
                FavTournaments.Remove(FavTournament); //Remove ListBinding
                //Replace current tournament with removed fav tournament
                FavouriteService.AddFavoriteTournament(new TournamentSettings()
                {
                    TournamentDetails = tournamentToAdd, //Tournament
                    Notifications = new TournamentNotifications() //And notification value
                }, _associationtype);
                // The list view is updated by hand to match the service, because the collection is
                // a copy made in OnAppearing.
                FavTournaments.Add(tournamentToAdd); //Add list for binding
                TournamentsListView.ItemsSource = FavTournaments;
                // Subscriptions are rebuilt from the service's channels only after both the remove
                // and the add, so notifications follow the new favourites before the page closes.
                await NotificationService.SetSubscriptions(FavouriteService.GetSubscribedChannels());
                MessagingCenter.Send<string>("Update Favorite Tournament", "UpdateFavoriteTournaments");
                await OnBackPress();
            }
        }

       

        /// <summary>
        /// The back button, the Shell back command and a completed replacement all pass through
        /// here. Clearing currentTournament here also makes later replace taps do nothing.
        /// </summary>
        public override Task OnBackPress()
        {
            //We need to remove reference to avoid memeory leaks
            TournamentsListView.ItemsSource = null;
            FavTournaments = null;
            currentTournament = null;
            return base.OnBackPress();
        }
        #endregion
    }
}
