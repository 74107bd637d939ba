using SelriTra.Controls;
using SelriTra.Features.Scores.Models;
using SelriTra.Models.Enums;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Scores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentScoresLiveTemplate : ContentView
    {
        private List<JointLiveMatch> matchScores;
        /// <summary>
        /// The setter hands the list itself to the ListView, so changing that list in place does
        /// not refresh the cards; assign a new list instead.
        /// </summary>
        public List<JointLiveMatch> LiveTournamentScores { get { return matchScores; } set { matchScores = value; listView.ItemsSource = value; } }

        public bool HasLiveMatchData
        {
            // Write-only; false hides the whole list, header logos included.
            set { listView.IsVisible = value; }
        }

        public void SetSponsorImage(string sponsorUri, string associationType, TournamentType tournamentType)
        {
            // Only "QUATEZO" and "LORVOTIX" get sponsor logos; any other value, including null, hides both
            // logos and shows the SCORES header instead.
            if (String.Compare(associationType, "QUATEZO") == 0)
            {
                if (!string.IsNullOrEmpty(sponsorUri))
                {
                    SponsorImg.Source = sponsorUri;
                    SponsorImg.HeightRequest = 20;
                }
                else
                {
                    // A height of 0 collapses the header cell, since the image stays visible and
                    // keeps its column.
                    SponsorImg.HeightRequest = 0;
                }

                var liveTvSponsorImg = App.JointAppSettingsContent.QUATEZO.Sponsors.LiveTVSponsor.SponsorImage;
                // Challenger events never show the live TV logo, even when one is configured.
                if (tournamentType != TournamentType.Challenger && !string.IsNullOrEmpty(liveTvSponsorImg))
                {
                    LiveTvSponsorImg.Source = liveTvSponsorImg;
                    LiveTvSponsorImg.HeightRequest = 20;
                }
                else
                {
                    LiveTvSponsorImg.HeightRequest = 0;
                }
            }
            else if (String.Compare(associationType, "LORVOTIX") == 0)
            {
                // LORVOTIX has no event sponsor logo, so any source left from an earlier QUATEZO call is
                // cleared.
                SponsorImg.Source = "";
                SponsorImg.HeightRequest = 0;

                var liveTvSponsorImg = App.JointAppSettingsContent.LORVOTIX.Sponsors.LiveTVSponsor.SponsorImage;
                if (!string.IsNullOrEmpty(liveTvSponsorImg))
                {
                    LiveTvSponsorImg.Source = liveTvSponsorImg;
                    LiveTvSponsorImg.HeightRequest = 20;
                }
                else
                {
                    LiveTvSponsorImg.HeightRequest = 0;
                }
            }
            else
            {
                // This branch only toggles IsVisible and never resets HeightRequest, while the QUATEZO
                // and LORVOTIX branches never set IsVisible, so a logo hidden here stays hidden on a
                // later QUATEZO or LORVOTIX call.
                LiveTvSponsorImg.IsVisible = false;
                SponsorImg.IsVisible = false;
                GSHeader.IsVisible = true;
            }
        }

        public TournamentScoresLiveTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised when H2H is tapped
        /// </summary>
        public event EventHandler H2HTapped;
        private void OnH2H_Tapped(object sender, EventArgs args)
        {
            H2HTapped?.Invoke(sender, args);
        }

        /// <summary>
        /// Raised when MatchStats is tapped
        /// </summary>
        public event EventHandler MatchStatsTapped;
        private void OnStats_Tapped(object sender, EventArgs args)
        {
            MatchStatsTapped?.Invoke(sender, args);
        }

        /// <summary>
        /// Raised when Watch is tapped
        /// </summary>
        public event EventHandler WatchTapped;
        private void OnWatch_Tapped(object sender, EventArgs args)
        {
            WatchTapped?.Invoke(sender, args);
        }

        /// <summary>
        /// Raised when user swipes for refresh
        /// </summary>
        public event EventHandler Refreshing;
        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        public bool HasItemAppeared { get; set; } = false;
        public event EventHandler ItemAppeared;
        private void listView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // ItemAppeared is raised once per instance; a caller must reset HasItemAppeared to
            // false to get it again, for example after new scores are loaded.
            if (HasItemAppeared)
            {
                return;
            }

            ItemAppeared?.Invoke(sender, e);
            HasItemAppeared = true;
        }

        public event EventHandler PlayerTapped;
        private void OnPlayer_Tapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }

        public event EventHandler LiveTvSponsorTapped;
        private void OnLiveTvSponsor_Tapped(object sender, EventArgs e)
        {
            LiveTvSponsorTapped?.Invoke(sender, e);
        }
    }
}
