/*
 * A resource dictionary whose entries are defined in its paired XAML and loaded by
 * InitializeComponent when constructed.
 */
using Xamarin.Forms;

namespace SelriTra.DeviceStyles
{
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            InitializeComponent();
        }
    }
}
