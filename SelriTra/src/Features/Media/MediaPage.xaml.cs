/*
 * Shows a media screen with three tabs (news, videos and a personal feed) for whichever of two
 * association types, QUATEZO or LORVOTIX, is selected. Its controls are looked up in the applied
 * control template. Toggle taps, tab-bar taps, pull-to-refresh, the reader-view and association
 * messages and the first appearance all lead to OnTabChange, which hides every tab, loads the
 * current tab's data and shows it. News and video responses are cached per association type and
 * fetched again only when missing or while a refresh runs; the feed is rebuilt from the user's
 * favourites on each load. AddArticleAds inserts ad placeholders into each list when the selected
 * association's settings enable ads.
 */
using SelriTra.Controls;
using SelriTra.Features.Config;
using SelriTra.Features.Favourites;
using SelriTra.Features.Localization;
using SelriTra.Features.Media.Models;
using SelriTra.Features.Media.Services;
using SelriTra.Features.More;
using SelriTra.Features.Player.Models;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using SelriTra.Utils;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Media
{
    using Shell = Xamarin.Forms.Shell;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MediaPage : ContentBasePage
    {
        #region UI Controls

        /// <summary>
        /// Per-association caches of the built news and video responses. They stay null until the
        /// first successful load for that association. The tap handlers later hand them to the
        /// detail pages.
        /// </summary>
        NewsArticleResponse QUATEZONewsArticles { get; set; }
        NewsArticleResponse LORVOTIXNewsArticles { get; set; }
        QUATEZOVideoArticleResponse LORVOTIXVideoArticles { get; set; }
        QUATEZOVideoArticleResponse QUATEZOVideoArticles { get; set; }

        public QUATEZOToggleView ToggleView { get; private set; }

        #endregion


        #region Private Members

        /// <summary>
        /// The association whose content is shown. The constructor and the toggle handler keep it
        /// equal to controlTemplate.CurrentAssociationType.
        /// </summary>
        private AssociationType _associationType;
        private readonly IMediaService MediaService;
        private readonly IFavouriteService FavouriteService;

        private BasicNavigationControlTemplate controlTemplate;
        PageTabBarViewTemplate TabMenu;

        /// <summary>
        /// Index of the visible tab: 0 news, 1 videos, 2 feed. It stays -1 until the constructor
        /// sets it, and OnQUATEZOToggleViewTapped ignores taps while it is still -1.
        /// </summary>
        private int _currentTab = -1;
        /// <summary>
        /// Set true in OnTabChange's finally block, even when loading fails, so OnAppearing loads
        /// data only once.
        /// </summary>
        bool IsLoaded;
        #endregion

        //Feed 

        List<Article> MyFeedQUATEZOArticles;


        /// <summary>
        /// Latest feed list per association, stored after sorting, trimming and ad insertion.
        /// </summary>
        List<Article> MyFeedLORVOTIXArticles;

        #region Constructor

        public MediaPage()
        {
            InitializeComponent();
            MediaService = ServiceLocator.Instance.Resolve<IMediaService>();
            FavouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            // controlTemplate and TabMenu are assigned only in LoadNavigationMenu, which
            // OnApplyTemplate calls. These lines therefore rely on the template having been
            // applied inside InitializeComponent. The saved config value is cast to the enum for
            // the page and also used directly as the toggle index.
            _associationType = controlTemplate.CurrentAssociationType = (AssociationType)AppConfig.CurrectAssociatationType;
            controlTemplate.SelectedToggleIndex = AppConfig.CurrectAssociatationType;

            //Load Tab
            _currentTab = 0;
            // Sets the first tab before the tab items are supplied, so the toggle guard in
            // OnQUATEZOToggleViewTapped lets toggles through from here on.
            TabMenu.ItemsSource = QUATEZOMenuGenerator.MediaTabs();
            //Subscribe for tab changed in other page
            MessagingCenter.Subscribe<PageTabEventArgs>(this, "UpdateAssociationType", (evntargs) => { UpdateAssociationType(evntargs); });
            //Subscribe for theme changed in other page
            MessagingCenter.Subscribe<String>(this, "SelectedTheme", (mode) => { UpdateReaderMode(mode); });
            #endregion
        }

        private async void UpdateReaderMode(string mode)
        {
            // Any other theme string is ignored. Reader view reloads the current tab so its
            // templates are rebuilt.
            if ("ReaderViewSelected" == mode)
            {
                await OnTabChange();
            }
        }

        #region Overrides

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        private void UpdateAssociationType(PageTabEventArgs e)
        {
            // Acts only when another page has saved an association different from this page's. The
            // event is passed on as if the toggle had been tapped; that handler picks the type
            // from the item key. The toggle's selected index is then synced: 0 for QUATEZO, 1
            // otherwise.
            if ((int)_associationType != AppConfig.CurrectAssociatationType)
            {
                OnQUATEZOToggleViewTapped(null, e);
                if (_associationType == AssociationType.QUATEZO)
                {
                    ToggleView.SelectedItemIndex = 0;
                }
                else
                {
                    ToggleView.SelectedItemIndex = 1;
                }
            }
        }

        /// <summary>
        /// First Load all content of Navigation menu template
        /// </summary>
        private void LoadNavigationMenu()
        {
            //Load NavigationMenu Template
            controlTemplate = GetTemplateChild("BasicNavigationControlTemplateName") as BasicNavigationControlTemplate;

            //add flyout button events
            var closeTemplateButton = controlTemplate.FindByName<Button>("CloseBtn");
            // The template's close button is reused to open and close the flyout, so its icon is
            // replaced with the settings icon.
            closeTemplateButton.ImageSource = ((FontImageSource)Application.Current.Resources["SettingsIconDark"]);
            closeTemplateButton.Clicked += OnFlyoutbtnClicked;

            //Load Toggle Buttons
            ToggleView = controlTemplate.FindByName<QUATEZOToggleView>("QUATEZOToggleViewName");
            ToggleView.ItemTapped += OnQUATEZOToggleViewTapped;

            //TabMenu
            TabMenu = controlTemplate.FindByName<PageTabBarViewTemplate>("TabbarControl");
            TabMenu.ItemTapped += OnTabBarItemTapped;
        }

        /// <summary>
        /// Occurs when the user taps on flyout open button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFlyoutbtnClicked(object sender, EventArgs e)
        {
            // Flips the Shell flyout between open and closed on each click.
            Shell.Current.FlyoutIsPresented = !Shell.Current.FlyoutIsPresented;
        }


        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Once OnTabChange has run, appearing again keeps the existing content. Refresh,
            // toggle and tab taps reload it instead.
            if (!IsLoaded)
            {
                await LoadData();
            }
        }

        private async Task LoadData()
        {
            try
            {
                // Shows the loading state and hides any message before the first tab load. The
                // finally block clears both whether loading succeeds or fails.
                stateLayoutManager.CurrentState = LayoutState.Loading;
                ActivityIndicator.ShowMessage = false;
                await OnTabChange();
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg,true);
                telemetryService.TrackException(ex);
            }
            finally
            {
                stateLayoutManager.CurrentState = LayoutState.None;
                ActivityIndicator.IsBusy = false;
            }
        }

        private async void OnArticleTapped(object sender, Article article)
        {
            if (article.ArticleType == ArticleType.News)
            {
                await NavigateToAsync(new ArticleDetailsPage(article.ArticleId, _associationType));
            }
            else
            {
                // Non-news articles open as videos with the video list and tour that are selected.
                await NavigateToAsync(
                    new VideoDetailPage(
                        article,
                        _associationType == AssociationType.QUATEZO ? QUATEZOVideoArticles : LORVOTIXVideoArticles,
                        _associationType));
            }
        }


        private async void OnTabBarItemTapped(object sender, PageTabEventArgs e)
        {
            // Slot is the tapped item's tab index and must match the cases in OnTabChange (0 to
            // 2).
            _currentTab = e.SmartTabItem.Slot;
            await OnTabChange();
        }

        private async Task OnTabChange()
        {
            // Every tab is hidden first, and only the one that loads is made visible again. If
            // loading throws, no tab stays visible.
            HideAllTabs();
            ActivityIndicator.ShowMessage = false;
            try
            {
                // During pull-to-refresh the RefreshView shows its own spinner, so the page-wide
                // loading state is skipped.
                if (!RefreshView.IsRefreshing)
                {
                    stateLayoutManager.CurrentState = LayoutState.Loading;
                }

                // Values outside 0 to 2 leave every tab hidden. Each case loads before it sets
                // visibility, then logs a screen view such as "QUATEZO/Latest/News" from the enum
                // name and a fixed suffix.
                switch (_currentTab)
                {
                    case 0:
                        await LoadNewsArticles();
                        NewsTemplateName.IsVisible = true;
                        telemetryService.TrackEvent("screenView", "screenName", _associationType + "/Latest/News");
                        break;
                    case 1:
                        await LoadVideoArticles();
                        VideosTemplateName.IsVisible = true;
                        telemetryService.TrackEvent("screenView", "screenName", _associationType + "/Latest/Video");
                        break;
                    case 2:
                        await LoadMyFeed();
                        MyFeedTemplateName.IsVisible = true;
                        telemetryService.TrackEvent("screenView", "screenName", _associationType + "/Latest/MyFeed");
                        break;
                   

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, true);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CurrentState = LayoutState.None;
                // Marked loaded even after an error, so appearing again does not retry
                // automatically. The user has to refresh or switch tabs.
                IsLoaded = true;
            }
        }

        private void HideAllTabs()
        {
            // Resets the indicator margin that the tabs may share before the next tab loads.
            NewsTemplateName.IsVisible = VideosTemplateName.IsVisible = MyFeedTemplateName.IsVisible = false;
            ActivityIndicator.Margin = new Thickness(0, 0, 0, 0);
        }

        private async void OnRefreshing(object sender, EventArgs e)
        {
            CloseErrorPopup();
            // IsRefreshing must be true while OnTabChange runs. The load methods read it to bypass
            // their caches and fetch again.
            RefreshView.IsRefreshing = true;
            await OnTabChange();
            RefreshView.IsRefreshing = false;
        }
        #endregion

        #region Services Functions

        private async Task LoadNewsArticles()
        {
            // The reset flag and association are set on the template before SetNewsData, for
            // cached and fresh data alike.
            NewsTemplateName.ResetNewsArticles = true;
            NewsTemplateName.AssociationType = this._associationType;
            if (_associationType == AssociationType.QUATEZO)
            {
                // Refetches when nothing is cached yet or a pull-to-refresh is running; otherwise
                // the cached response is shown again without a service call.
                if (QUATEZONewsArticles == null || RefreshView.IsRefreshing)
                {
                    var articles = await MediaService.GetNewsArticlesAsync(_associationType);
                    if (articles != null)
                    {                        
                        QUATEZONewsArticles = new NewsArticleResponse();
                        AddArticleAds(articles.NewsResponse.NewsSection.Articles);
                        QUATEZONewsArticles.NewsResponse.NewsSection.Articles = articles.NewsResponse.NewsSection.Articles;
                        // For QUATEZO only the first featured article is kept as featured. The
                        // section list gets ads inserted in place before it is stored.
                        QUATEZONewsArticles.NewsResponse.FeaturedArticles.Add(articles.NewsResponse.FeaturedArticles[0]);
                        NewsTemplateName.SetNewsData(QUATEZONewsArticles, _associationType);
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                    NewsTemplateName.SetNewsData(QUATEZONewsArticles, _associationType);
                }
                
            }
            else
            {
                // Null from the service leaves the previous cache as it was and only shows the
                // empty-data message.
                if (LORVOTIXNewsArticles == null || RefreshView.IsRefreshing)
                {
                    var articles = await MediaService.GetNewsArticlesAsync(_associationType);
                    if (articles != null)
                    {                        
                        LORVOTIXNewsArticles = new NewsArticleResponse();
                        // For LORVOTIX the first featured article stays featured and the remaining
                        // featured articles are placed before the section articles. For example, 3
                        // featured and 10 section articles give 1 featured and a 12-item list,
                        // before ads are added.
                        var mergedArticles = articles.NewsResponse.FeaturedArticles
                            .Skip(1)
                            .ToList();
                        mergedArticles.AddRange(articles.NewsResponse.NewsSection.Articles);
                        AddArticleAds(mergedArticles);
                        LORVOTIXNewsArticles.NewsResponse.NewsSection.Articles = mergedArticles;
                        LORVOTIXNewsArticles.NewsResponse.FeaturedArticles.Add(articles.NewsResponse.FeaturedArticles[0]);
                        NewsTemplateName.SetNewsData(LORVOTIXNewsArticles, _associationType);
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                    NewsTemplateName.SetNewsData(LORVOTIXNewsArticles, _associationType);
                }
            }
        }

        private void AddArticleAds(List<Article> articles)
        {
            // Reads the ad switch for the current association from the app-wide settings. When it
            // is off the list is left as it was.
            var showAds = _associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Ads.ShowAds : App.JointAppSettingsContent.LORVOTIX.Ads.ShowAds;
            if(!showAds)
            {
                return;
            }
            // Counts ads already inserted, so each position is moved past them. The loop bound
            // reads articles.Count, which grows with each insert.
            int incremetalCount = 0;
            // Puts one ad after every six original articles. For 14 articles: i=6 inserts at 6
            // (count 15); i=12 inserts at 13 (count 16); i=18 stops. Ads land at 6 and 13. A list
            // of 6 or fewer gets none.
            for(int i = 6; i < articles.Count; i += 6)
            {
                var actualIndex = i + incremetalCount;
                // Insert accepts an index equal to Count, so an ad can land at the very end. The
                // break prevents an index past the end.
                if(actualIndex > articles.Count)
                {
                    break;
                }

                // A placeholder article with only HasAds set, which the templates can render as an
                // ad. The list is changed in place, so callers see the ads in their own list.
                articles.Insert(actualIndex, new Article
                {
                    HasAds = showAds
                });
                incremetalCount ++;
            }
        }

        private async Task LoadVideoArticles()
        {
            VideosTemplateName.ResetVideoArticles = true;
            VideosTemplateName.AssociationType = this._associationType;
            if (_associationType == AssociationType.QUATEZO)
            {
                if (QUATEZOVideoArticles == null || RefreshView.IsRefreshing)
                {
                    // QUATEZO asks for videos by association only; its featured video is copied as
                    // it is. Ads go into the first channel's videos.
                    var articles = await MediaService.GetVideoArticlesByChannel(_associationType);
                    if (articles != null)
                    {
                        QUATEZOVideoArticles = new QUATEZOVideoArticleResponse();
                        QUATEZOVideoArticles.AdvertUri = articles.AdvertUri;
                        QUATEZOVideoArticles.VideoContent.FeaturedVideoArticle = articles.VideoContent.FeaturedVideoArticle;
                        AddArticleAds(articles.VideoContent.VideoChannels.FirstOrDefault().Videos); 
                        QUATEZOVideoArticles.VideoContent.VideoChannels = articles.VideoContent.VideoChannels;                       
                        VideosTemplateName.SetVideosData(QUATEZOVideoArticles);
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                    VideosTemplateName.SetVideosData(QUATEZOVideoArticles);
                }
            }
            else
            {
                if (LORVOTIXVideoArticles == null || RefreshView.IsRefreshing)
                {
                    // LORVOTIX asks for the "Latest" channel. The response holds a list of
                    // featured videos, and only the first one is kept. Ads go into the first
                    // channel's videos, which the load-more handler later opens at index 0.
                    var articles = await MediaService.GetVideoArticlesByChannel("Latest", _associationType);
                    if (articles != null)
                    {
                        LORVOTIXVideoArticles = new QUATEZOVideoArticleResponse();
                        LORVOTIXVideoArticles.VideoContent.FeaturedVideoArticle = articles.VideoContent.FeaturedVideoArticle[0];
                        AddArticleAds(articles.VideoContent.VideoChannels[0].Videos);
                        LORVOTIXVideoArticles.VideoContent.VideoChannels = articles.VideoContent.VideoChannels;                        
                        VideosTemplateName.SetLORVOTIXVideosData(LORVOTIXVideoArticles);
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                    VideosTemplateName.SetLORVOTIXVideosData(LORVOTIXVideoArticles);
                }
            }
        }

        private async Task LoadMyFeed()
        {
            // Resets the indicator here as well, because the customize-feed message also calls
            // this method, outside OnTabChange.
            ActivityIndicator.ShowMessage = false;
            ActivityIndicator.IsBusy = true;

            try
            {
                MyFeedTemplateName.AssociationType = this._associationType;

                if (_associationType == AssociationType.QUATEZO)
                {
                    // Favourite players and tournaments are read for the current association. If
                    // both are empty, the no-favourites message and the customize button are
                    // shown.
                    var playerIDs =  FavouriteService.GetFavoritePlayersList(_associationType);                    

                    var tournaments = FavouriteService.GetFavoriteTournamentsList(_associationType);

                    //Check for no favourites
                    if (playerIDs.Count == 0 && tournaments.Count == 0)
                    {
                        ActivityIndicator.ShowMessage = true;
                        ActivityIndicator.Message = AppResources.MyFeedNoMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        MyFeedTemplateName.ShowCustomizedFeedButton = true;
                        return;
                    }
                    // Player news for QUATEZO and LORVOTIX uses different service methods, while
                    // tournament news uses the same one. Each ID's request runs at the same time,
                    // and WhenAll waits for all of them; one failure reaches the catch below.
                    var playerArticles = await Task.WhenAll(playerIDs.Select(MediaService.GetPlayerNewsAsync));
                    var tournamentArticles = await Task.WhenAll(tournaments.Select(MediaService.GetTournamentsNewsAsync));

                    // Joins the per-player and per-tournament result lists. Null results are
                    // skipped when the lists are flattened into Articles.
                    var items = playerArticles.Concat(tournamentArticles);
                    if (items.Count() > 0)
                    {
                        var Articles = new List<Article>();
                        foreach (var item in items)
                        {
                            if (item != null)
                                Articles.AddRange(item);
                        };
                        //Sort and take latest 24 results
                        Articles = Articles.OrderByDescending(arg => arg.ArticleDate).Take(24).ToList();
                        // Favourites with no news end up here after sorting newest first and
                        // keeping 24. That shows a separate empty-articles message.
                        if(Articles.Count == 0)
                        {
                            ActivityIndicator.ShowMessage = true;
                            ActivityIndicator.Message = AppResources.ArtleEmptyMsg;
                            ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                            MyFeedTemplateName.ShowCustomizedFeedButton = true;
                            return;
                        }
                        // Ads are added after the cut to 24, so the list can grow beyond it. 24
                        // articles get ads at 6, 13, 20 and 27, making 28 items.
                        AddArticleAds(Articles);
                        MyFeedQUATEZOArticles = Articles;
                        MyFeedTemplateName.SetMyFeedData(Articles, this._associationType);
                    }
                    else
                    {
                        //No Data
                        ActivityIndicator.ShowMessage = true;
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        MyFeedTemplateName.ShowCustomizedFeedButton = true;
                        return;
                    }
 
                }

                else
                {
                    var playerIDs = FavouriteService.GetFavoritePlayersList(_associationType);
                    var tournaments = FavouriteService.GetFavoriteTournamentsList(_associationType);

                    //Check for no favourites
                    if (playerIDs.Count == 0 && tournaments.Count == 0)
                    {
                        ActivityIndicator.ShowMessage = true;
                        ActivityIndicator.Message = AppResources.MyFeedNoMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        MyFeedTemplateName.ShowCustomizedFeedButton = true;
                        return;
                    }
                    // Same flow as the QUATEZO branch, but with the LORVOTIX player-news call and
                    // the LORVOTIX feed field.
                    var playerArticles = await Task.WhenAll(playerIDs.Select(MediaService.GetLORVOTIXPlayerNewsAsync));
                    var tournamentArticles = await Task.WhenAll(tournaments.Select(MediaService.GetTournamentsNewsAsync));

                    var items = playerArticles.Concat(tournamentArticles);
                    if (items.Count() > 0)
                    {
                        var Articles = new List<Article>();
                        foreach (var item in items)
                        {
                            if (item != null)
                                Articles.AddRange(item);
                        };
                        //Sort and take latest 24 results
                        Articles = Articles.OrderByDescending(arg => arg.ArticleDate).Take(24).ToList();
                        if (Articles.Count == 0)
                        {
                            ActivityIndicator.ShowMessage = true;
                            ActivityIndicator.Message = AppResources.ArtleEmptyMsg;
                            ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                            MyFeedTemplateName.ShowCustomizedFeedButton = true;
                            return;
                        }

                        AddArticleAds(Articles);
                        MyFeedLORVOTIXArticles = Articles;
                        MyFeedTemplateName.SetMyFeedData(Articles, this._associationType);
                    }
                    else
                    {
                        //No Data
                        ActivityIndicator.ShowMessage = true;
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        MyFeedTemplateName.ShowCustomizedFeedButton = true;
                        return;
                    }
                    

                }
            }
            catch (Exception ex)
            {
                // Feed errors are handled here and not passed to OnTabChange's catch, so that
                // handler's popup is not raised for them. The popup's last argument differs from
                // the one used there.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
            }
        }


        private async void OnCustomizeFeedTapped(object sender, EventArgs e)
        {
            // The FavouritePage flow may send "MyFeed" after favourites change; the feed is then
            // reloaded in place without going through OnTabChange.
            MessagingCenter.Subscribe<String>(this, "MyFeed", async (player) =>
            {
                await LoadMyFeed();
            });

            var searchParams = new PlayerSearchNP
            {
                ShowSelectPlayerBtn = false,
                Player = true,
                HasBlockPlayerSelected = true,
                ShowHeader = true,
                AssociationType = this._associationType
            };
            // Opens the favourites picker as a popup, limited to players of the current
            // association, with its own header and the select button hidden.
            await PopupNavigation.Instance.PushAsync(new FavouritePage(searchParams), true);
        }

        private async void OnQUATEZOToggleViewTapped(object sender, PageTabEventArgs e)
        {
            // Ignores toggles until the constructor has chosen a tab.
            if (_currentTab == -1) return;
            // The item key is compared without regard to case. Any key other than "QUATEZO"
            // selects LORVOTIX, and the template is updated along with the page field.
            if (String.Compare(e.SmartTabItem.Key, "QUATEZO", ignoreCase: true) == 0)
            {
                controlTemplate.CurrentAssociationType = _associationType = AssociationType.QUATEZO;
                await OnTabChange();
            }
            else
            {
                controlTemplate.CurrentAssociationType = _associationType = AssociationType.LORVOTIX;
                await OnTabChange();
            }
            // Logged after the reload finishes, using the raw item key.
            telemetryService.TrackEvent("screenView", "toggle", e.SmartTabItem.Key + "/Media");
        }

        #endregion

        #region  : HANDLE LOADMORE ACTIONS :

        private async void NewsOnLoadMoreTapped(object sender, EventArgs e)
        {
            // Passes the cached news response for the current association. It is null if that
            // association never loaded.
            if (_associationType == AssociationType.QUATEZO)
            {
                await NavigateToAsync(new NewsDetailPage(QUATEZONewsArticles, AssociationType.QUATEZO));
            }
            else
            {
                await NavigateToAsync(new NewsDetailPage(LORVOTIXNewsArticles, AssociationType.LORVOTIX));
            }
        }
        private async void VideosOnLoadMoreTapped(object sender, EventArgs e)
        {
            if (_associationType == AssociationType.QUATEZO)
            {
                // Load more opens the first video of the first channel, with the cached response
                // as the list. The channel lists already contain ad placeholders at this point.
                await NavigateToAsync(
                    new VideoDetailPage(
                        QUATEZOVideoArticles.VideoContent.VideoChannels[0].Videos[0],
                        QUATEZOVideoArticles,
                        AssociationType.QUATEZO));
            }
            else
            {
                await NavigateToAsync(
                    new VideoDetailPage(
                        LORVOTIXVideoArticles.VideoContent.VideoChannels[0].Videos[0],
                        LORVOTIXVideoArticles,
                        AssociationType.LORVOTIX));
            }
        }

        /// <summary>
        /// Unlike OnArticleTapped, this always opens the video page, whatever the article's type.
        /// </summary>
        private async void OnVideosArticleButtonTapped(object sender, Article article)
        {
            if (_associationType == AssociationType.QUATEZO)
            {
                await NavigateToAsync(
                new VideoDetailPage(
                    article,
                    QUATEZOVideoArticles,
                    AssociationType.QUATEZO));
            }
            else
            {
                await NavigateToAsync(
                    new VideoDetailPage(
                        article,
                        LORVOTIXVideoArticles,
                        AssociationType.LORVOTIX));
            }
        }

        #endregion

        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            // A right swipe moves one tab left and a left swipe moves one tab right, within 0 to
            // 2. Only the field and the tab bar's selected index change here.
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    if (_currentTab != 0)
                    {
                        // The field is changed first, and the new value is then given to the tab
                        // bar.
                        TabMenu.SelectedItemIndex = --_currentTab;
                    }
                    break;
                case SwipeDirection.Left:
                    if (_currentTab != 2)
                    {
                        TabMenu.SelectedItemIndex = ++_currentTab;
                    }
                    break;
            }

        }
    }
}
