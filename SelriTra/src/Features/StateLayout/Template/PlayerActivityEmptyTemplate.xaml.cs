/*
 * Code-behind for a ContentView whose XAML is compiled at build time; the constructor only loads
 * that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerActivityEmptyTemplate : ContentView
    {
        public PlayerActivityEmptyTemplate()
        {
            // Builds the child elements declared in the XAML; without this call the view would
            // show nothing.
            InitializeComponent();
        }
    }
}
