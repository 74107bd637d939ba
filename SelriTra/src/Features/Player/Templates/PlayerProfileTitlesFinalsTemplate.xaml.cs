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
    public partial class PlayerProfileTitlesFinalsTemplate : ContentView
    {
        public event EventHandler MatchTypeSelectedTapped;
        public event EventHandler CareerFilterSelectedTapped;
        public event EventHandler PlayerLocationTapped;

        public PlayerProfileTitlesFinalsTemplate()
        {
            InitializeComponent();
            // The filter items are set once at construction; the visible text starts as the
            // translated PlayerTitlesFinals label until CareerFilterTextValue replaces it.
            CareerFilterControl.ItemsSource = QUATEZOMenuGenerator.CareerTitlesAndFinalsFilterLinks();
        }

        public void SetSponsorLogo(AssociationType _associationType)
        {
            string logo = string.Empty;

            // Any tour other than Quatezo, including values added to the enum later, falls back to
            // the LORVOTIX sponsor settings.
            if (_associationType == AssociationType.QUATEZO)
            {
                // The theme is read once per call, so switching between light and dark needs
                // another call to pick the other logo.
                logo = App.HasDarkTheme ? App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerTitlesandFinalsDarkMode : App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerTitlesandFinalsLightMode;
            }
            else
            {
                logo = App.HasDarkTheme ? App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerTitlesandFinalsDarkMode : App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerTitlesandFinalsLightMode;
            }

            // An empty logo leaves the image without a source and shrinks it from 18 to 8, so the
            // header keeps a small gap above the column labels instead of a full blank row.
            if (!string.IsNullOrEmpty(logo))
                sponsorImage.Source = logo;
            else
                sponsorImage.HeightRequest = 8;
        }

        internal void SetTitlesFinalsData(List<GroupedList<PlayerGroupHeaderKey, PlayerEvents>> playerGrouped)
        {
            // Each GroupedList becomes one group header followed by its events, because grouping
            // is enabled on the list.
            TitlesAndFinalsListView.ItemsSource = playerGrouped;
        }

        void ListView_Refreshing(System.Object sender, System.EventArgs e)
        {
            // The sender passed on is the ListView, so the host can end the refresh on it.
            ListViewRefreshing?.Invoke(sender, e);
        }

        public bool TopFilterShow
        {
            set
            {
                // The header, with the sponsor logo and the career filter, starts hidden in XAML
                // and shows only after this is set to true.
                HeaderGrid.IsVisible = value;
            }
        }

        public string CareerFilterTextValue
        {
            get
            {
                return CareerFilterControl.FilterValue;
            }
            set
            {
                CareerFilterControl.FilterValue = value;
            }
        }

        private void MatchType_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            this.MatchTypeSelectedTapped?.Invoke(sender, e);
        }

        private void Career_Tapped(object sender, EventArgs e)
        {
            this.CareerFilterSelectedTapped?.Invoke(sender, e);
        }

        private void PlayerTitlesAndFinalsView_PlayerLocationTapped(object sender, EventArgs e)
        {
            this.PlayerLocationTapped?.Invoke(sender, e);
        }

        #region Scroll

        /// <summary>
        /// Allows caller to be called when the events list is refreshed
        /// </summary>
        public event EventHandler ListViewRefreshing;

        /// <summary>
        /// Allows caller to be called when the list is swiped left/right
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The <see cref="SwipedEventArgs"/> instance containing the event data.</param>
        void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            ListSwiped?.Invoke(sender, e);
        }

        /// <summary>
        /// Allows caller to be called when the list is swiped left/right
        /// </summary>
        public event EventHandler<SwipedEventArgs> ListSwiped;
        #endregion

    }

}
