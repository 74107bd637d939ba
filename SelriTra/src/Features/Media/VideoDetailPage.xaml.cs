/*
 * Plays videos in an inline player above a selectable list. The page works in one of three modes,
 * picked by the constructor: channel browsing over a preloaded response with a channel menu, a
 * list loaded by source id for a player or tournament, or a notification that loads all video
 * content. The constructors run after this() and then use template parts (title label, menu,
 * buttons). Those fields are filled by OnApplyTemplate, so they must already be set by then.
 * OnAppearing picks the load path from SourceId and IsNotification. Every path ends in
 * OnVideoItemSelected, which marks the chosen article and hands its source to the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTra.Controls;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using SelriTra.Features.Media.Models;
using SelriTra.Features.Localization;
using SelriTra.Features.Videos;
using SelriTra.Features.Video.FormsVideoLibrary;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Media
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoDetailPage : ContentBasePage
    {
        /// <summary>
        /// Channel menu taken from the control template; only the channel-browsing constructor
        /// shows it and subscribes to its selection.
        /// </summary>
        FilterTextHeaderControl NavFilterControl;
        AssociationType _associationType;
        readonly IVideosService VideosService;
        /// <summary>
        /// Key of the channel last applied by OnMenuItemChange; picking the same key again is
        /// ignored.
        /// </summary>
        string CurrentMenuItem;
        /// <summary>
        /// The control that last raised a menu selection, or one built in OnAppearing with a
        /// "Latest" key; its selected item's Title labels the player's channel.
        /// </summary>
        FilterTextHeaderControl filtercontrol;
        Label TitleLbl;
        Button BackIcon;
        ImageButton LiveBtnIcon;
        ImageButton ShareBntIcon;
        VideoDetailControlTemplate controlTemplate;
        /// <summary>
        /// Channel data read by the menu; set by the browsing constructor or rebuilt by LoadVideos.
        /// </summary>
        QUATEZOVideoArticleResponse _videoArticleResponse;
        /// <summary>
        /// Video currently featured and shared; OnBackPress sets it back to null.
        /// </summary>
        Article _featureArticle;
        VideoBy VideoType;
        /// <summary>
        /// A non-null value makes OnAppearing load by id instead of the other modes.
        /// </summary>
        string SourceId;
        bool IsNotification;

        #region Constructors

        public VideoDetailPage()
        {
            InitializeComponent();
            // Height is worked out from the ratio passed, so the player keeps that shape at any
            // screen width.
            VideoPlayer.HeightRequest = App.GetVideoHeightUsingAspectRatio(1.77);
            VideosService = ServiceLocator.Instance.Resolve<IVideosService>();
        }

        public VideoDetailPage(Article featureArticle, QUATEZOVideoArticleResponse videoArticleResponse, AssociationType tournamentType) : this()
        {
            // Only the first channel's videos are shown at first, and no ad rows are added on this
            // path.
            VideoDetailList.ItemsSource = videoArticleResponse?.VideoContent?.VideoChannels[0]?.Videos;
            MediaHeaderControlName.FeaturedArticle = _featureArticle = featureArticle;
            ShareBntIcon.IsVisible = !string.IsNullOrEmpty(_featureArticle?.PageUrl);
            VideoPlayer.AssociationType = _associationType = tournamentType;
            _videoArticleResponse = videoArticleResponse;
            // Header and filter value both read the localized "Latest" plus "Video", which matches
            // the synthetic "Latest" selection made in OnAppearing.
            NavFilterControl.FilterHeaderTitle = AppResources.Latest + " " + AppResources.Video;
            NavFilterControl.ItemsSource = QUATEZOMenuGenerator.VideosNavMenuItems();
            NavFilterControl.FilterValue = AppResources.Latest + " " + AppResources.Video;
            controlTemplate.CurrentAssociationType = _associationType;
            // Detached again in OnBackPress.
            NavFilterControl.FilterControlSelectedTapped += NavFilterControl_FilterControlSelectedTapped;
            // The menu's list height depends on the platform: 280 on Android, 300 elsewhere.
            NavFilterControl.ListHeight = Device.RuntimePlatform == "Android" ? 280 : 300;
            // For LORVOTIX the channel menu is shown but its items cannot be tapped.
            if (_associationType == AssociationType.LORVOTIX)
            {
                NavFilterControl.DisbableMenuClick = true;
            }
            NavFilterControl.IsVisible = true;
            // The title bar is hidden in browsing mode, so the share button stays hidden even
            // though the line above may have made it visible.
            controlTemplate.HasTitleView = LiveBtnIcon.IsVisible = ShareBntIcon.IsVisible = TitleLbl.IsVisible = false;
        }
        
        public VideoDetailPage(Article article, string sourceId, VideoBy videoType, AssociationType associationType = AssociationType.QUATEZO) : this()
        {
            // The chained assignment keeps the player, the page and the template on the same
            // association.
            VideoPlayer.AssociationType = _associationType = controlTemplate.CurrentAssociationType = associationType;
            _featureArticle = article;
            ShareBntIcon.IsVisible = !string.IsNullOrEmpty(_featureArticle.PageUrl);
            VideoType = videoType;
            SourceId = sourceId;
            // For any other VideoType the title label keeps its template text.
            if (VideoType == VideoBy.Player)
            {
                TitleLbl.Text = _featureArticle?.PlayerFirstName + " " + _featureArticle?.PlayerLastName + " " + AppResources.Video;
            }
            else if (VideoType == VideoBy.Tournament)
            {
                TitleLbl.Text = _featureArticle?.TournamentName + " " + AppResources.Video;
            }
            // Handlers are only attached in this constructor and the notification one; OnBackPress
            // removes them.
            LiveBtnIcon.Clicked += OnWatchTVTapped;
            ShareBntIcon.Clicked += OnShareTapped;
            controlTemplate.HasTitleView = LiveBtnIcon.IsVisible = ShareBntIcon.IsVisible = TitleLbl.IsVisible = true;
            NavFilterControl.IsVisible = false;
        }

        /// <summary>
        /// Notification mode: the page starts from a single article and loads the full content when
        /// it appears.
        /// </summary>
        public VideoDetailPage(Article videoSource, AssociationType associationType = AssociationType.QUATEZO) : this()
        {
            _featureArticle = videoSource;
            ShareBntIcon.IsVisible = !string.IsNullOrEmpty(_featureArticle.PageUrl);
            IsNotification = true;
            VideoPlayer.AssociationType = _associationType = controlTemplate.CurrentAssociationType = associationType;
            LiveBtnIcon.Clicked += OnWatchTVTapped;
            ShareBntIcon.Clicked += OnShareTapped;
            // HasTitleView is not changed here, unlike in the source-id constructor.
            LiveBtnIcon.IsVisible = ShareBntIcon.IsVisible = TitleLbl.IsVisible = true;
            NavFilterControl.IsVisible = false;
        }
        #endregion
        #region Overrides

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Resolves the template parts right after the template is applied.
            LoadNavigationMenu();
        }

        void LoadNavigationMenu()
        {
            // The part names must match the names in the control template, or the lookups that
            // follow get null.
            controlTemplate = GetTemplateChild("VideoDetailControlTemplateName") as VideoDetailControlTemplate;
            TitleLbl = controlTemplate.FindByName<Label>("TitleName");
            NavFilterControl = controlTemplate.FindByName<FilterTextHeaderControl>("NavFilterControl");
            NavFilterControl.filterPopupTheme = FilterPopupTheme.DefaultCenter;

            BackIcon = controlTemplate.FindByName<Button>("CloseBtn");
            BackIcon.Clicked += OnBackIconClicked;

            LiveBtnIcon = controlTemplate.FindByName<ImageButton>("L1BtnIcon");
            ShareBntIcon = controlTemplate.FindByName<ImageButton>("R1BtnIcon");            
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The ItemsSource checks below mean each mode loads only once; showing the page again
            // keeps the list it already has.
            if(SourceId != null)
            {
                if (VideoDetailList.ItemsSource == null) 
                {
                    await LoadVideosById();
                }
            }
            else if(IsNotification)
            {
                if (VideoDetailList.ItemsSource == null)
                {
                    await LoadVideos();
                    // The notification's article is selected after the Latest list loads, even if
                    // it is not an item of that list.
                    OnVideoItemSelected(_featureArticle);
                }
            }
            else
            {
                if (filtercontrol == null)
                {
                    // On the first appearance in browsing mode, a control is built just to carry
                    // the first menu item. This gives OnVideoItemSelected a channel title.
                    // CurrentMenuItem stays null, so picking Latest from the menu later still
                    // runs.
                    filtercontrol = new FilterTextHeaderControl
                    {
                        SelectedItem = QUATEZOMenuGenerator.VideosNavMenuItems()[0]
                    };
                    filtercontrol.SelectedItem.Key = "Latest";
                    OnVideoItemSelected(_featureArticle);
                }
                else
                {
                    // On later appearances, playback is restored only if the player's source was
                    // cleared, for example by ShowInformationMsg.
                    if (VideoPlayer.Source == null)
                    {
                        OnVideoItemSelected(_featureArticle);
                    }
                }
            }
        }
        async void OnBackIconClicked(object sender, EventArgs e)
        {
            await OnBackPress();
        }

        /// <summary>
        /// Removes handlers and drops references so the page does not keep hold of template
        /// controls. Removing a handler that was never added does nothing.
        /// </summary>
        public override Task OnBackPress()
        {
            _featureArticle = null;
            LiveBtnIcon.Clicked -= OnWatchTVTapped;
            if (ShareBntIcon != null)
            {
                ShareBntIcon.Clicked -= OnShareTapped;
            }
            if (NavFilterControl != null)
            {
                NavFilterControl.FilterControlSelectedTapped -= NavFilterControl_FilterControlSelectedTapped;
            }
            NavFilterControl = null;
            ShareBntIcon = null;
            TitleLbl = null;
            return base.OnBackPress();
        }

        void NavFilterControl_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            OnMenuItemChange(sender);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each known key finds its channel by a case-insensitive name match, inserts ad rows,
        /// fills the list and features the first video, then plays it; a missing or empty channel
        /// shows the empty message instead. Every telemetry path holds the fixed "Latest" segment
        /// whatever the key.
        /// </summary>
        void OnMenuItemChange(object sender)
        {
            try
            {         
                if (sender != null)
                {
                    filtercontrol = sender as FilterTextHeaderControl;
                    // The filter label is updated before the duplicate check, so it reflects the
                    // tap even when the channel does not change.
                    NavFilterControl.FilterValue = filtercontrol.SelectedItem.Title + " " + AppResources.Video;
                    if (CurrentMenuItem == filtercontrol.SelectedItem.Key)
                        return;
                }
                // Clears any earlier empty-state message before the new channel is applied.
                ActivityIndicator.ShowMessage = false;

                // When sender is null, the existing filtercontrol supplies the key; a key matching
                // no case only updates CurrentMenuItem.
                CurrentMenuItem = filtercontrol.SelectedItem.Key;

                switch (CurrentMenuItem)
                {
                    case "Latest":
                        var latest = _videoArticleResponse?.VideoContent?.VideoChannels?.Find(item => item.ChannelName.Equals("Latest", StringComparison.InvariantCultureIgnoreCase));
                        if (latest?.Videos != null && latest.Videos.Any())
                        {
                            AddVideoArticleAds(latest.Videos);
                            VideoDetailList.ItemsSource = latest.Videos;
                            MediaHeaderControlName.FeaturedArticle = latest?.Videos[0];
                            OnVideoItemSelected(latest?.Videos[0]);
                        }
                        else
                            ShowInformationMsg();

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/Latest/VideoDeatils/{CurrentMenuItem}");
                        break;
                    case "Hot Shot":
                        var hotshot = _videoArticleResponse?.VideoContent?.VideoChannels?.Find(item => item.ChannelName.Equals("Hot Shot", StringComparison.InvariantCultureIgnoreCase));
                        if (hotshot?.Videos != null && hotshot.Videos.Any())
                        {
                            AddVideoArticleAds(hotshot.Videos);
                            VideoDetailList.ItemsSource = hotshot.Videos;
                            MediaHeaderControlName.FeaturedArticle = hotshot?.Videos[0];
                            OnVideoItemSelected(hotshot?.Videos[0]);
                        }
                        else
                            ShowInformationMsg();

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/Latest/VideoDeatils/{CurrentMenuItem}");
                        break;
                    case "Highlights":
                        var highlights = _videoArticleResponse?.VideoContent?.VideoChannels.Find(item => item.ChannelName.Equals("Highlights", StringComparison.InvariantCultureIgnoreCase));
                        if (highlights?.Videos != null && highlights.Videos.Any())
                        {
                            AddVideoArticleAds(highlights.Videos);
                            VideoDetailList.ItemsSource = highlights.Videos;
                            MediaHeaderControlName.FeaturedArticle = highlights?.Videos[0];
                            OnVideoItemSelected(highlights?.Videos[0]);
                        }
                        else
                            ShowInformationMsg();

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/Latest/VideoDeatils/{CurrentMenuItem}");
                        break;
                    case "Interviews":
                        var Interviews = _videoArticleResponse?.VideoContent?.VideoChannels?.Find(item => item.ChannelName.Equals("Interviews", StringComparison.InvariantCultureIgnoreCase));
                        if (Interviews?.Videos != null && Interviews.Videos.Any())
                        {
                            AddVideoArticleAds(Interviews.Videos);
                            VideoDetailList.ItemsSource = Interviews.Videos;
                            MediaHeaderControlName.FeaturedArticle = Interviews.Videos[0];
                            OnVideoItemSelected(Interviews.Videos[0]);
                        }
                        else
                            ShowInformationMsg();

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/Latest/VideoDeatils/{CurrentMenuItem}");
                        break;
                    case "Uncovered":
                        var Uncovered = _videoArticleResponse?.VideoContent?.VideoChannels?.Find(item => item.ChannelName.Equals("Uncovered", StringComparison.InvariantCultureIgnoreCase));
                        if (Uncovered?.Videos != null && Uncovered.Videos.Any())
                        {
                            AddVideoArticleAds(Uncovered.Videos);
                            VideoDetailList.ItemsSource = Uncovered.Videos;
                            MediaHeaderControlName.FeaturedArticle = Uncovered.Videos[0];
                            OnVideoItemSelected(Uncovered.Videos[0]);
                        }
                        else
                            ShowInformationMsg();

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/Latest/VideoDeatils/{CurrentMenuItem}");
                        break;
                   case "Top Court":
                        var topcourt = _videoArticleResponse?.VideoContent?.VideoChannels?.Find(item => item.ChannelName.Equals("Top Court", StringComparison.InvariantCultureIgnoreCase));
                        if (topcourt?.Videos != null && topcourt.Videos.Any())
                        {
                            AddVideoArticleAds(topcourt.Videos);
                            VideoDetailList.ItemsSource = topcourt.Videos;
                            MediaHeaderControlName.FeaturedArticle = topcourt.Videos[0];
                            OnVideoItemSelected(topcourt.Videos[0]);
                        }
                        else
                            ShowInformationMsg();
                        
                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/Latest/VideoDeatils/{CurrentMenuItem}");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the channel lookups, is only recorded, and the
                // page keeps its previous list and video.
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Empty state: clears the list, the header and the player, then shows the localized empty
        /// message.
        /// </summary>
        void ShowInformationMsg()
        {
            VideoDetailList.ItemsSource = null;
            MediaHeaderControlName.FeaturedArticle = null;
            VideoPlayer.Source = null;
            VideoPlayer.IsVisible = false;
            ActivityIndicator.ShowMessage = true;
            ActivityIndicator.MessageType = MessageTypes.InformationMsg;
            ActivityIndicator.Message = AppResources.EmptyMsg;
        }

        void OnArticleTapped(object sender, EventArgs e)
        {
            // The tapped row passes its item as the gesture parameter; anything that is not an
            // Article is ignored.
            var article = (e as TappedEventArgs).Parameter as Article;

            if(article != null)
            {
                _featureArticle = article;
                OnVideoItemSelected(article);
            }
        }
       
        /// <summary>
        /// Single selection: when the list is a List&lt;Article&gt;, every flag is cleared and only
        /// the chosen article is flagged. The header is hidden and the player shown. The channel
        /// title is null in the id and notification modes because filtercontrol is never set there.
        /// </summary>
        void OnVideoItemSelected(Article article)
        {
            if (article == null || VideoDetailList.ItemsSource == null)
                return;

            if (VideoDetailList.ItemsSource is List<Article> videos)
            {
                foreach (var k in videos)
                {
                    k.IsSelected = false;
                }
            }
           
            article.IsSelected = true;
            VideoPlayer.IsVisible = true;
            MediaHeaderControlName.IsVisible = false;
            VideoPlayer.PageTitle = $"{_associationType}/Media/Video";
            VideoPlayer.VideoTitle = article.Title;
            VideoPlayer.VideoChannel = filtercontrol?.SelectedItem?.Title;
            VideoPlayer.Source = article.Source;
         
            telemetryService.TrackEvent("appClick", "selectedItem", $"{_associationType}/Video/{article.Title}");
        }

        /// <summary>
        /// Inserts an ad placeholder article after every six videos, changing the list in place.
        /// The LORVOTIX setting is used for any association other than QUATEZO. Any existing HasAds
        /// item stops a second insert, so picking a channel again does not double its ads.
        /// </summary>
        void AddVideoArticleAds(List<Article> articles)
        {
            var hadAdsfromAppSettings = _associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Ads.ShowAds : App.JointAppSettingsContent.LORVOTIX.Ads.ShowAds;

            if (!hadAdsfromAppSettings || articles.Any(k => k.HasAds))
            {
                return;
            }
            int increment = 0;
            // The bound uses the live Count, which grows with each insert. With 14 videos: an ad
            // goes in at 6 (count 15), then at 12+1=13 (count 16); i=18 is not below 16, so the
            // loop stops. With 12 videos the second ad lands at index 13, the end of the list.
            for (int i = 6; i < articles.Count; i += 6)
            {
                int currentIndex = i + increment;

                // An index equal to Count is still allowed, since Insert at Count appends.
                if (currentIndex > articles.Count)
                    break;

                articles.Insert(currentIndex, new Article
                {
                    HasAds = hadAdsfromAppSettings
                });

                increment++;
            }
        }
        #endregion

        #region Load Templates
       

        /// <summary>
        /// Shows the first channel the service returns for SourceId and VideoType, featuring and
        /// playing its first video. An empty Videos list throws at the index access and is handled
        /// by the catch below.
        /// </summary>
        async Task LoadVideosById()
        {
            try
            {
                var _videoArticalResponse = await VideosService.GetVideosAsync(SourceId, VideoType);               
                if (_videoArticalResponse?.VideoContent?.VideoChannels != null && _videoArticalResponse.VideoContent.VideoChannels.Any())
                {
                    var videoChannel = _videoArticalResponse.VideoContent.VideoChannels.FirstOrDefault();
                    // Hidden until OnVideoItemSelected shows it again for the featured video.
                    VideoPlayer.IsVisible = false;
                    AddVideoArticleAds(videoChannel.Videos);
                    VideoDetailList.ItemsSource = videoChannel.Videos;
                    _featureArticle = videoChannel.Videos[0];
                    MediaHeaderControlName.FeaturedArticle = _featureArticle;
                    OnVideoItemSelected(_featureArticle);
                    if (videoChannel.Videos.Any())
                    {
                        _featureArticle = videoChannel.Videos[0];
                        _featureArticle.IsSelected = true;
                    }
                    else
                        _featureArticle = null;

                    ActivityIndicator.ShowMessage = false;
                }
                else
                {
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }

                // The live button is shown after a response, whether it had data or was empty.
                LiveBtnIcon.IsVisible = true;
            }
            catch (Exception ex)
            {
                // The live button is hidden only when the list never received any items.
                if (VideoDetailList.ItemsSource == null)
                {
                    LiveBtnIcon.IsVisible = false;
                }
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Loads all channels and lists the "Latest" one. The data is wrapped in a new
        /// QUATEZOVideoArticleResponse so that channel lookups work the same way as in browsing
        /// mode. Playback starts from OnAppearing afterwards.
        /// </summary>
        async Task LoadVideos()
        {
            try
            {             
                var _videoArticalResponse = await VideosService.GetVideoContentAsync();              
                if (_videoArticalResponse?.VideoChannels != null && _videoArticalResponse.VideoChannels.Any())
                {
                    _videoArticleResponse = new QUATEZOVideoArticleResponse();
                    _videoArticleResponse.VideoContent.FeaturedVideoArticle = _videoArticalResponse.FeaturedVideoArticle;
                    _videoArticleResponse.VideoContent.VideoChannels = _videoArticalResponse.VideoChannels;                 
                    VideoPlayer.IsVisible = false;
                    // Single with an ordinal compare needs exactly one channel named "Latest" in
                    // that exact case; zero or more than one throws and goes to the catch. The
                    // menu instead matches names case-insensitively.
                    var latest = _videoArticalResponse.VideoChannels?.Single(ch => string.CompareOrdinal(ch.ChannelName, "Latest") == 0);
                    AddVideoArticleAds(latest?.Videos);                    
                    VideoDetailList.ItemsSource = latest?.Videos;
                    LiveBtnIcon.IsVisible = true;
                    ActivityIndicator.ShowMessage = false;
                }
                else
                {
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (Exception ex)
            {
                if (VideoDetailList.ItemsSource == null)
                {
                    LiveBtnIcon.IsVisible = false;
                }
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Shares the featured article's page URL through the platform share sheet, with the
        /// localized subject line plus the title; nothing happens without an article or a URL.
        /// </summary>
        async void OnShareTapped(object sender, EventArgs args)
        {
            if (_featureArticle == null)
                return;

            var deeplink = _featureArticle?.PageUrl;
            var emailText = AppResources.EmailSubLine + _featureArticle.Title;

            if (deeplink != null)
            {
                await Share.RequestAsync(new ShareTextRequest
                {
                    Uri = deeplink,
                    Title = AppResources.ShareVideoTitle,
                    Subject = emailText
                });
            }
        }

        /// <summary>
        /// Opens live TV for the page's association.
        /// </summary>
        async void OnWatchTVTapped(object sender, EventArgs e)
        {
            await LaunchTV(_associationType);
        }

        
    }
    #endregion
}
