using System;
using Xamarin.Forms.Xaml;
using SelriTra.Features.Config;

namespace SelriTra.Features.Player.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerActivityTournamentFrame : Xamarin.Forms.ContentView
    {
        public event EventHandler OpponentPlayerTapped;

        public PlayerActivityTournamentFrame()
        {
            InitializeComponent();

            // Any non-default font gets the wider round and rank columns; the else branch restores
            // the 42/48 widths declared in the XAML, so both places must change together.
            if (AppConfig.PreferredFont != SelriTra.Models.Enums.PreferredFont.Default)
            {
                ColumnRound.Width = 60;
                ColumnRank.Width = 60;
            }
            else
            {
                ColumnRound.Width = 42;
                ColumnRank.Width = 48;
            }
        }

        /// <summary>
        /// Forwards the opponent tap, passing the tapped layout as sender.
        /// </summary>
        void PlayerActivityMatchesTemplate_OpponentPlayerTapped(object sender, EventArgs e)
        {
            OpponentPlayerTapped?.Invoke(sender, e);
        }
    }
}
