/*
 * A Xamarin.Forms view that forwards data into a scores result list and a filter control declared
 * in its XAML, and re-raises their interactions as public events. Setters push grouped matches,
 * visibility flags and filter items or text straight onto those named controls. Private handlers
 * forward taps, pull-to-refresh and item appearance to the owning page. HasItemAppeared is the
 * only state kept here.
 */
using System;
using System.Collections.Generic;
using SelriTra.Utils;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace SelriTra.Features.TeamEventScores.Templates
{
    /// <summary>
    /// Team Result Template
    /// </summary>
    public partial class TeamEventResultTemplate : ContentView
    {
        #region Properties

        /// <summary>
        /// Write-only: each assignment replaces the result list's whole item source with the given
        /// grouped matches.
        /// </summary>
        public List<GroupedList<string, Scores.Models.JointLiveMatch>> JaltaNixScoreResultMatchs
        {
            set
            {
                this.ScoresResultList.ItemsSource = value;
            }
        }

        /// <summary>
        /// Pass-through with no backing field, so reads always return the filter control's current
        /// items.
        /// </summary>
        public ObservableRangeCollection<SelriTra.Models.QUATEZOCheckMenuItem> CountryFilterMenuItemLinks
        {
            get { return this.ResultFilterControl.Items; }
            set { this.ResultFilterControl.Items = value; }
        }
        /// <summary>
        /// Get and set Filter Control value i.e., Country or Rounds
        /// </summary>
        public string ResultFilterTextValue
        {
            get { return this.ResultFilterControl.FilterValue; }
            set { this.ResultFilterControl.FilterValue = value; }
        }
        /// <summary>
        /// Write-only toggle of the filter control's visibility; it cannot be read back here.
        /// </summary>
        public bool ShowResultFilter
        {
            set
            {
                this.ResultFilterControl.IsVisible = value;
            }
        }

        public bool HasResultMatchData
        {
            set
            {
                this.ScoresResultList.IsVisible = value;
            }
        }

        #endregion

        public TeamEventResultTemplate()
        {
            InitializeComponent();
        }

        public event EventHandler JaltaNixResultFilterTapped;

        public event EventHandler TieSummaryTapped;

        /// <summary>
        /// The original sender and args are passed on unchanged, so subscribers see the tapped
        /// control rather than this view.
        /// </summary>
        private void OnFilterControlSelectedTapped(object sender, EventArgs e)
        {
            JaltaNixResultFilterTapped?.Invoke(sender, e);
        }

        private void OnTieSummaryTapped(object sender, EventArgs e)
        {
            TieSummaryTapped?.Invoke(sender, e);
        }
        public event EventHandler Refreshing;
        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        /// <summary>
        /// Once true, later item appearances raise nothing; setting it back to false lets the next
        /// appearing item raise ItemAppeared again.
        /// </summary>
        public bool HasItemAppeared { get; set; }

        public event EventHandler ItemAppeared;
        /// <summary>
        /// The flag is set only after invoking, so if a handler throws it stays false and the next
        /// appearing item retries.
        /// </summary>
        private void listView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (this.HasItemAppeared)
                return;

            ItemAppeared?.Invoke(sender, e);

            this.HasItemAppeared = true;
        }

        public event EventHandler H2HTapped;
        private void OnH2H_Tapped(object sender, EventArgs args)
        {
            H2HTapped?.Invoke(sender, args);
        }

        public event EventHandler MatchStatsTapped;
        private void OnStats_Tapped(object sender, EventArgs args)
        {
            MatchStatsTapped?.Invoke(sender, args);
        }

        public event EventHandler WatchTapped;
        private void OnWatch_Tapped(object sender, EventArgs args)
        {
            WatchTapped?.Invoke(sender, args);
        }

        public event EventHandler PlayerTapped;
        private void OnPlayer_Tapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }
    }
}
