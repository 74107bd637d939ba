/*
 * Code-behind for a XAML-defined Xamarin.Forms view; its constructor just loads the markup.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    public partial class MatchStatsEmptyTemplate : ContentView
    {
        public MatchStatsEmptyTemplate()
        {
            // Builds the elements declared in the paired XAML.
            InitializeComponent();
        }
    }
}
