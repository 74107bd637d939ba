using Xamarin.Forms;

namespace SelriTra.Features.StateLayout.Template
{
    public partial class PartnerEmptyTemplate : ContentView
    {
        public PartnerEmptyTemplate()
        {
            // Loads the XAML; one skeleton row stands for a partner card while partners load.
            InitializeComponent();
        }
    }
}
