/*
 * Code-behind for a match statistics view that pushes filter text and menu items into its set-type
 * filter control and each team's stats into a nested stats template. It re-raises the filter's tap
 * as its own event, and its flags show or hide the stats grid and the filter control
 * independently.
 */
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Models;
using System;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.MatchDetails.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchDetailsMatchStatsTemplate : ContentView
    {
        public MatchDetailsMatchStatsTemplate()
        {
            InitializeComponent();
        }

        public event EventHandler FilterControlSelectedTapped;

        /// <summary>
        /// The sender and arguments are passed on unchanged, and nothing happens when no handler is
        /// subscribed.
        /// </summary>
        private void OnFilterControlSelectedTapped(object sender, EventArgs e)
        {
            FilterControlSelectedTapped?.Invoke(sender, e);
        }

        public string SetFilterTextValue
        {
            set => SetTypesFilterControl.FilterValue = value;
        }

        public ObservableRangeCollection<QUATEZOCheckMenuItem> QuatezoFilterMenuItems
        {
            get => SetTypesFilterControl.ItemsSource;
            set => SetTypesFilterControl.ItemsSource = value;
        }

        /// <summary>
        /// Write-only: the stats go into the nested template through a method call, so they cannot
        /// be read back from this view.
        /// </summary>
        public Stats Team1MatchStats
        {
            set => MatchStatTemplate.SetTeam1MatchStats(value);
        }

        public Stats Team2MatchStats
        {
            set => MatchStatTemplate.SetTeam2MatchStats(value);
        }

        /// <summary>
        /// Affects only the stats grid, so the filter control can stay visible while the stats are
        /// hidden.
        /// </summary>
        public bool HasMatchStat
        {
            set
            {
                MatchStatGrid.IsVisible = value;
            }
        }

        public bool HasSetTypesFilter
        {
            set
            {
                SetTypesFilterControl.IsVisible = value;
            }
        }

    }
}
