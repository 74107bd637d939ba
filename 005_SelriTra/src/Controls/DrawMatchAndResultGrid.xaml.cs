using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Features.Scores.Models;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawMatchAndResultGrid : Grid
    {
    }
    /// <summary>
    /// Carries the tapped player's id when a player is tapped.
    /// </summary>
    public class PlayerEventArgs : EventArgs
    {
        public string PlayerId { get; set; }
    }
    /// <summary>
    /// Carries the tapped match; null is not prevented by this class.
    /// </summary>
    public class MatchEventArgs : EventArgs
    {
        public DrawMatch DrawMatch { get; set; }
    }
}
