using System;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace SelriTra.Features.More
{
    public partial class FavouritePage : PopupPage
    {
    }
}
