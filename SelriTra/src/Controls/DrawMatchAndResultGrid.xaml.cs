/*
 * Turns taps inside its XAML layout into three outward events that carry the tapped match or
 * player, with this grid as the sender. Each handler reads the current BindingContext at tap time,
 * so events follow rebinding without any cached state.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Features.Scores.Models;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawMatchAndResultGrid : Grid
    {
        // One draw cell (a DrawMatchResult): its top and bottom matches, each with a head-to-head
        // button. Taps come out with the match or player they concern.
        public event EventHandler<PlayerEventArgs> PlayerSelectedTapped;
        public event EventHandler<MatchEventArgs> MatchSelectedTapped;
        public event EventHandler<MatchEventArgs> H2HSelectedTapped;

        public DrawMatchAndResultGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The "as" cast yields null when the context is not a DrawMatchResult, and the handlers
        /// then raise events whose DrawMatch is null.
        /// </summary>
        DrawMatchResult Cell => BindingContext as DrawMatchResult;

        /// <summary>
        /// Passes the incoming args on unchanged; only the sender is replaced by this grid.
        /// </summary>
        void OnPlayerTapped(object sender, PlayerEventArgs e) => PlayerSelectedTapped?.Invoke(this, e);

        void OnTopMatchTapped(object sender, EventArgs e) => MatchSelectedTapped?.Invoke(this, new MatchEventArgs { DrawMatch = Cell?.TopMatch });

        void OnBottomMatchTapped(object sender, EventArgs e) => MatchSelectedTapped?.Invoke(this, new MatchEventArgs { DrawMatch = Cell?.BottomMatch });

        /// <summary>
        /// The head-to-head events carry the same match as the match-tap events, so listeners tell
        /// them apart by which event fired.
        /// </summary>
        void OnTopH2HTapped(object sender, EventArgs e) => H2HSelectedTapped?.Invoke(this, new MatchEventArgs { DrawMatch = Cell?.TopMatch });

        void OnBottomH2HTapped(object sender, EventArgs e) => H2HSelectedTapped?.Invoke(this, new MatchEventArgs { DrawMatch = Cell?.BottomMatch });
    }
    public class PlayerEventArgs : EventArgs
    {
        public string PlayerId { get; set; }
    }
    public class MatchEventArgs : EventArgs
    {
        public DrawMatch DrawMatch { get; set; }
    }
}
