/*
 * Code-behind for an article template that hides the article image and narrows the thumbnail
 * column in reader view, and lets callers show or hide a selection bar.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Convertors;
using FFImageLoading.Transformations;
using SelriTra.Features.Config;

namespace SelriTra.Features.Media.Templates
{
    public partial class ArticleView : ContentView
    {
        public ArticleView()
        {
            InitializeComponent();

            // Checked only in the constructor, so changing the setting later leaves views already
            // built unchanged.
            if (AppConfig.IsReaderView)
            {
                NewsArticleImg.IsVisible = false;
                ThumbnailCol.Width = 30;
            }
            else
            {
                NewsArticleImg.IsVisible = true;
                ThumbnailCol.Width = 134;
            }
        }

        /// <summary>
        /// Write-only, with no getter.
        /// </summary>
        public bool ShowSelection
        {
            set
            {
                selectionBar.IsVisible = value;
            }
        }
    }
}
