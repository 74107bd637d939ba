/*
 * A Xamarin.Forms view that shows players in a ListView and passes its player taps, favorite taps
 * and pull-to-refresh on to the host as its own events. Players reads and writes the list's
 * ItemsSource directly, and RefreshViewName hands out the ListView itself.
 */
using System;
using System.Collections.Generic;
using SelriTra.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Tournament.Templates {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentProfileWhoPlayedTemplate : ContentView {
        public TournamentProfileWhoPlayedTemplate() {
            InitializeComponent();
        }

        public event EventHandler FavoritePlayerSelectedTapped;
        public event EventHandler PlayerSelectedTapped;

        public List<PlayerInfo> Players {
            // The cast yields null when no source is set and throws if ItemsSource holds anything
            // other than a List<PlayerInfo>.
            get { return (List<PlayerInfo>)WhoPlayedPlayerListView.ItemsSource; }
            set { WhoPlayedPlayerListView.ItemsSource = value; }
        }

        void OnPlayerTapped(object sender, EventArgs e) {
            // Passes the original sender and args on unchanged, so subscribers see the tapped
            // control rather than this view.
            PlayerSelectedTapped?.Invoke(sender, e);
        }

        void OnFavoritePlayerTapped(object sender, EventArgs e) {
            FavoritePlayerSelectedTapped?.Invoke(sender, e);
        }

        public event EventHandler Refreshing;

        void WhoPlayedPlayerListView_Refreshing(object sender, EventArgs e) {
            Refreshing?.Invoke(sender, e);
        }

        public ListView RefreshViewName {
            get {
                return this.WhoPlayedPlayerListView;
            }
        }


        /// <summary>
        /// OneWay binding means values flow only from the binding source into Org, starting from
        /// null.
        /// </summary>
        public static readonly BindableProperty OrgProperty =
            BindableProperty.Create("Org",
            typeof(string),
            typeof(TournamentProfileWhoPlayedTemplate),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public string Org {
            get { return (string)GetValue(OrgProperty); }
            set { SetValue(OrgProperty, value); }
        }
    }
}
