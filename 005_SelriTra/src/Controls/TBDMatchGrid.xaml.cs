using SelriTra.Services;
using System.Net.Http;
using System.Runtime.CompilerServices;
using SelriTra.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    public partial class TBDMatchGrid : Grid
    {
        /// <summary>
        /// Bindable so XAML can bind or set IsDoubles; it defaults to false (singles) and flows one
        /// way, from the source to this control.
        /// </summary>
        public static readonly BindableProperty IsDoublesProperty =
            BindableProperty.Create("IsDoubles", typeof(bool), typeof(TBDMatchGrid), false, BindingMode.OneWay);

        /// <summary>
        /// Loads this control's XAML at runtime and caches its named elements in fields. Every name
        /// passed to FindByName must match an x:Name in the XAML exactly, including case and the
        /// "Opponet1" spelling, or that field is left null.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Must run first: FindByName can only resolve names once LoadFromXaml has built the
            // element tree and registered the name scope.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::SelriTra.Controls.TBDMatchGrid));
            // The root grid of the XAML is looked up as a named child; this is a separate
            // reference from this control.
            this.TBDMatchGridName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Grid>(this, "TBDMatchGridName");
            // Row definitions are cached so code can resize or collapse the "to be decided" and
            // "possible" rows.
            this.TBDVSRow = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RowDefinition>(this, "TBDVSRow");
            this.PossibleVSRow = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RowDefinition>(this, "PossibleVSRow");
            this.TBDVS = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TBDVS");
            this.Player1Headshotimg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "Player1Headshotimg");
            this.Player1LabelName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "Player1LabelName");
            // Each side has a singles headshot and name plus a doubles partner headshot and name.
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
