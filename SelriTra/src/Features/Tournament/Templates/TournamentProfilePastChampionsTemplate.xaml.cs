/*
 * A content view that shows a list of past champions and passes each interaction on to the page
 * that hosts it. Taps on player, partner, result and draw items, swipes and pull-to-refresh are
 * each re-raised as public events, keeping the original sender and arguments. The host fills the
 * list through PastChampionList, shows or hides it with HasPastChampionList, and shows the team
 * title with IsTeamEvent.
 */
using SelriTra.Behavior;
using SelriTra.Convertors;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace SelriTra.Features.Tournament.Templates
{
    public partial class TournamentProfilePastChampionsTemplate : ContentView
    {
        public event EventHandler PastChampionPlayerSelectedTapped;
        public event EventHandler PastChampionPartnerSelectedTapped;
        public event EventHandler PastChampionResultSelectedTapped;
        public event EventHandler PastChampionDrawSelectedTapped;
        public event EventHandler<SwipedEventArgs> ListSwiped;
        public event EventHandler Refreshing;

        public TournamentProfilePastChampionsTemplate()
        {
            InitializeComponent();
            // The header and list start hidden, so the host must set HasPastChampionList to true
            // once it supplies items.
            HasPastChampionList = false;
        }

        public bool HasPastChampionList
        {
            set
            {
                // A single chained assignment keeps the header and list visibility in step.
                PastChampionListHeader.IsVisible = TournamentProfilePastChampion.IsVisible = value;
            }
        }

        public List<Models.PastChampion> PastChampionList
        {
            get
            {
                // The cast expects ItemsSource to hold a List of PastChampion, as the setter
                // stores it; any other collection type would throw here.
                return (List<Models.PastChampion>)TournamentProfilePastChampion.ItemsSource;
            }
            set
            {
                TournamentProfilePastChampion.ItemsSource = value;
            }
        }

        public ListView RefreshViewName { get => TournamentProfilePastChampion; set => TournamentProfilePastChampion = value; }

        void OnPlayerSelectedTapped(object sender, EventArgs e)
        {
            // Handlers get the tapped element as sender, unchanged, so they can read its data.
            PastChampionPlayerSelectedTapped?.Invoke(sender, e);
        }

        void OnPartnerSelectedTapped(object sender, EventArgs e)
        {
            PastChampionPartnerSelectedTapped?.Invoke(sender, e);
        }

        void OnPastChampionResultTapped(object sender, EventArgs e)
        {
            PastChampionResultSelectedTapped?.Invoke(sender, e);
        }

        void OnPastChampionDrawTapped(object sender, EventArgs e)
        {
            PastChampionDrawSelectedTapped?.Invoke(sender, e);
        }

        void TournamentProfilePastChampion_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        public bool IsTeamEvent
        {
            set
            {
                TeamTitle.IsVisible = value;
            }
        }

        /// <summary>
        /// The default value is null and the binding flows one way, from source to view.
        /// </summary>
        public static readonly BindableProperty OrgProperty =
        BindableProperty.Create("Org", typeof(string), typeof(TournamentProfilePastChampionsTemplate), null, BindingMode.OneWay);

        public string Org
        {
            get
            {
                return (string)GetValue(OrgProperty);
            }
            set
            {
                SetValue(OrgProperty, value);
            }
        }

        void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            // The SwipedEventArgs are passed on so handlers can read the swipe direction.
            ListSwiped?.Invoke(sender, e);
        }
    }
}
