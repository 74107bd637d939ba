/*
 * Code-behind for a player stats panel that fills serve and return labels from a PlayerStatsData
 * object and hosts two filter menus. InitFilter must run first: it stores the association type,
 * which later decides whether SetPlayerStatsData builds the year menu, and it picks menus or plain
 * labels. Taps on the menus and pull-to-refresh are passed on through this view's public events.
 */
using System;
using SelriTra.Controls;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Features.Player.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Player.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerProfilePlayerStatsTemplate : ContentView
    {
        /// <summary>
        /// Raised with the original sender and args when an item in the player category menu is
        /// tapped.
        /// </summary>
        public event EventHandler StatsCareerFilterSelectedTapped;

        public event EventHandler SurfaceTypeSelectedTapped;

        /// <summary>
        /// Set by InitFilter and read again in SetPlayerStatsData.
        /// </summary>
        AssociationType _associationType;

        public PlayerProfilePlayerStatsTemplate()
        {
            InitializeComponent();

            // Any font other than the default gets a taller header row, 50 instead of 40.
            if (AppConfig.PreferredFont != PreferredFont.Default)
            {
                ColumnHeader.Height = 50;
            }
            else
            {
                ColumnHeader.Height = 40;
            }
        }

        /// <summary>
        /// Sets up both filters before any data arrives, so it should run before
        /// SetPlayerStatsData.
        /// </summary>
        public void InitFilter(AssociationType associationType)
        {
            _associationType = associationType;
            surfaceTypeFilter.ItemsSource = QUATEZOMenuGenerator.SurfaceTypeFilterMenuItemLinks(associationType);

            // Each chained assignment gives the filter and its label the same starting text,
            // though the career filter stores it upper-cased.
            SurfaceTypeFilterTextValue = LORVOTIXSurfaceLbl.Text = AppResources.AllSurfaces;
            StatsCareerFilterTextValue = LORVOTIXCareerLbl.Text = AppResources.Career;

            // QUATEZO shows the interactive menus; every other type shows only the fixed labels
            // instead.
            if (_associationType == AssociationType.QUATEZO)
            {
                playerCategoryFilter.IsVisible = true;
                surfaceTypeFilter.IsVisible = true;
                LORVOTIXCareerLbl.IsVisible = false;
                LORVOTIXSurfaceLbl.IsVisible = false;
            }
            else
            {
                playerCategoryFilter.IsVisible = false;
                surfaceTypeFilter.IsVisible = false;
                // The fixed label shows year-to-date text, replacing the career text set just
                // above.
                LORVOTIXCareerLbl.Text = AppResources.YTDStats;
                LORVOTIXCareerLbl.IsVisible = true;
                LORVOTIXSurfaceLbl.IsVisible = true;
            }
        }

        /// <summary>
        /// Write-only; setting true hides the stats grid, and SetPlayerStatsData shows it again.
        /// </summary>
        public bool HideStatsInfo
        {
            set { playerStatsGrid.IsVisible = !value; }
        }

        internal void SetPlayerStatsData(PlayerStatsData statsData, bool hasTopCourt)
        {
            // The negative top margin pulls the panel up, by 10 when hasTopCourt is true and by 30
            // otherwise.
            Margin = new Thickness(0, hasTopCourt ? -10 : -30, 0, 0);

            // A missing Stats object becomes an empty one, so every label below shows 0 instead of
            // failing.
            PlayerStats stats = statsData.Stats ?? new PlayerStats();
            mainGrid.IsVisible = true;
            // Counts use N0, whole numbers with group separators, while percentages print the raw
            // value with a % sign. Missing values print as 0.
            labelAces.Text = string.Format("{0:N0}", stats.Aces.GetValueOrDefault());
            labelDoubleFaults.Text = string.Format("{0:N0}", stats.DoubleFaults.GetValueOrDefault());
            labelFirstServePercentage.Text = string.Format("{0}%", stats.FirstServePercentage.GetValueOrDefault());
            labelFirstServePointsWonPercentage.Text
                = string.Format("{0}%", stats.FirstServePointsWonPercentage.GetValueOrDefault());
            labelSecondServePointsWonPercentage.Text
                = string.Format("{0}%", stats.SecondServePointsWonPercentage.GetValueOrDefault());
            labelBreakPointsFaced.Text
                = string.Format("{0:N0}", stats.BreakPointsFaced.GetValueOrDefault());
            labelBreakPointsSavedPercentage.Text
                = string.Format("{0}%", stats.BreakPointsSavedPercentage.GetValueOrDefault());
            labelServiceGamesPlayed.Text
                = string.Format("{0:N0}", stats.ServiceGamesPlayed.GetValueOrDefault());
            labelServiceGamesWonPercentage.Text
                = string.Format("{0}%", stats.ServiceGamesWonPercentage.GetValueOrDefault());
            labelServicePointsWonPercentage.Text
                = string.Format("{0}%", stats.ServicePointsWonPercentage.GetValueOrDefault());
            labelFirstServeReturnPointsWonPercentage.Text
                = string.Format("{0}%", stats.FirstServeReturnPointsWonPercentage.GetValueOrDefault());
            labelSecondServeReturnPointsWonPercentage.Text
                = string.Format("{0}%", stats.SecondServeReturnPointsWonPercentage.GetValueOrDefault());
            labelBreakPointsConvertedPercentage.Text
                = string.Format("{0}%", stats.BreakPointsConvertedPercentage.GetValueOrDefault());
            labelReturnPointsWonPercentage.Text
                = string.Format("{0}%", stats.ReturnPointsWonPercentage.GetValueOrDefault());
            labelReturnGamesWonPercentage.Text
                = string.Format("{0}%", stats.ReturnGamesWonPercentage.GetValueOrDefault());
            labelReturnGamesPlayed.Text
                = string.Format("{0:N0}", stats.ReturnGamesPlayed.GetValueOrDefault());
            labelTotalPointsWonPercentage.Text
                = string.Format("{0}%", stats.TotalPointsWonPercentage.GetValueOrDefault());

            // The year menu is built only once, when the items source is unset or empty, so later
            // data loads keep the first list.
            if (_associationType == AssociationType.QUATEZO &&
                (playerCategoryFilter.ItemsSource == null || playerCategoryFilter.ItemsSource.Count == 0))
            {
                ObservableRangeCollection<QUATEZOCheckMenuItem> categoryFilterMenuItems = new ObservableRangeCollection<QUATEZOCheckMenuItem>
                {
                    new QUATEZOCheckMenuItem { Id = 0, Title = AppResources.Career },
                };
                // A null StatYears or missing LastStatYear makes the lifted comparison false,
                // leaving only the Career item.
                int? latestYear = statsData.StatYears?.LastStatYear;
                if (latestYear > 0)
                {
                    // Counts down from the newest year; with LastStatYear N and FirstStatYear N-2
                    // the menu reads Career (Id 0), N, N-1, N-2. If FirstStatYear is above
                    // LastStatYear, no years are added.
                    for (int year = statsData.StatYears.LastStatYear; year >= statsData.StatYears.FirstStatYear; year--)
                    {
                        QUATEZOCheckMenuItem menuItem = new QUATEZOCheckMenuItem() { Id = year, Title = year.ToString() };
                        categoryFilterMenuItems.Add(menuItem);
                    }
                }

                playerCategoryFilter.ItemsSource = categoryFilterMenuItems;
            }

            // Turns the stats grid back on, undoing an earlier HideStatsInfo.
            playerStatsGrid.IsVisible = true;
        }

        /// <summary>
        /// An empty or null value hides the logo image rather than leaving a blank image showing.
        /// </summary>
        public string SponsorLogo
        {
            set
            {
                sponsorLogoImage.Source = value;
                sponsorLogoImage.IsVisible = !string.IsNullOrEmpty(value);
            }
        }

        public string StatsCareerFilterTextValue
        {
            get => playerCategoryFilter.FilterValue;
            // Stored upper-case, so the getter never returns the case that was passed in.
            set => playerCategoryFilter.FilterValue = value.ToUpper();
        }

        public string SurfaceTypeFilterTextValue
        {
            get => surfaceTypeFilter.FilterValue;
            set => surfaceTypeFilter.FilterValue = value;
        }

        void PlayerCategoryFilterMenuSelectedTapped(object sender, EventArgs e)
        {
            StatsCareerFilterSelectedTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// Raised with the original sender and args when a surface menu item is tapped.
        /// </summary>
        void PlayerStatFilterMenuItemSelectedTapped(object sender, EventArgs e)
        {
            SurfaceTypeSelectedTapped?.Invoke(sender, e);
        }

        public event EventHandler Refreshing;

        /// <summary>
        /// Forwards pull-to-refresh to the Refreshing event; this view does no reloading itself.
        /// </summary>
        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }
    }
}
