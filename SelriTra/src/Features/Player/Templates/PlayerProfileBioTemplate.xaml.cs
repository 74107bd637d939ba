/*
 * Displays a player's bio HTML in a web view, re-raising its refresh handler as a public
 * Refreshing event.
 */
using SelriTra.Features.Player.Models;
using Xamarin.Forms;

namespace SelriTra.Features.Player.Templates
{
    /// <summary>
    /// Player bio view.
    /// </summary>
    public partial class PlayerProfileBioTemplate : ContentView
    {
        private void RefreshView_Refreshing(object sender, System.EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        public PlayerProfileBioTemplate()
        {
            InitializeComponent();
        }

        public event System.EventHandler Refreshing;

        public void SetPlayerProfileBioData(PlayerProfileBioData Data, bool hasTopCourt)
        {
            // Negative top margin pulls the view up: 10 units with hasTopCourt, otherwise 30.
            var margin = hasTopCourt ? -10 : -30;

            this.Margin = new Thickness(0, margin, 0, 0);

            mainGrid.IsVisible = true;
            // Null Data throws here, after margin and visibility already changed.
            PlayerBioWebView.Source = Data.CombinedBioHtml;
        }
    }
}
