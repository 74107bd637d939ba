/*
 * Resource dictionary whose entries come from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.DeviceStyles
{
    public partial class StyleFontIcons : ResourceDictionary
    {
        public StyleFontIcons()
        {
            // Fills the dictionary from that XAML; entries are absent before this runs.
            InitializeComponent();
        }
    }
}
