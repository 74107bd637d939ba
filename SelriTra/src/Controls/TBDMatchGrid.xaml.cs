/*
 * A Xamarin.Forms grid that shows one match whose sides may not be decided yet, filling eight name
 * labels from a ScheduleMatch binding context. ShowTeams reruns whenever the binding context or
 * IsDoubles changes, and it reads both values each time. Each name label passes through
 * ShowPlayer, which sets its text and visibility and stores the player on the label's tap gesture.
 * Taps on a name are forwarded unchanged through PlayerTapped.
 */
using SelriTra.Services;
using System.Net.Http;
using System.Runtime.CompilerServices;
using SelriTra.ViewModels;
using System.Linq;
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    public partial class TBDMatchGrid : Grid
    {
        /// <summary>
        /// Defaults to false (singles). Each change reruns ShowTeams on the instance, so the four
        /// partner labels appear or hide without a new binding context.
        /// </summary>
        public static readonly BindableProperty IsDoublesProperty =
            BindableProperty.Create("IsDoubles", typeof(bool), typeof(TBDMatchGrid), false, BindingMode.OneWay, propertyChanged: (b, o, n) => ((TBDMatchGrid)b).ShowTeams());

        public bool IsDoubles
        {
            get => (bool)GetValue(IsDoublesProperty);
            set => SetValue(IsDoublesProperty, value);
        }

        /// <summary>
        /// Raised by a tap on a named player: the sender is the name label, whose tap carries the
        /// SchedulePlayerInfo as parameter.
        /// </summary>
        public event System.EventHandler PlayerTapped;

        public TBDMatchGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the original sender on unchanged, so a handler receives the tapped label and can
        /// read the player from its tap's parameter.
        /// </summary>
        private void OnPlayer_Tapped(object sender, System.EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Runs after the base call so the new context is already in place, and the labels are
            // refilled for the new match.
            ShowTeams();
        }

        /// <summary>
        /// Each side shows its possible players ("A or B") when the draw has them, else its known
        /// player; partners show only in doubles.
        /// </summary>
        private void ShowTeams()
        {
            // A null or non-ScheduleMatch context returns early and leaves the labels as they
            // were.
            if (!(BindingContext is ScheduleMatch match))
                return;
            // A first slot takes the first possible entry and falls back to the known player. For
            // example, a null or empty PossiblePlayers with Player set shows Player here and hides
            // Player2LabelName, because ElementAtOrDefault returns null in both cases.
            ShowPlayer(Player1LabelName, match.PossiblePlayers?.ElementAtOrDefault(0) ?? match.Player, true);
            ShowPlayer(Partner1LabelName, match.PossiblePartners?.ElementAtOrDefault(0) ?? match.Partner, IsDoubles);
            // A second slot has no fallback, so it shows only when the possible list has at least
            // two entries.
            ShowPlayer(Player2LabelName, match.PossiblePlayers?.ElementAtOrDefault(1), true);
            ShowPlayer(Partner2LabelName, match.PossiblePartners?.ElementAtOrDefault(1), IsDoubles);
            // The opponent side follows the same pattern: first slot with a fallback, second slot
            // from the list only.
            ShowPlayer(opponent1LabelName, match.PossibleOpponents?.ElementAtOrDefault(0) ?? match.Opponent, true);
            ShowPlayer(OpponentPartner1LabelName, match.PossibleOpponentPartners?.ElementAtOrDefault(0) ?? match.OpponentPartner, IsDoubles);
            ShowPlayer(opponent2LabelName, match.PossibleOpponents?.ElementAtOrDefault(1), true);
            ShowPlayer(OpponentPartner2LabelName, match.PossibleOpponentPartners?.ElementAtOrDefault(1), IsDoubles);
        }

        /// <summary>
        /// Clears the text when player is null. The label is visible only when show is true and a
        /// player exists, so partner labels stay hidden in singles even when the match has partner
        /// data. The player is also stored as the parameter of the label's first gesture
        /// recognizer, which is expected to be a TapGestureRecognizer; otherwise the cast throws.
        /// </summary>
        private static void ShowPlayer(Label label, SchedulePlayerInfo player, bool show)
        {
            label.Text = player?.PlayerNameShort;
            label.IsVisible = show && player != null;
            ((TapGestureRecognizer)label.GestureRecognizers[0]).CommandParameter = player;
        }

        /// <summary>
        /// Loads the layout from the XAML for this type, then looks up each x:Name element in this
        /// grid's name scope and assigns it to the field of the same name, including the labels
        /// that ShowTeams fills.
        /// </summary>
        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::SelriTra.Controls.TBDMatchGrid));
            this.TBDMatchGridName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Grid>(this, "TBDMatchGridName");
            this.TBDVSRow = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RowDefinition>(this, "TBDVSRow");
            this.PossibleVSRow = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RowDefinition>(this, "PossibleVSRow");
            this.TBDVS = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TBDVS");
            this.Player1Headshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Player1Headshotimg");
            this.Player1LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "Player1LabelName");
            this.Player1DoublesHeadshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Player1DoublesHeadshotimg");
            this.Partner1LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "Partner1LabelName");
            this.Player2Headshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Player2Headshotimg");
            this.Player2LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "Player2LabelName");
            this.Player2DoublesHeadshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Player2DoublesHeadshotimg");
            this.Partner2LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "Partner2LabelName");
            this.PossibleVS = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "PossibleVS");
            this.Opponet1Headshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Opponet1Headshotimg");
            this.opponent1LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "opponent1LabelName");
            this.Opponent1DoublesHeadshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Opponent1DoublesHeadshotimg");
            this.OpponentPartner1LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "OpponentPartner1LabelName");
            this.Opponent2Headshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Opponent2Headshotimg");
            this.opponent2LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "opponent2LabelName");
            this.Opponent2DoublesHeadshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Opponent2DoublesHeadshotimg");
            this.OpponentPartner2LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "OpponentPartner2LabelName");
        }
    }
}
