using SelriTra.Features.MatchDetails.Models;
using Xamarin.Forms;

namespace SelriTra.Features.MatchDetails.Templates
{
    /// <summary>
    /// Match stats of both teams side by side, with the stat names between them.
    /// </summary>
    public partial class MatchStatsView : ContentView
    {
        public MatchStatsView()
        {
            InitializeComponent();
        }

        public void SetTeam1MatchStats(Stats stats)
        {
            Team1Stats.BindingContext = stats;
        }

        public void SetTeam2MatchStats(Stats stats)
        {
            Team2Stats.BindingContext = stats;
        }
    }
}
