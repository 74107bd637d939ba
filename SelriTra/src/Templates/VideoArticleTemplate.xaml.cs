/*
 * Video article view whose thumbnail visibility and column width are chosen once, at construction,
 * from the reader-view setting; it also exposes a bindable IsLive flag.
 */
using SelriTra.Features.Config;
using Xamarin.Forms;

namespace SelriTra.Templates
{
    public partial class VideoArticleTemplate : ContentView
    {
        /// <summary>
        /// Defaults to false and binds one-way, from source to view.
        /// </summary>
        public static readonly BindableProperty IsLiveProperty =
        BindableProperty.Create("IsLive", typeof(bool), typeof(VideoArticleTemplate), false, BindingMode.OneWay);

        public bool IsLive
        {
            get { return (bool)GetValue(IsLiveProperty); }
            set { SetValue(IsLiveProperty, value); }
        }

        public VideoArticleTemplate()
        {
            InitializeComponent();

            // The setting is read only here, so changing it later leaves views that already exist
            // unchanged.
            if (AppConfig.IsReaderView)
            {
                videoArticleImg.IsVisible = false;
                ThumbnailCol.Width = new GridLength(30);
            }
            else
            {
                videoArticleImg.IsVisible = true; 
                ThumbnailCol.Width = new GridLength(134);
            }
        }
    }
}
