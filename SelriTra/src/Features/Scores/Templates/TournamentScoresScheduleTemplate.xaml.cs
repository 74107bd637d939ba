/*
 * Shows a tournament's match schedule as a grouped list beneath a date-filter control, and picks
 * either a sponsor logo or a Grand Slam header. Its properties pass straight through to the named
 * child controls. Its private handlers, wired in the XAML or in the constructor, re-raise child
 * events as public events for the owning page. InitializeComponent has to run before any child
 * control is used.
 */
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using Xamarin.CommunityToolkit.ObjectModel;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using SelriTra.Utils;
using Xamarin.CommunityToolkit.UI.Views;

namespace SelriTra.Features.Scores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentScoresScheduleTemplate : ContentView
    {
        public List<GroupedList<string, ScheduleMatch>> ScoresMatchSchedules
        {
            // Whatever is assigned to the list's ItemsSource must be this grouped list type, or
            // the cast in this getter throws.
            get { return (List<GroupedList<string, ScheduleMatch>>)ScoresScheduleMatchList.ItemsSource; }
            set { ScoresScheduleMatchList.ItemsSource = value; }
        }

        public ObservableRangeCollection<QUATEZOCheckMenuItem> ScheduleDateTabs
        {
            get { return NavFilterControl.ItemsSource; }
            set { NavFilterControl.ItemsSource = value; }
        }

        private void NavFilterControl_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            // Filter taps share MatchScheduleDateTapped with date changes, so one subscriber
            // handles both; here the sender is the filter control.
            MatchScheduleDateTapped?.Invoke(sender, e);
        }

        public string FilterValue
        {
            get { return NavFilterControl.FilterValue; }
            set { NavFilterControl.FilterValue = value; }
        }

        public bool HasScheduleData
        {
            // The property is set-only: passing false hides the whole match list.
            set { ScoresScheduleMatchList.IsVisible = value; }
        }

        public void SetSponsorImage(string sponsorUri, string associationType, string tournamentType)
        {
            // The comparison ignores case, so "gs" or "grand slam" also match; in that branch the
            // sponsor image is left untouched.
            if (string.Compare(tournamentType, "GS", true) == 0 ||
                string.Compare(tournamentType, "Grand Slam", true) == 0)
            {
                contentView.IsVisible = false;
                GSHeader.IsVisible = true;
            }
            else
            {
                // A LORVOTIX association shows no sponsor logo: the source is emptied and the height
                // set to 0, so the header keeps no blank space for it.
                SponsorImg.Source = associationType.Equals("LORVOTIX") ? string.Empty : sponsorUri;
                SponsorImg.HeightRequest = associationType.Equals("LORVOTIX") ? 0 : 20;
            }
        }

        public TournamentScoresScheduleTemplate()
        {
            InitializeComponent();
            NavFilterControl.FilterControlSelectedTapped += NavFilterControl_FilterControlSelectedTapped;
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Pixel height divided by density gives device-independent units, for example 2400 / 3
            // = 800, so ListHeight becomes 800 - 400 = 400, half the screen; an odd 801 gives 801
            // - 400 = 401.
            var height = mainDisplayInfo.Height / mainDisplayInfo.Density;
            NavFilterControl.ListHeight = (int)height - ((int)height / 2);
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

        public event EventHandler MatchScheduleDateTapped;
        private void ScoreDate_DateChanged(object sender, System.EventArgs e)
        {
            // Unlike the filter tap, this passes the template itself as sender.
            MatchScheduleDateTapped?.Invoke(this, e);
        }

        public event EventHandler Refreshing;
        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        public bool HasItemAppeared { get; set; }
        public event EventHandler ItemAppeared;
        private void ScoresScheduleMatchList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // ItemAppeared fires at most once, until the owner resets HasItemAppeared to false;
            // the flag is set only after the handlers run.
            if (HasItemAppeared) return;
            ItemAppeared?.Invoke(sender, e);
            HasItemAppeared = true;
        }

        public event EventHandler PlayerTapped;
        private void OnPlayerTapped(object sender, EventArgs e)
        {
            if (PlayerTapped != null) { PlayerTapped(sender, e); }
        }

        public string Org
        {
            get { return (string)GetValue(OrgProperty); }
            set { SetValue(OrgProperty, value); }
        }

        public static readonly BindableProperty OrgProperty =
            BindableProperty.Create(nameof(Org), typeof(string), typeof(TournamentScoresScheduleTemplate), null, BindingMode.OneWay);
    }
}
