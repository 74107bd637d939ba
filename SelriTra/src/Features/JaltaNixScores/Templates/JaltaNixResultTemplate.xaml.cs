/*
 * A reusable results view that binds grouped match lists and a filter control, and re-raises the
 * taps, refreshes and item appearances from its XAML as its own public events. It keeps no data of
 * its own beyond a first-appearance flag, so every property reads or writes straight through to a
 * named child control.
 */
using SelriTra.Models;
using SelriTra.Utils;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JaltaNixResultTemplate : ContentView
    {
        /// <summary>
        /// Write-only; each assignment replaces the list's whole ItemsSource, and the list can't be
        /// read back through this view.
        /// </summary>
        public System.Collections.Generic.List<GroupedList<string, Scores.Models.JointLiveMatch>> JaltaNixScoreResultMatchs
        {
            set
            {
                ScoresResultList.ItemsSource = value;
            }
        }
        /// <summary>
        /// Gets and sets the filter control's own collection, so edits made through either
        /// reference show up in both.
        /// </summary>
        public ObservableRangeCollection<QUATEZOCheckMenuItem> CountryFilterMenuItemLinks
        {
            get => ResultFilterControl.Items;
            set => ResultFilterControl.Items = value;
        }

        public string ResultFilterTextValue
        {
            get => ResultFilterControl.FilterValue;
            set => ResultFilterControl.FilterValue = value;
        }

        public bool ShowResultFilter
        {
            set => ResultFilterControl.IsVisible = value;
        }

        /// <summary>
        /// Hides or shows only the results list; the filter control's visibility is set separately
        /// through ShowResultFilter.
        /// </summary>
        public bool HasResultMatchData
        {
            set => ScoresResultList.IsVisible = value;
        }

        public JaltaNixResultTemplate()
        {
            InitializeComponent();
        }

        public event System.EventHandler JaltaNixResultFilterTapped;
        public event System.EventHandler TieSummaryTapped;

        /// <summary>
        /// Every forwarding handler passes the original sender, so subscribers receive the tapped
        /// child element rather than this view.
        /// </summary>
        private void OnFilterControlSelectedTapped(object sender, System.EventArgs e)
        {
            JaltaNixResultFilterTapped?.Invoke(sender, e);
        }

        private void OnTieSummaryTapped(object sender, System.EventArgs e)
        {
            TieSummaryTapped?.Invoke(sender, e);
        }

        public event System.EventHandler Refreshing;

        private void RefreshView_Refreshing(object sender, System.EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        /// <summary>
        /// Public setter lets a caller reset it to false, which arms ItemAppeared to fire once
        /// more.
        /// </summary>
        public bool HasItemAppeared { get; set; }
        public event System.EventHandler ItemAppeared;
        private void listView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // One-shot guard: only the first item to appear raises ItemAppeared, and later items
            // are ignored.
            if (HasItemAppeared)
                return;
            ItemAppeared?.Invoke(sender, e);
            HasItemAppeared = true;
        }

        public event System.EventHandler H2HTapped;
        private void OnH2H_Tapped(object sender, System.EventArgs args)
        {
            H2HTapped?.Invoke(sender, args);
        }
        public event System.EventHandler MatchStatsTapped;
        private void OnStats_Tapped(object sender, System.EventArgs args)
        {
            MatchStatsTapped?.Invoke(sender, args);
        }
        public event System.EventHandler WatchTapped;
        private void OnWatch_Tapped(object sender, System.EventArgs args)
        {
            WatchTapped?.Invoke(sender, args);
        }
        public event System.EventHandler PlayerTapped;
        /// <summary>
        /// Forwards the player tap unchanged, like the other tap handlers.
        /// </summary>
        private void OnPlayer_Tapped(object sender, System.EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }
    }
}
