using SelriTra.Headers;
using Xamarin.Forms;

namespace SelriTra.Pages
{
    /// <summary>
    /// Navigation header over the page content, for use as a page's ControlTemplate root. The
    /// header already presents the page content below its tab bar, so the presenter given in XAML
    /// is held here and not added a second time.
    /// </summary>
    [ContentProperty(nameof(Presenter))]
    public class BasicNavigationLayout : BasicNavigationControlTemplate
    {
        public View Presenter { get; set; }
    }
}
