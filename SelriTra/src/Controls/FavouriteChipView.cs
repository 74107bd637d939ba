using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// Strip under the favourites title; the page sets nothing on it, so it holds no content.
    /// </summary>
    public class FavouriteChipView : ContentView
    {
    }
}
