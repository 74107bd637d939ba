using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// A promotion box in a live list: its image, opening the promotion's address when tapped.
    /// </summary>
    public class PromotionView : ContentView
    {
        public PromotionView()
        {
            var image = new CachedImage { Aspect = Aspect.AspectFit, HeightRequest = 100 };
            image.SetBinding(CachedImage.SourceProperty, "LiveTabImage");
            var tap = new TapGestureRecognizer
            {
                Command = new Command<string>(async url =>
                {
                    if (!string.IsNullOrEmpty(url))
                        await Browser.OpenAsync(url);
                })
            };
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "PromotionURL");
            GestureRecognizers.Add(tap);
            Content = image;
        }
    }
}
