/*
 * Shows a web page inside a popup and removes the top popup when the close control is tapped.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.QUATEZOTermsAndConditions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppPopupPage
    {
        public AppPopupPage(string url)
        {
            InitializeComponent();
            // Xamarin.Forms converts the assigned string into a URL web view source.
            ExtendedWebView.Source = url;
        }

        async void OnClosePopupTapped(object sender, EventArgs e)
        {
            // Pops only when a popup is open; false skips the close animation.
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                await PopupNavigation.Instance.PopAsync(false);
            }
        }
    }
}
