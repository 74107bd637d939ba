using Xamarin.Forms;

namespace SelriTra.DeviceStyles
{
    public partial class AppStyles : ResourceDictionary
    {
    }
}
