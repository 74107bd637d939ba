/*
 * Shows one news article in a web view, fetched by id through the media service, with a navigation
 * bar offering close and share. The constructor wires web view navigation to the busy indicator,
 * and OnApplyTemplate sets up the bar's buttons and icons. OnAppearing and pull-to-refresh both go
 * through LoadArticleDetails, which keeps the loaded ArticleDetail so that reappearing does not
 * fetch again. The association type chosen at construction picks the share URL shape, the
 * telemetry screen name and the type passed to the service.
 */
using System;
using System.Threading.Tasks;
using SelriTra.Features.Media.Models;
using SelriTra.Controls;
using SelriTra.Pages;
using Xamarin.Forms;
using SelriTra.Features.Media.Services;
using SelriTra.Utils;
using SelriTra.Models.Enums;
using SelriTra.Headers;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using SelriTra.Features.Localization;

namespace SelriTra.Features.Media
{
    using Shell = Xamarin.Forms.Shell;
    public partial class ArticleDetailsPage : ContentBasePage
    {
        /// <summary>
        /// Resolved once in the parameterless constructor, which the other constructor chains to,
        /// so it is set before any load.
        /// </summary>
        private readonly SelriTra.Features.Media.Services.IMediaService mediaService;
        /// <summary>
        /// Defaults to the enum's default value when the parameterless constructor is used alone.
        /// </summary>
        public AssociationType _associationType;
        public ArticleDetails ArticleDetail { get; set; }
        public string ArticleId { get; set; }
        /// <summary>
        /// Assigned in LoadNavigationMenu from the applied template.
        /// </summary>
        NavActionButtonCotrolTemplate controlTemplate;

        public ArticleDetailsPage()
        {
            InitializeComponent();
            mediaService = ServiceLocator.Instance.Resolve<SelriTra.Features.Media.Services.IMediaService>();
            // The web view's own page loads also toggle the shared busy indicator, on top of the
            // fetch in LoadArticleDetails.
            ExtendedWebView.Navigating += ExtendedWebView_Navigating;
            ExtendedWebView.Navigated +=ExtendedWebView_Navigated;
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Runs on every template application, so the Clicked handlers are added again each
            // time it runs.
            LoadNavigationMenu();
        }

        void LoadNavigationMenu()
        {
            //Navigation Template Binding
            controlTemplate = (GetTemplateChild("NavActionButtonCotrolTemplateName") as NavActionButtonCotrolTemplate);

            var backbtn = controlTemplate.FindByName<Button>("CloseBtn");
            var actionbtn = controlTemplate.FindByName<ImageButton>("R1BtnIcon");
            var title = controlTemplate.FindByName<Label>("TitleName");

            //Binding Control View
            title.Text = AppResources.LatestNews;
            title.Margin = new Thickness(17,0,0,0);
            backbtn.Clicked += BackBtn_Clicked;
            actionbtn.Clicked += OnShareTapped;
            controlTemplate.R1BtnIconSource = (Application.Current.Resources["ShareIconDark"] as FontImageSource);
            controlTemplate.ShowR1IconSource = true;
            controlTemplate.BackBtnIconSource = (Application.Current.Resources["XCloseWhite"] as FontImageSource);
        }

        async void BackBtn_Clicked(object sender, EventArgs e)
        {
            // With ArticleId cleared, a later OnAppearing skips loading.
            ArticleDetail = null;
            ArticleId = null;
            await OnBackPress();
        }

        void OnFlyoutbtnClicked(object sender, EventArgs e) => Shell.Current.FlyoutIsPresented = !Shell.Current.FlyoutIsPresented;
        private void ExtendedWebView_Navigated(object sender, WebNavigatedEventArgs e) => ActivityIndicator.IsBusy = false;
        private void ExtendedWebView_Navigating(object sender, WebNavigatingEventArgs e) => ActivityIndicator.IsBusy = true;

        public ArticleDetailsPage(string articleId, AssociationType type = AssociationType.QUATEZO)
            : this()
        {
            ArticleId = articleId;
            AdMobViewControl.AssociationType = _associationType = type;
            // This runs after this(), whose InitializeComponent has already applied the template
            // and set controlTemplate; any type other than QUATEZO is shown as LORVOTIX.
            controlTemplate.CurrentAssociationType = (_associationType) == AssociationType.QUATEZO ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();;
            // A page built without an id shows nothing until ArticleId is set.
            if (!string.IsNullOrEmpty(ArticleId))
                await LoadArticleDetails();
        }

        async Task LoadArticleDetails()
        {
            try
            {
                // A cached article is fetched again only during a pull-to-refresh, when
                // IsRefreshing is true.
                if (ArticleDetail == null || RefreshView.IsRefreshing)
                {
                    // During pull-to-refresh the RefreshView shows its own spinner, so the
                    // indicator stays hidden.
                    ActivityIndicator.IsBusy = !RefreshView.IsRefreshing;
                    var news = await mediaService.GetArticleDetailsAsync(ArticleId, _associationType);
                    if (news?.ArticleDetails != null)
                    {
                        ArticleDetail = news.ArticleDetails;
                        ExtendedWebView.Source = ArticleDetail.BodyHtml;
                        // For QUATEZO and a title "X" the screen name is "QUATEZO/News/X".
                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/News/{ArticleDetail.Title}");
                    }
                    else
                    {
                        // A null response or one without details shows an information message, not
                        // the error popup.
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
            }
            catch (Exception exec)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(exec);
            }
            // Reached after both success and a handled exception, so the indicator never stays
            // busy.
            ActivityIndicator.IsBusy = false;
        }

        async void OnShareTapped(object sender, EventArgs args)
        {
            // QUATEZO links join the base URL and PageUrl directly, while the other tour builds a path
            // from type, id and page URL. If no article has loaded, the null parts become empty
            // text.
            var shareUrl = _associationType.Equals(AssociationType.QUATEZO) ? $"{App.CurrentSettings.SelriTraUrl + ArticleDetail?.PageUrl}" : $"{App.CurrentSettings.LORVOTIXTourUrl}/{ArticleDetail?.ArticleType}/{ArticleDetail?.ArticleId}/{ArticleDetail?.PageUrl}";
            // With no article loaded, the subject is just the subject line text.
            var subject = AppResources.EmailSubLine + ArticleDetail?.Title;
            await Share.RequestAsync(new ShareTextRequest
            {
                Title = AppResources.ShareArticleTitle,
                Subject = subject,
                Uri = shareUrl,
            });
        }

        async void OnRefreshing(object sender, EventArgs e)
        {
            ActivityIndicator.ShowMessage = false;
            CloseErrorPopup();
            // Must be set before loading so the guard in LoadArticleDetails fetches again even
            // when an article is already cached.
            RefreshView.IsRefreshing = true;
            await LoadArticleDetails();
            RefreshView.IsRefreshing = false;
        }
    }
}
