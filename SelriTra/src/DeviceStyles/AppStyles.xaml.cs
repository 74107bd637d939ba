/*
 * Code-behind for a Xamarin.Forms resource dictionary whose entries come from XAML.
 */
using Xamarin.Forms;

namespace SelriTra.DeviceStyles
{
    public partial class AppStyles : ResourceDictionary
    {
        public AppStyles()
        {
            // Populates this dictionary from its paired XAML markup.
            InitializeComponent();
        }
    }
}
