/*
 * Fills a video section view from a video article response and relays taps on it to subscribers.
 * Either SetVideosData or SetLORVOTIXVideosData loads the header, the video list and the sponsor
 * strip from the shared app settings. The two differ only in which association's sponsor they read
 * and which button style they apply. Setting ResetVideoArticles to true clears what those methods
 * loaded. Article taps and load-more clicks are not handled here but are raised again through
 * OnArticleButtonTapped and OnLoadMoreTapped.
 */
using SelriTra.Features.Media.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Media.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideosTemplate : ContentView
    {

        public VideosTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Requires VideoContent to hold at least one channel, since only the first channel's
        /// videos are listed; the featured video goes to the header control.
        /// </summary>
        public void SetVideosData(QUATEZOVideoArticleResponse videoArticleResponse)
        {
            MediaHeaderControlName.FeaturedArticle = videoArticleResponse.VideoContent.FeaturedVideoArticle;

            BindableLayout.SetItemsSource(VideoSectionList, videoArticleResponse.VideoContent.VideoChannels[0].Videos);

            // A null or empty sponsor string hides the web view strip. The grid column and the
            // view's HeightRequest are set together, so no blank 60-unit band remains when the
            // strip is hidden.
            if (!string.IsNullOrEmpty(App.JointAppSettingsContent.QUATEZO.Sponsors.TimeSponsor.AppTimeSponsor))
            {
                ExtendedWebViewName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TimeSponsor.AppTimeSponsor;
                ExtendedWebViewName.IsVisible = true;
                // The chained assignment sets HeightRequest to 60 and passes that same value to
                // the column, where it converts to an absolute GridLength of 60.
                ExtendedWebViewCol.Height = ExtendedWebViewName.HeightRequest = 60;
            }
            else
            {
                ExtendedWebViewName.IsVisible = false;
                ExtendedWebViewCol.Height = ExtendedWebViewName.HeightRequest = 0;
            }

            VideoGridName.IsVisible = true;

            // The dark button style is used for QUATEZO; SetLORVOTIXVideosData uses ButtonStyle for the
            // same button.
            ArticleButtonTitle.Style = (Style)Application.Current.Resources["ButtonDarkStyle"];
        }
        /// <summary>
        /// Same as SetVideosData, but it reads the LORVOTIX sponsor settings and applies the LORVOTIX button
        /// style.
        /// </summary>
        public void SetLORVOTIXVideosData(QUATEZOVideoArticleResponse videoArticleResponse)
        {
            MediaHeaderControlName.FeaturedArticle = videoArticleResponse.VideoContent.FeaturedVideoArticle;

            BindableLayout.SetItemsSource(VideoSectionList, videoArticleResponse.VideoContent.VideoChannels[0].Videos);

            if (!string.IsNullOrEmpty(App.JointAppSettingsContent.LORVOTIX.Sponsors.TimeSponsor.AppTimeSponsor))
            {
                ExtendedWebViewName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TimeSponsor.AppTimeSponsor;
                ExtendedWebViewName.IsVisible = true;
                ExtendedWebViewCol.Height = ExtendedWebViewName.HeightRequest = 60;
            }
            else
            {
                ExtendedWebViewName.IsVisible = false;
                ExtendedWebViewCol.Height = ExtendedWebViewName.HeightRequest = 0;
            }

            VideoGridName.IsVisible = true;

            ArticleButtonTitle.Style = (Style)Application.Current.Resources["ButtonStyle"];
        }


        public bool ResetVideoArticles
        {
            set
            {
                // Assigning false does nothing, so the setter works only as a clear trigger.
                // Sponsor visibility and row heights stay as last set until the next Set call.
                if (value)
                {
                    BindableLayout.SetItemsSource(VideoSectionList, null);
                    MediaHeaderControlName.FeaturedArticle = null;
                    ExtendedWebViewName.Source = null;
                }
            }
        }


        /// <summary>
        /// This is two-way and defaults to QUATEZO. The ad template binds to it by reference to this
        /// view.
        /// </summary>
        public static readonly BindableProperty AssociationTypeProperty =
            BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(VideosTemplate), defaultValue: AssociationType.QUATEZO, defaultBindingMode: BindingMode.TwoWay);

        public AssociationType AssociationType
        {
            get
            {
                return (AssociationType)GetValue(AssociationTypeProperty);
            }
            set
            {
                SetValue(AssociationTypeProperty, value);
            }
        }

        /// <summary>
        /// Receive event when going on article view
        /// </summary>
        public event EventHandler<Article> OnArticleButtonTapped;

        /// <summary>
        /// Raises an article tap again with the original sender, the same way the gesture handler
        /// below does.
        /// </summary>
        private void OnArticleTapped(object sender, Article article)
        {
            OnArticleButtonTapped?.Invoke(sender, article);
        }

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // The article comes from the tap gesture's CommandParameter; any other parameter type
            // gives null, and the tap is then ignored.
            var article = (e as TappedEventArgs).Parameter as Article;
            if (article != null)
            {
                OnArticleButtonTapped?.Invoke(sender, article);
            }
        }

        /// <summary>
        /// Receive event when video load more
        /// </summary>
        public event EventHandler OnLoadMoreTapped;

        /// <summary>
        /// Passes the original sender and event args on unchanged.
        /// </summary>
        void OnLoadMoreClicked(object sender, EventArgs e)
        {
            OnLoadMoreTapped?.Invoke(sender, e);
        }
    }
}
