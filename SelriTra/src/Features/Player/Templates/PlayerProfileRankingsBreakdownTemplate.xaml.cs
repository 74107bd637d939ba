/*
 * Shows a player's rankings breakdown in a Xamarin.Forms view. SetRankingsBreakdownData turns each
 * breakdown entry into one list group, fills the summary labels, and picks a sponsor image by
 * association and theme. Setting ShowData to false undoes that by clearing the list and hiding the
 * header. Taps, swipes and pull-to-refresh raised in the XAML are passed on through public events
 * for the hosting page to handle.
 */
using SelriTra.Features.Localization;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Player.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerProfileRankingsBreakdownTemplate : ContentView
    {
        public PlayerProfileRankingsBreakdownTemplate()
        {
            InitializeComponent();
           
            // The race filter value starts as the localized QUATEZO rankings text. The constructor
            // is the only place in this view that sets it.
            RankingsBreakdownQUATEZORankingsRaceFilterValue = AppResources.QUATEZORankings;
        }

        /// <summary>
        /// HeaderGrid starts hidden in XAML, so it only shows once data arrives. Any association
        /// other than QUATEZO falls through to the LORVOTIX sponsor settings.
        /// </summary>
        internal void SetRankingsBreakdownData(PlayerProfileRankingsBreakdownData playerProfileRankingsBreakdownData, AssociationType _associationType)
        {
            HeaderGrid.IsVisible = true;
            var rankingBreakdowns = playerProfileRankingsBreakdownData.RankingsBreakdown;

            var eventSchedule = new List<GroupedList<PlayerEventGroupHeaderKey, TournamentEvent>>();
            foreach (var eventRankingBreakdownMatch in rankingBreakdowns)
            {
                // Each breakdown entry becomes one group. Its header key carries the event class,
                // type and image, and its items are that entry's tournament events, so the groups
                // appear in the same order as the breakdown entries.
                var group = new GroupedList<PlayerEventGroupHeaderKey, TournamentEvent>(new PlayerEventGroupHeaderKey
                {
                    EventClass = eventRankingBreakdownMatch.EventClass,
                    EventType = eventRankingBreakdownMatch.EventType,
                    EventTypeImage = eventRankingBreakdownMatch.EventTypeImage
                }, eventRankingBreakdownMatch.TournamentEvents);
                eventSchedule.Add(group);
            }

            // A new list instance is assigned on every call, so the list view always receives a
            // different source object than before.
            RankingsBreakdownListView.ItemsSource = new List<GroupedList<PlayerEventGroupHeaderKey, TournamentEvent>>(eventSchedule);

            SetRankingFilterItems(playerProfileRankingsBreakdownData);

            // The null-conditional yields null when Rank or YtdTitles is missing, so the label
            // shows nothing instead of throwing.
            labelRank.Text = playerProfileRankingsBreakdownData.Rank?.ToString();
            labelPointsFormatted.Text = playerProfileRankingsBreakdownData.PointsFormatted;
            labelYtdWinLoss.Text = playerProfileRankingsBreakdownData.YtdWinLoss;
            labelYtdTitles.Text = playerProfileRankingsBreakdownData.YtdTitles?.ToString();
            labelYtdPrizeFormatted.Text = playerProfileRankingsBreakdownData.YtdPrizeFormatted;

            // Only the theme (dark or light) and the association choose among the four sponsor
            // URLs; nothing else about the data affects the image.
            var sponsorImageUrl = string.Empty;
            if (_associationType == AssociationType.QUATEZO)
            {
                sponsorImageUrl = App.HasDarkTheme ? App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerRankingsBreakdownDarkMode
                                                   : App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerRankingsBreakdownLightMode;

            }
            else
            {
                sponsorImageUrl = App.HasDarkTheme ? App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerRankingsBreakdownDarkMode
                                                   : App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerRankingsBreakdownLightMode;
            }

            // When the chosen URL is null or empty, the image source is left as it was and only
            // its height is set to 8.
            if (!String.IsNullOrEmpty(sponsorImageUrl))
                sponsorImage.Source = sponsorImageUrl;
            else
                sponsorImage.HeightRequest = 8;

        }

        #region Visibility Control

        public bool ShowData
        {
            set
            {
                // Assigning true does nothing, and there is no getter. The header and list come
                // back only through another SetRankingsBreakdownData call.
                if(!value)
                {
                    RankingsBreakdownListView.ItemsSource = null;
                    HeaderGrid.IsVisible = false;
                }
            }
        }

        #endregion

        #region Filters

        /// <summary>
        /// Each handler in this view passes the original sender and arguments through unchanged.
        /// The null-conditional invoke does nothing when there are no subscribers.
        /// </summary>
        private void filterControlMatchType_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            this.RankingsBreakdownMatchTypeTapped?.Invoke(sender, e);
        }

        private void filterMenu_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            this.QUATEZORankingsRaceFilterTapped?.Invoke(sender, e);
        }

        public string RankingsBreakdownQUATEZORankingsRaceFilterValue { get; set; }

        private void SetRankingFilterItems(PlayerProfileRankingsBreakdownData playerProfileRankingsBreakdownData)
        {
        }
        #endregion

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            this.RankingsBreakdownItemTapped?.Invoke(sender, e);
        }

        #region Events

        /// <summary>
        /// The refresh and swipe events only relay the list view's own events, so the page decides
        /// how to reload or navigate.
        /// </summary>
        public event EventHandler ListViewRefreshing;
        private void ListView_Refreshing(object sender, EventArgs e)
        {
            this.ListViewRefreshing?.Invoke(sender, e);
        }

        public event EventHandler<SwipedEventArgs> ListSwiped;
        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            this.ListSwiped?.Invoke(sender, e);
        }

        public event EventHandler RankingsBreakdownMatchTypeTapped;
        public event EventHandler QUATEZORankingsRaceFilterTapped;
        public event EventHandler RankingsBreakdownItemTapped;


        #endregion
    }

}
