/*
 * A Xamarin.Forms view that lists tournament seeds under a header and re-raises taps, swipes and
 * list refreshes as public events. HasSeedList and SeedsList read and write the XAML controls
 * directly, so nothing is stored here apart from the bindable Org value.
 */
using SelriTra.Features.Tournament.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Tournament.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentProfileSeedsTemplate : ContentView
    {
        public TournamentProfileSeedsTemplate()
        {

            InitializeComponent();

            // Hides the header until a caller reports seeds; this must follow InitializeComponent,
            // because SeedListHeader is null before it runs.
            HasSeedList = false;

        }
        public bool HasSeedList
        {
            get => SeedListHeader.IsVisible;
            set => SeedListHeader.IsVisible = value;
        }
        public List<TournamentSeeds> SeedsList
        {
            // The direct cast throws InvalidCastException if ItemsSource holds any other
            // collection type.
            get => (List<TournamentSeeds>)TournamentProfileSeedListView.ItemsSource;
            set => TournamentProfileSeedListView.ItemsSource = value;
        }
        public event EventHandler PartnerSelectedTapped;
        void OnPartnerSelectedTapped(object sender, EventArgs args)
        {
            // The original sender is passed on, so subscribers receive the tapped control rather
            // than this view.
            PartnerSelectedTapped?.Invoke(sender, args);
        }
        public event EventHandler PlayerSelectedTapped;
        void OnPlayerSelectedTapped(object sender, EventArgs args)
        {
            PlayerSelectedTapped?.Invoke(sender, args);
        }
        /// <summary>
        /// Returns the same list view that SeedsList fills.
        /// </summary>
        public ListView RefreshViewName { get => TournamentProfileSeedListView; }

        public event EventHandler Refreshing;
        void TournamentProfileSeedListView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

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
        /// <summary>
        /// No default value or change callback is given, so Org is null until it is set or bound.
        /// </summary>
        public static readonly BindableProperty OrgProperty = BindableProperty.Create(nameof(Org), typeof(String), typeof(TournamentProfileSeedsTemplate));

        public event EventHandler<SwipedEventArgs> ListSwiped;

        void SwipeGestureRecognizer_Swiped(System.Object sender, Xamarin.Forms.SwipedEventArgs e)
        {
            ListSwiped?.Invoke(sender, e);
        }
    }
}
