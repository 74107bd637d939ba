/*
 * Resource dictionary whose contents come from its paired XAML markup.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;

namespace SelriTra.DeviceStyles
{
    public partial class StyleHandHeldSmall : Xamarin.Forms.ResourceDictionary
    {
        public StyleHandHeldSmall()
        {
            // Fills this dictionary with the entries declared in that markup.
            InitializeComponent();
        }
    }
}
