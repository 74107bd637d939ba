/*
 * Code-behind for a ContentView whose layout is declared in XAML and compiled at build time.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreLinksSectionTemplate : ContentView
    {
        public MoreLinksSectionTemplate()
        {
            // Builds the XAML-declared child views, which do not exist until this runs.
            InitializeComponent();
        }
    }
}
