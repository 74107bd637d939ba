/*
 * Shows a player's rankings history list with a year filter and a sponsor banner. The owner passes
 * the history data to SetRankingsHistoryData, which fills the list, builds the year menu once, and
 * picks a sponsor image by association and theme. Taps on the filter control and pull-to-refresh
 * on the list are raised again as this view's own events, so the owner handles filtering and
 * reloading and writes the shown filter text through RankingsHistoryFilterTextValue.
 */
using SelriTra.Controls;
using SelriTra.Convertors;
using SelriTra.Features.Localization;
using SelriTra.Features.Player.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FFImageLoading.Forms;
using System.Runtime.Versioning;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Extensions;

namespace SelriTra.Features.Player.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlayerProfileRankingsHistoryTemplate : ContentView
	{
        /// <summary>
        /// Stays null until the first call with non-null data and is never rebuilt after that, so
        /// later calls keep the first year range.
        /// </summary>
        public ObservableRangeCollection<QUATEZOCheckMenuItem> RankingsHistoryFilterMenuItems;
        public event EventHandler RankingsHistoryFilterCategoryTapped;
        public event EventHandler Refreshing;

        public PlayerProfileRankingsHistoryTemplate()
		{
			InitializeComponent ();
		}

        internal void SetRankingsHistoryData(PlayerProfileRankingsHistory PlayerProfileRankingsHistoryData, bool hasTopCourt, AssociationType _associationType)
        {
            // With a top court the view is pulled up 10 units, otherwise 30.
            var extraMargin = hasTopCourt ? -10 : -30;
            this.Margin = new Thickness(0, extraMargin, 0, 0);
            PlayerProfileRankingsHistoryListView.IsVisible = true;
            PlayerProfileRankingsHistoryListView.ItemsSource = PlayerProfileRankingsHistoryData?.RankingsHistory;

            if (PlayerProfileRankingsHistoryData != null && RankingsHistoryFilterMenuItems == null)
            {
                RankingsHistoryFilterMenuItems = new ObservableRangeCollection<QUATEZOCheckMenuItem>();

                // Counts down so the newest year comes first: last 5 and first 3 give items 5, 4,
                // 3. A null LastRankYear starts at 0, so with a positive first year the loop adds
                // nothing.
                for (short i = PlayerProfileRankingsHistoryData.LastRankYear.GetValueOrDefault(); i >= PlayerProfileRankingsHistoryData.FirstRankYear; i--)
                {

                    QUATEZOCheckMenuItem item = new QUATEZOCheckMenuItem { Id = i, Title = i.ToString() };
                    RankingsHistoryFilterMenuItems.Add(item);
                    this.FilterCategoryControl.ItemsSource = RankingsHistoryFilterMenuItems;
                }
            }
            this.HeaderGrid.IsVisible = true;
            string strSponsorUrl = String.Empty;
            // Any association other than QUATEZO reads the LORVOTIX settings.
            if (_associationType == AssociationType.QUATEZO)
            {
                strSponsorUrl = App.HasDarkTheme ? App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerRankingsHistoryDarkMode : App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerRankingsHistoryLightMode;
            }
            else
            {
                strSponsorUrl = App.HasDarkTheme ? App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerRankingsHistoryDarkMode : App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerRankingsHistoryLightMode;
            }

            // With no URL the image gets no source and a height of 8, leaving a small gap.
            if (!string.IsNullOrEmpty(strSponsorUrl))
                this.sponsorImage.Source = strSponsorUrl;
            else
                this.sponsorImage.HeightRequest = 8;
        }

        private void FilterCategoryControl_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            // Passes on the filter control as sender, not this template.
            RankingsHistoryFilterCategoryTapped?.Invoke(sender, e);
        }

        public string RankingsHistoryFilterTextValue
        {
            get { return FilterCategoryControl.FilterValue; }
            // The getter returns the wrapped text, so setting "x" reads back as "( x )".
            set { FilterCategoryControl.FilterValue = "( " + value + " )"; }
        }

        private void ListView_Refreshing(object sender, EventArgs e)
        {
            // With no subscribers a refresh does nothing, and the sender passed on is the list
            // view.
            if (Refreshing != null)
                Refreshing(sender, e);
        }
    }
}
