using Xamarin.Forms;

namespace SelriTra.DeviceStyles
{
    public partial class AppStyles : ResourceDictionary
    {
        public AppStyles()
        {
            // Styles use StaticResource colour keys, so a palette must already be loaded.
            InitializeComponent();
        }
    }
}
