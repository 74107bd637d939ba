/*
 * Shows a list of news articles and lets the user switch between the latest articles handed in by
 * the caller and articles fetched by tag. When the control template is applied, the header filter
 * control and back button are wired up. Each time the page appears, the filter menu is rebuilt,
 * starting with a fixed "Latest" entry with Id 1; tag entries are added only for the default
 * association type. Picking a menu entry either restores the articles given to the constructor or
 * loads that tag's articles from the media service. Tapping an article opens its detail page with
 * the same association type.
 */
using SelriTra.Features.Media.Models;
using SelriTra.Features.Media.Services;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Media
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsDetailPage
    {
        private SelriTra.Controls.FilterTextHeaderControl NavFilterControl;
        private AssociationType _associationType;
        /// <summary>
        /// Id of the selected menu entry. It is 0 until the first selection, so even picking
        /// "Latest" (Id 1) the first time is not skipped as a repeat.
        /// </summary>
        int CurrentMenuItem;
        /// <summary>
        /// The control that raised the last menu selection; it is reused when the menu change
        /// handler runs with a null sender.
        /// </summary>
        SelriTra.Controls.FilterTextHeaderControl filtercontrol;
        private Button BackIcon;
        private Headers.NavigationMenuControlTemplate controlTemplate;
        /// <summary>
        /// Kept so that choosing "Latest" again can restore these articles without another request.
        /// </summary>
        private NewsArticleResponse _newsArticleResponse;
        private readonly IMediaService MediaService;

        private Xamarin.CommunityToolkit.ObjectModel.ObservableRangeCollection<SelriTra.Models.QUATEZOCheckMenuItem> navMenuItems;
        public NewsDetailPage()
        {
            InitializeComponent();
            MediaService = ServiceLocator.Instance.Resolve<IMediaService>();
        }

        /// <summary>
        /// Relies on controlTemplate and NavFilterControl already being set by LoadNavigationMenu
        /// through OnApplyTemplate during the chained constructor; if the template is not applied
        /// by then, both are still null here.
        /// </summary>
        public NewsDetailPage(NewsArticleResponse newsArticleResponse, AssociationType associationType)
            : this()
        {
            _newsArticleResponse = newsArticleResponse;
            NewsDetailList.ItemsSource = newsArticleResponse.NewsResponse.NewsSection.Articles;      
             // The chained assignment stores the association type in the field and passes the same
             // value to the template.
             controlTemplate.CurrentAssociationType= this._associationType = associationType;
            if (_associationType == AssociationType.LORVOTIX)
            {
                NavFilterControl.DisbableMenuClick = true;
            }
        }
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }
        private void LoadNavigationMenu()
        {
            // Each later lookup goes through this template, so this cast must succeed for the rest
            // of the method to run.
            controlTemplate = GetTemplateChild("NavigationMenuControlTemplateName") as Headers.NavigationMenuControlTemplate;
            NavFilterControl = controlTemplate.FindByName<SelriTra.Controls.FilterTextHeaderControl>("NavFilterControl");
            NavFilterControl.filterPopupTheme = SelriTra.Controls.FilterPopupTheme.DefaultCenter;
            NavFilterControl.FilterHeaderTitle = Features.Localization.AppResources.News;
            NavFilterControl.FilterValue = Features.Localization.AppResources.LatestNews;
            BackIcon = controlTemplate.FindByName<Button>("CloseBtn") as Button;
            BackIcon.Clicked += OnBackIconClicked;
            NavFilterControl.FilterControlSelectedTapped += NavFilterControl_FilterControlSelectedTapped;
            controlTemplate.BackBtnIconSource = Xamarin.Forms.Application.Current.Resources["BackArrowIconDark"] as Xamarin.Forms.FontImageSource;

            // The display size is in pixels, so dividing by density gives device-independent
            // units.
            var mainDisplayInfo = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
            var height = mainDisplayInfo.Height / mainDisplayInfo.Density;
            // Integer division sets the popup list to about half the screen height: for 2400 px at
            // density 3, height is 800 and ListHeight is 800 - 400 = 400.
            NavFilterControl.ListHeight = (int)height - (int)height / 2;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the menu collection is replaced each time rather than
            // added to.
            GetNewsMenu();
            telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/Latest/NewsDeatils");
        }

        private void NavFilterControl_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            OnMenuItemChange(sender);
        }

        private async void OnBackIconClicked(object sender, EventArgs e)
        {
            await OnBackPress();
        }

        /// <summary>
        /// A repeat selection of the current Id only refreshes the header text. Any other selection
        /// hides an earlier empty message, then restores or fetches articles. Exceptions are
        /// reported to telemetry instead of escaping the event handler.
        /// </summary>
        private void OnMenuItemChange(object sender)
        {
            try
            {
                if (sender != null)
                {
                    filtercontrol = sender as SelriTra.Controls.FilterTextHeaderControl;
                    NavFilterControl.FilterValue = filtercontrol.SelectedItem.Title;
                    if (CurrentMenuItem == filtercontrol.SelectedItem.Id)
                    {
                        return;
                    }
                }
                ActivityIndicator.ShowMessage = false;
                CurrentMenuItem = filtercontrol.SelectedItem.Id;
                if (CurrentMenuItem == 1)
                {
                    NewsDetailList.ItemsSource = _newsArticleResponse.NewsResponse.NewsSection.Articles;
                }
                else
                {
                    GetNewsByTagId(filtercontrol.SelectedItem.Key);
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        async void GetNewsMenu()
        {
            // The collection is assigned to the control before the tag entries are added
            // asynchronously; because it raises change notifications, the entries added later
            // still show up.
            navMenuItems = new Xamarin.CommunityToolkit.ObjectModel.ObservableRangeCollection< QUATEZOCheckMenuItem>();
            navMenuItems.Add(new QUATEZOCheckMenuItem()
            {
                Title = Features.Localization.AppResources.Latest,
                Id = 1,
                Key="Latest"
            });
            NavFilterControl.ItemsSource = navMenuItems;
            // Compares against the enum's zero value, so only that association type gets tag
            // entries; all others keep just "Latest".
            if(this._associationType == 0)
            {
                try
                {
                    List <Tag> menuItems = await MediaService.GetAvailableNewsMenu(_associationType);
                    if (menuItems != null && menuItems.Any())
                    {
                        // Tag entries are numbered after "Latest": three tags get Ids 2, 3 and 4,
                        // and each keeps its tag Id as Key for GetNewsByTagId.
                        int itemId = 2;
                        menuItems.ForEach(menuItem =>
                        {
                            navMenuItems.Add(new QUATEZOCheckMenuItem()
                            {
                                Title = menuItem.Name,
                                Id = itemId++,
                                Key = menuItem.Id
                            });
                        });
                        return;
                    }

                    // Reached only when the service returns no tags, which leaves "Latest" as the
                    // only choice. An exception skips this step and leaves the menu as it is.
                    NavFilterControl.DisbableMenuClick = true;
                }
                catch (Exception)
                {
                }
            }
        }

        private async void GetNewsByTagId(string tagId)
        {
            // Captures the selection this request belongs to. If the user picks another entry
            // while the call is pending, the late response or failure is dropped instead of
            // replacing the newer list.
            var requestedMenuItem = CurrentMenuItem;
            try
            {              
                var response = await MediaService.GetNewsByTag(tagId, _associationType);
                if (requestedMenuItem != CurrentMenuItem)
                {
                    return;
                }
                // A missing response, NewsResponse or NewsSection, or an empty article list, leads
                // to the empty-state message.
                if (response?.NewsResponse?.NewsSection != null && response != null && response.NewsResponse?.NewsSection.Articles.Count > 0)
                {
                    NewsDetailList.ItemsSource = response.NewsResponse.NewsSection.Articles;
                   telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/Latest/NewsDeatils/{NavFilterControl?.SelectedItem?.Title}");
                }
                else
                {
                    ShowInformationMsg();
                }
            }
            catch (Exception)
            {
                if (requestedMenuItem == CurrentMenuItem)
                {
                    ShowInformationMsg();
                }
            }
        }

        /// <summary>
        /// Clears the list and shows the localized empty message. OnMenuItemChange hides the
        /// message again before the next load.
        /// </summary>
        private void ShowInformationMsg()
        {
            NewsDetailList.ItemsSource = null;
            ActivityIndicator.ShowMessage = true;
            ActivityIndicator.MessageType = MessageTypes.InformationMsg;
            ActivityIndicator.Message = Features.Localization.AppResources.EmptyMsg;
        }
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The tapped item's parameter must be an Article; any other value makes the cast null,
            // and nothing happens.
            var article = (e as TappedEventArgs).Parameter as Article;
            if (article != null)
            {
                await NavigateToAsync(new ArticleDetailsPage(article.ArticleId, _associationType));
            }
        }
        private async void OnArticleTapped(object sender, Article article)
        {
            await NavigateToAsync(new ArticleDetailsPage(article.ArticleId, _associationType));
        }
    }
}
