/*
 * Grid-based view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyGroupStandingTemplate : Grid
    {
        public EmptyGroupStandingTemplate()
        {
            // Builds the grid's children from that XAML; without it the grid stays empty.
            InitializeComponent();
        }
    }
}
