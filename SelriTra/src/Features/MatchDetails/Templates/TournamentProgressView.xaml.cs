/*
 * Re-raises clicks from its two private handlers as public events, passing the original sender and
 * arguments so a hosting page can tell which player or opponent was chosen.
 */
using System;
using SelriTra.Convertors;
using Xamarin.Forms;

namespace SelriTra.Features.MatchDetails.Templates
{
    public partial class TournamentProgressView : ContentView
    {
        public TournamentProgressView()
        {
            InitializeComponent();
        }

        public event EventHandler PlayerSelectedTapped;

        private  void SelectedPlayer_Clicked(object sender, EventArgs e)
        {
            // With no subscriber, the null-conditional call raises nothing and the click is
            // ignored.
            PlayerSelectedTapped?.Invoke(sender, e);
        }

        public event EventHandler OpponentPlayerSelectedTapped;

        private  void SelectedOpponentPlayer_Clicked(object sender, EventArgs e)
        {
            OpponentPlayerSelectedTapped?.Invoke(sender, e);
        }

    }
}
