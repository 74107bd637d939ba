/*
 * Fills a feed view from a list of articles: the first article becomes the header's featured item,
 * the full list is bound to a repeating layout, an optional ad web view is shown or collapsed, and
 * the customize button is styled by association type. Article taps from the header handler or from
 * tap gestures are both raised through OnArticleButtonTapped, and the customize button raises
 * OnCustomizeFeedTapped. Two write-only properties let the caller toggle the button and the feed
 * grid together or as opposites.
 */
using SelriTra.Controls;
using SelriTra.Features.Media.Templates;
using SelriTra.Models;
using SelriTra.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;

namespace SelriTra.Features.Media.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyFeedTemplate : ContentView
    {
        public static readonly BindableProperty AssociationTypeProperty =
          BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(MyFeedTemplate), AssociationType.QUATEZO, BindingMode.TwoWay);

        public AssociationType AssociationType
        {
            get => (AssociationType)GetValue(AssociationTypeProperty);
            set => SetValue(AssociationTypeProperty, value);
        }

        public MyFeedTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list must hold at least one article, since articles[0] is read before anything else.
        /// The header button says "Latest news" when that first article is News and "Latest videos"
        /// for any other type.
        /// </summary>
        public void SetMyFeedData(List<Article> articles, AssociationType associationType)
        {
            MediaHeaderControlName.FeaturedArticle = articles[0];
            BindableLayout.SetItemsSource(MyFeedList, articles.Skip(0));

            MediaHeaderControlName.ButtonTitle = articles[0].ArticleType == ArticleType.News ? "Latest news" : "Latest videos";

            if (!string.IsNullOrEmpty(App.CurrentSettings.PrimaryAdUrl))
            {
                ExtendedWebViewName.Source = App.CurrentSettings.PrimaryAdUrl;
                ExtendedWebViewName.IsVisible = true;
                // Row and web view both get 60, so the ad fills a fixed strip; the else branch
                // sets 0 to collapse the row fully.
                ExtendedWebViewCol.Height = ExtendedWebViewName.HeightRequest = 60;
            }
            else
            {
                ExtendedWebViewName.IsVisible = false;
                ExtendedWebViewCol.Height = ExtendedWebViewName.HeightRequest = 0;
            }

            CustomizeFeedButton.IsVisible = MyFeedGridName.IsVisible = true;
            // Only QUATEZO gets the dark button style; every other association uses ButtonStyle.
            CustomizeFeedButton.Style = associationType == AssociationType.QUATEZO ? (Style)Application.Current.Resources["ButtonDarkStyle"] : (Style)Application.Current.Resources["ButtonStyle"];
        }

        public void SetMyFeedEmpty()
        {
            // Only the list items are cleared; the header, ad and visibility keep their last
            // values.
            BindableLayout.SetItemsSource(MyFeedList, null);
        }

        public event EventHandler<Article> OnArticleButtonTapped;

        void OnArticleTapped(object sender, Article article)
        {
            OnArticleButtonTapped?.Invoke(sender, article);
        }

        void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            // The article comes from the gesture's parameter; a null or non-Article parameter
            // raises no event.
            var article = ((TappedEventArgs)e).Parameter as Article;

            if (article != null)
            {
                OnArticleButtonTapped?.Invoke(sender, article);
            }
        }


        public event EventHandler OnCustomizeFeedTapped;
        void OnCustomizeFeedClicked(object sender, EventArgs e)
        {
            OnCustomizeFeedTapped?.Invoke(sender, e);
        }

        public bool ShowMyFeed
        {
            set
            {
                CustomizeFeedButton.IsVisible = value;
                MyFeedGridName.IsVisible = value;
            }
        }

        /// <summary>
        /// The two are exclusive: true shows the button and hides the grid, false does the reverse,
        /// whereas ShowMyFeed sets both to the same value.
        /// </summary>
        public bool ShowCustomizedFeedButton
        {
            set
            {
                CustomizeFeedButton.IsVisible = value;
                MyFeedGridName.IsVisible = !value;
            }
        }
    }
}
