/*
 * Hosts a completed-match score list with a date filter and a tournament header, and exposes it to
 * a parent page. Properties hold no state of their own: each reads and writes straight through to
 * the Matches list or NavFilterControl. Taps on child controls are re-raised as public events, and
 * three date-related handlers all feed CompletedScoresDateTapped.
 */
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using FFImageLoading.Forms;
using System;
using System.ComponentModel;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Scores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentScoresCompletedTemplate : ContentView, INotifyPropertyChanged
    {
        /// <summary>
        /// The list's ItemsSource is the only storage, so the getter's cast fails if something else
        /// assigns a different collection type to it.
        /// </summary>
        public ObservableRangeCollection<JointLiveMatch> TournamentCompletedScores
        {
            get { return (ObservableRangeCollection<JointLiveMatch>)Matches.ItemsSource; }
            set { Matches.ItemsSource = value; }
        }
        public ObservableRangeCollection<QUATEZOCheckMenuItem> CompletedMatchDates
        {
            get { return NavFilterControl.ItemsSource; }
            set { NavFilterControl.ItemsSource = value; }
        }

        public void SetSponsorImage(string sponsorUri, string associationType, string tournamentType)
        {
            // Both checks ignore case, so "gs" or "grand slam" take the dedicated header branch,
            // which leaves the sponsor image untouched.
            if (string.Compare(tournamentType, "GS", true) == 0 || string.Compare(tournamentType, "Grand Slam", true) == 0)
            {
                this.contentView.IsVisible = false;
                this.GSHeader.IsVisible = true;
            }
            else
            {
                // LORVOTIX events get no sponsor image, and the zero height collapses the header slot
                // instead of leaving an empty 20-unit gap.
                this.SponsorImg.Source = associationType.Equals("LORVOTIX") ? string.Empty : sponsorUri;
                this.SponsorImg.HeightRequest = associationType.Equals("LORVOTIX") ? 0 : 20;
            }
        }

        /// <summary>
        /// No separate flag is kept; having data simply means the list is visible.
        /// </summary>
        public bool HasCompletedMatchData
        {
            get
            {
                return Matches.IsVisible;
            }
            set
            {
                Matches.IsVisible = value;
            }
        }

        public TournamentScoresCompletedTemplate()
        {
            InitializeComponent();
            NavFilterControl.FilterControlSelectedTapped += NavFilterControl_FilterControlSelectedTapped;
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            // Dividing pixels by density gives device-independent units, e.g. 1920 / 2.625 = 731.
            var height = displayInfo.Height / displayInfo.Density;
            // Sets the list to half the screen height; 731 - 365 = 366, so odd heights round up.
            NavFilterControl.ListHeight = (int)height - ((int)height / 2);
        }

        private void NavFilterControl_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            CompletedScoresDateTapped?.Invoke(sender, e);
        }

        public event EventHandler CompletedScoresDateTapped;
        private void OnMatchDateTapped(object sender, EventArgs e)
        {
            CompletedScoresDateTapped?.Invoke(sender, e);
        }

        public string FilterValue
        {
            get
            {
                return NavFilterControl.FilterValue;
            }
            set
            {
                NavFilterControl.FilterValue = value; ;
            }
        }

        public event EventHandler OnH2HTapped;

        private void OnH2H_Tapped(object sender, EventArgs args)
        {
            OnH2HTapped?.Invoke(sender, args);
        }

        public event EventHandler OnStatsTapped;
        private void OnStats_Tapped(object sender, EventArgs args)
        {
            OnStatsTapped?.Invoke(sender, args);
        }

        public event EventHandler WatchTapped;
        private void OnWatch_Tapped(object sender, EventArgs args)
        {
            WatchTapped?.Invoke(sender, args);
        }

        private void ScoreDate_DateChanged(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one passes the view itself as sender rather than the
            // control that changed.
            CompletedScoresDateTapped?.Invoke(this, e);
        }

        public event EventHandler Refreshing;

        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        public bool HasItemAppeared { get; set; }
        private void Matches_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Fires ItemAppeared only for the first item shown; a caller must set HasItemAppeared
            // back to false to get it again.
            if (HasItemAppeared) return;
            ItemAppeared?.Invoke(sender, e);
            HasItemAppeared = true;
        }
        public event EventHandler ItemAppeared;
        public event EventHandler PlayerTapped;
        private void OnPlayer_Tapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }
    }
}
