using Xamarin.Forms;

namespace SelriTra.Features.StateLayout.Template
{
    public partial class H2HMatchPlayedEmptyTemplate : ContentView
    {
        public H2HMatchPlayedEmptyTemplate()
        {
            // Loads the XAML; skeleton rows stand for the matches played while they load.
            InitializeComponent();
        }
    }
}
