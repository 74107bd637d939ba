/*
 * A Xamarin.Forms view that shows a list of draw items, passes the list's tap and refresh events
 * on to its owner, and switches its header between a sponsor image and a Grand Slam header.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using SelriTra.Features.Scores.Models;

namespace SelriTra.Features.Scores.Templates
{
    public partial class TournamentScoresDrawsTemplate : ContentView
    {
        public event System.EventHandler DrawItemTapped;

        public TournamentScoresDrawsTemplate()
        {
            InitializeComponent();
        }

        void OnDrawItemTapped(object sender, System.EventArgs e)
        {
            // Passes the sender and args on unchanged, so handlers see the original sender rather
            // than this view.
            DrawItemTapped?.Invoke(sender, e);
        }

        public List<TournamentScoresDrawEventItem> DrawItems
        {
            // Write-only, and each assignment replaces the list's whole ItemsSource.
            set { TourScoresDrawListView.ItemsSource = value; }
        }

        public void SetSponsorImage(string sponsorUri, string associationType, string tournamentType)
        {
            // Matches "GS" or "Grand Slam" ignoring case, then returns early, so the sponsor
            // source and height stay as they were.
            if (string.Compare(tournamentType, "GS", true) == 0 || string.Compare(tournamentType, "Grand Slam", true) == 0)
            {
                SponsorImg.IsVisible = false;
                GSHeader.IsVisible = true;
                return;
            }

            // "LORVOTIX" blanks the source and collapses the height to 0 so the header takes no space;
            // associationType must be non-null.
            SponsorImg.Source = associationType.Equals("LORVOTIX") ? string.Empty : sponsorUri;
            SponsorImg.HeightRequest = associationType.Equals("LORVOTIX") ? 0 : 20;
        }

        public event System.EventHandler Refreshing;

        void RefreshView_Refreshing(object sender, System.EventArgs e) => Refreshing?.Invoke(sender, e);
    }
}
