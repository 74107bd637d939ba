/*
 * A Xamarin.Forms view that re-raises its location click as a public event, passing on the
 * original sender and arguments.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Features.Player.Templates
{
    public partial class PlayerTitlesAndFinalsView : ContentView
    {
        public event EventHandler PlayerLocationTapped;

        public PlayerTitlesAndFinalsView()
        {
            InitializeComponent();
        }

        void Location_Clicked(object sender, EventArgs e)
        {
            // If no handler is subscribed, the click is silently ignored.
            PlayerLocationTapped?.Invoke(sender, e);
        }
    }
}
