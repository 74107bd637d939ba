using System;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace SelriTra.Features.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavouritePage : PopupPage
    {
        /// <summary>
        /// Raised by every player card in both the associations and rankings lists, so it runs once
        /// per loaded card.
        /// </summary>
        private void OnFrameLoaded(object sender, EventArgs e)
        {
            SetPlayersItemsSource();
        }
    }
}
