/*
 * Code-behind for a reusable Xamarin.Forms view laid out in XAML.
 */
using Xamarin.Forms;

namespace SelriTra.Templates
{
    public partial class NewsArticleView : ContentView
    {
        public NewsArticleView()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
