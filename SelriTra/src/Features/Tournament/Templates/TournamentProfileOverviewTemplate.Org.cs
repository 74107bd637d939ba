/*
 * Declares a string bindable property on this partial content view, registered under the name Org.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading;

namespace SelriTra.Features.Tournament.Templates
{
    public partial class TournamentProfileOverviewTemplate : ContentView
    {
        /// <summary>
        /// Defaults to null and binds two-way unless a binding says otherwise, so a value set on
        /// the view flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty OrgProperty =
           BindableProperty.Create(nameof(Org),
               typeof(string),
               typeof(TournamentProfileOverviewTemplate),
               null,
               BindingMode.TwoWay);
    }
}
