/*
 * Displays a list of tournament progress entries through a bindable layout and re-raises taps on
 * player and opponent entries as public events.
 */
using System;
using System.Collections.Generic;
using SelriTra.Features.MatchDetails.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.MatchDetails.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchDetailsTournamentProgressTemplate : ContentView
    {
        public MatchDetailsTournamentProgressTemplate()
        {
            // Must run first, because it creates TournamentProgressStack, which both setters use.
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; it only toggles visibility and leaves the items in place.
        /// </summary>
        public bool HasTournamentProgress
        {
            set
            {
                TournamentProgressStack.IsVisible = value;
            }
        }

        public List<MatchDetailsTournamentProgress> TournamentProgressMatches
        {
            set
            {
                BindableLayout.SetItemsSource(TournamentProgressStack, value);
            }
        }
        
        public event EventHandler PlayerSelectedTapped;
        private void OnPlayerSelectedTapped(object sender, EventArgs e)
        {
            // Forwards the original sender rather than this view, and does nothing when no one is
            // subscribed.
            PlayerSelectedTapped?.Invoke(sender, e);
        }
        
        public event EventHandler OpponentPlayerSelectedTapped;
        private void OnOpponentPlayerSelectedTapped(object sender, EventArgs e)
        {
            OpponentPlayerSelectedTapped?.Invoke(sender, e);
        }
    }
}
