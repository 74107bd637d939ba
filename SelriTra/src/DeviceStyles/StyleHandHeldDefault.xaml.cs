/*
 * Code-behind for a Xamarin.Forms resource dictionary that loads its entries from XAML.
 */
namespace SelriTra.DeviceStyles
{
    public partial class StyleHandHeldDefault : global::Xamarin.Forms.ResourceDictionary
    {
        public StyleHandHeldDefault()
        {
            InitializeComponent();
        }
    }
}
