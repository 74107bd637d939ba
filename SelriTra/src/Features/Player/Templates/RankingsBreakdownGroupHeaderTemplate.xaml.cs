/*
 * Code-behind for a Xamarin.Forms view whose content is declared in paired XAML.
 */
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Player.Templates {
    public partial class RankingsBreakdownGroupHeaderTemplate : global::Xamarin.Forms.ContentView {
        public RankingsBreakdownGroupHeaderTemplate() {
            // Loads the XAML-declared children; named elements stay null until this runs.
            InitializeComponent ();
        }
    }
}
