/*
 * A rankings list view that shows grouped player, team or live player rankings in one collection.
 * It switches its column labels and footer between regular and live modes. Taps, pull-to-refresh,
 * item appearance and scrolling on its XAML controls are re-raised as public events for the
 * hosting page. ShowLiveRanking reads AssociationType on Android, so the association should be set
 * before the live flag for the headers to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelriTra.Convertors;
using SelriTra.Controls;
using SelriTra.Features.Localization;
using SelriTra.Features.Rankings.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace SelriTra.Features.Rankings.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RankingsListTemplate : ContentView
    {
        /// <summary>
        /// Backing field for ShowLiveRanking. Because it is public, writing it directly skips the
        /// label, header and footer updates in the property setter.
        /// </summary>
        public bool _showLiveRanking = false;

        /// <summary>
        /// These delegates match the collection's ItemAppearing and Scrolled signatures, so the
        /// event arguments pass through to subscribers unchanged.
        /// </summary>
        public delegate void ScrollHandler(object sender, ItemVisibilityEventArgs e);
        public delegate void Scrolling(object sender, ScrolledEventArgs e);
        
        public event EventHandler PlayerTapped;
        public event EventHandler ViewFullRankingsTapped;
        public event EventHandler TopCourtTapped;
        public event EventHandler RankPointsTapped;
        public event EventHandler LiveRankingFilterTapped;
        /// <summary>
        /// Raised by the collection's refresh command with the collection as sender and null
        /// arguments, so handlers must not read the arguments.
        /// </summary>
        public event EventHandler Collection_IsRefreshed;
        public event ScrollHandler ItemAppearing;
        public event Scrolling ItemScrolling;

        /// <summary>
        /// A binding writes through SetValue on this property and does not call the CLR setter
        /// below, so a bound value does not update the tab index.
        /// </summary>
        public static readonly BindableProperty AssociationTypeProperty =
            BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(RankingsListTemplate),
                AssociationType.QUATEZO,
                BindingMode.TwoWay);

        public static readonly BindableProperty OrgProperty =
           BindableProperty.Create(nameof(Org), typeof(string), typeof(RankingsListTemplate),
               null,
               BindingMode.TwoWay);

        /// <summary>
        /// Write-only. It colors the footer button for the association and then goes through the
        /// AssociationType setter, so the tab index is updated too.
        /// </summary>
        public AssociationType CurrentAssociationType
        {
            set
            {
                FooterBtn.SetColor(value);
                AssociationType = value;
            }
        }

        public AssociationType AssociationType
        {
            get => (AssociationType) GetValue(AssociationTypeProperty);
            set
            {
                SetValue(AssociationTypeProperty, value);
                // The list's tab index follows the association: QUATEZO maps to 0 and every other
                // value maps to 1.
                RankingsCollection.TabIndex = value == AssociationType.QUATEZO ? 0 : 1;
            }
        }

        public bool HasRankingData
        {
            set => RankingView.IsVisible = value;
        }

        /// <summary>
        /// The items source is set first. The value is then tested against three exact grouped list
        /// types, and at most one of them can match. Any other IEnumerable is displayed without
        /// scrolling.
        /// </summary>
        public IEnumerable PlayerRankingsItems
        {
            set
            {
                RankingsCollection.ItemsSource = value;

                var groupedPlayerRankings = value as List<GroupedList<string, PlayerRanking>>;
                // For a non-empty grouped list, the view jumps without animation to the first item
                // of the first group, so new data starts at the top. For example, two groups of
                // TeamRanking match only the team branch below, which scrolls to the first team of
                // group one.
                if (groupedPlayerRankings != null && groupedPlayerRankings.Count > 0)
                {
                    var list = groupedPlayerRankings.FirstOrDefault();
                    if (list != null)
                        RankingsCollection.ScrollTo(list.FirstOrDefault(), list, ScrollToPosition.MakeVisible, false);
                }

                var groupedTeamRankings = value as List<GroupedList<string, TeamRanking>>;
                if (groupedTeamRankings != null && groupedTeamRankings.Count > 0)
                {
                    var list = groupedTeamRankings.FirstOrDefault();
                    if (list != null)
                        RankingsCollection.ScrollTo(list.FirstOrDefault(), list, ScrollToPosition.MakeVisible, false);
                }

                var groupedLivePlayerRankings = value as List<GroupedList<string, PlayerLiveRanking>>;
                if (groupedLivePlayerRankings != null && groupedLivePlayerRankings.Count > 0)
                {
                    var list = groupedLivePlayerRankings.FirstOrDefault();
                    if (list != null)
                        RankingsCollection.ScrollTo(list.FirstOrDefault(), list, ScrollToPosition.MakeVisible, false);
                }
            }
        }

        public string Org
        {
            get => (string)GetValue(OrgProperty);
            set => SetValue(OrgProperty, value);
        }

        public bool ShowLiveRanking
        {
            get => _showLiveRanking;
            set
            {
                _showLiveRanking = value;
                // On Android the live-rankings column header is shown only for QUATEZO and the plain
                // rankings header only for LORVOTIX, whatever the flag's value; on iOS these headers
                // stay as the XAML sets them and the group header templates supply the columns
                // instead.
                if (Device.RuntimePlatform == Device.Android)
                {
                    LiveRankingsHeader.IsVisible = AssociationType == AssociationType.QUATEZO;
                    RankingHeader.IsVisible = AssociationType == AssociationType.LORVOTIX;
                }

                // In regular mode the labels read rank, player, points and dropping next best. In
                // live mode they read live rank, player, live points total and next/max points.
                // The player label is the same in both modes.
                if (!value)
                {
                    Rank.Text = AppResources.Rank;
                    Player.Text = AppResources.PlayerLabel;
                    Points.Text = AppResources.PtsLabel;
                    NextPoints.Text = AppResources.DroppingNextBest;
                }
                else
                {
                    Rank.Text = AppResources.LiveRank;
                    Player.Text = AppResources.PlayerLabel;
                    Points.Text = AppResources.LivePtsTotal;
                    NextPoints.Text = AppResources.NextPtsMaxPts;
                }

                // The footer is shown only in regular mode and hidden while live rankings are on.
                FooterStack.IsVisible = !value;
            }
        }

        public RankingsListTemplate()
        {
            InitializeComponent();
            // Pull-to-refresh goes through this command instead of an event handler, and the event
            // sender is the collection.
            RankingsCollection.RefreshCommand = new Command(() => Collection_IsRefreshed?.Invoke(RankingsCollection, null));
        }

        /// <summary>
        /// The tap handlers forward the original sender and arguments, so subscribers can read the
        /// tapped control and its binding context.
        /// </summary>
        private void OnPlayerTapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }

        private void OnViewFullRankingsTapped(object sender, EventArgs e)
        {
            ViewFullRankingsTapped?.Invoke(sender, e);
        }

        private void OnTopCourtTapped(object sender, EventArgs e)
        {
            TopCourtTapped?.Invoke(sender, e);
        }

        private void OnRankPointsTapped(object sender, EventArgs e)
        {
            RankPointsTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// Forwarded for each item the collection reports as appearing.
        /// </summary>
        private void RankingsCollection_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            ItemAppearing?.Invoke(sender, e);
        }

        private void LiverankingsFilter_Clicked(object sender, EventArgs e)
        {
            LiveRankingFilterTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// Forwarded for every scroll update the collection reports.
        /// </summary>
        private void RankingsCollection_Scrolled(object sender, ScrolledEventArgs e)
        {
            ItemScrolling?.Invoke(sender, e);
        }
    }
}
