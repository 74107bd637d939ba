/*
 * Builds and shows a "More" menu of links that switches between two associations, QUATEZO and
 * LORVOTIX. The constructor builds both link lists once into a dictionary keyed by enum name. The
 * associationType field then decides which list is bound to MoreCollectionView, which social icons
 * show and which URLs and pages the taps use. The type changes through the template's toggle or
 * through the "UpdateAssociationType" message, and both paths end in OnQUATEZOToggleViewTapped.
 * Tapping a row branches on its link type to open an external browser, push an internal page or
 * show the favourites popup.
 */
using SelriTra.Controls;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Features.Player.Models;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace SelriTra.Features.More
{
    using Shell = Xamarin.Forms.Shell;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MorePage : ContentBasePage
    {
        /// <summary>
        /// Holds the two prebuilt menus, keyed by the association enum name. It is filled once in
        /// GenerateMoreMenus and only read afterwards.
        /// </summary>
        Dictionary<string, List<QUATEZOMoreLink>>
            ZALTAVANMoreMenuDictionary;

        /// <summary>
        /// The association whose menu, icons and URLs are currently shown. Every handler reads this
        /// field rather than the global config, so it is kept in step with
        /// controlTemplate.CurrentAssociationType wherever either changes.
        /// </summary>
        AssociationType associationType;
        /// <summary>
        /// Assigned in LoadNavigationMenu from the applied control template, and null until then.
        /// </summary>
        BasicNavigationControlTemplate controlTemplate;
        /// <summary>
        /// The association toggle found inside the template. UpdateAssociationType writes its
        /// SelectedItemIndex so that a change made elsewhere shows on the control.
        /// </summary>
        public QUATEZOToggleView ToggleView { get; private set; }

        public MorePage() : base()
        {
            InitializeComponent();
            // controlTemplate is only assigned in LoadNavigationMenu, which is reached from
            // OnApplyTemplate, so this line depends on the template having been applied during
            // InitializeComponent. The stored integer is used as the enum value here and as the
            // toggle index on the next line, so the enum order and the toggle order have to match.
            associationType = controlTemplate.CurrentAssociationType = (AssociationType)AppConfig.CurrectAssociatationType;
            controlTemplate.SelectedToggleIndex = AppConfig.CurrectAssociatationType;
            // The dictionary must exist before GenerateMoreMenus adds to it.
            // OnQUATEZOToggleViewTapped ignores taps while it is still null.
            ZALTAVANMoreMenuDictionary = new Dictionary<string, List<QUATEZOMoreLink>>();
            GenerateMoreMenus();
            // Other pages can broadcast a tab change. The handler only acts when the global
            // setting differs from this page's associationType.
            MessagingCenter.Subscribe<PageTabEventArgs>(this, "UpdateAssociationType",
                (evntargs) => UpdateAssociationType(evntargs));
        }
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();         
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            // Finds the template part by name, then finds the close button and the toggle inside
            // it and wires their handlers.
            controlTemplate = GetTemplateChild("BasicNavigationControlTemplateName") as BasicNavigationControlTemplate;
            var navMenuBtn = controlTemplate.FindByName<Button>("CloseBtn");
            // The close button is reused as a flyout button and shows the settings icon.
            navMenuBtn.ImageSource = (Application.Current.Resources["SettingsIconDark"] as FontImageSource);
            navMenuBtn.Clicked += OnFlyoutbtnClicked;
            ToggleView = controlTemplate.FindByName<QUATEZOToggleView>("QUATEZOToggleViewName");
            ToggleView.ItemTapped += OnQUATEZOToggleViewTapped;

        }
        void OnFlyoutbtnClicked(object sender, EventArgs e)
        {
            // Inverts the current state, so the one button both opens and closes the Shell flyout.
            Shell.Current.FlyoutIsPresented = !Shell.Current.FlyoutIsPresented;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            SetSocialImage();

            // The list is rebound each time the page shows because OnDisappearing clears it. The
            // two literal keys match the enum names used to fill the dictionary.
            if (associationType == AssociationType.QUATEZO)
                MoreCollectionView.ItemsSource = ZALTAVANMoreMenuDictionary["QUATEZO"];
            else
                MoreCollectionView.ItemsSource = ZALTAVANMoreMenuDictionary["LORVOTIX"];
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The list view is unbound while the page is hidden, and OnAppearing restores the list
            // for the current association.
            MoreCollectionView.ItemsSource = null;
        }

        void UpdateAssociationType(PageTabEventArgs e)
        {
            // Acts only when the global setting has moved away from this page's type, for example
            // when another page switched to LORVOTIX while this one still shows QUATEZO.
            if (this.associationType != (AssociationType)AppConfig.CurrectAssociatationType)
            {
                // Reuses the toggle handler, which sets the type from e's key, and then moves the
                // toggle so the control matches without a tap.
                OnQUATEZOToggleViewTapped(null, e);
                // Index 0 is QUATEZO and 1 is LORVOTIX, matching the toggle's item order.
                if (this.associationType == AssociationType.QUATEZO)
                    ToggleView.SelectedItemIndex = 0;
                else
                    ToggleView.SelectedItemIndex = 1;
            }
        }

        void SetSocialImage()
        {
            // QUATEZO uses the Dark icon variants and LORVOTIX the plain ones. This matches the
            // arrow icons chosen for each menu in GenerateMoreMenus.
            if (associationType == AssociationType.QUATEZO)
            {
                FacebookBtn.ImageSource = (Application.Current.Resources["FacebookIconDark"] as FontImageSource);
                InstagramBtn.ImageSource = (Application.Current.Resources["InstagramIconDark"] as FontImageSource);
                YoutubeBtn.ImageSource = (Application.Current.Resources["YoutubeIconDark"] as FontImageSource);
                TwitterBtn.ImageSource = (Application.Current.Resources["TwitterIconDark"] as FontImageSource);
            }
            else
            {
                FacebookBtn.ImageSource = (Application.Current.Resources["FacebookIcon"] as FontImageSource);
                InstagramBtn.ImageSource = (Application.Current.Resources["InstagramIcon"] as FontImageSource);
                YoutubeBtn.ImageSource = (Application.Current.Resources["YoutubeIcon"] as FontImageSource);
                TwitterBtn.ImageSource = (Application.Current.Resources["TwitterIcon"] as FontImageSource);
            }
        }

        void GenerateMoreMenus()
        {
            // The order of the Add calls is the display order. The QUATEZO list gets 10 entries,
            // or 11 when its serves URL is set, and the LORVOTIX list gets 8. Dictionary.Add
            // throws on a duplicate key, so this method runs once per page, from the constructor.
            var quatezoMoreMenu = new List<QUATEZOMoreLink>();
            var lorvotixMoreMenu = new List<QUATEZOMoreLink>();

            // For PopUp links the tap handler opens the favourites popup directly and does not
            // read PageNameOrUri.
            var favPlayers = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIconDark"],
                Title = AppResources.FavouriteTourText,
                LinkType = Enums.Models.QUATEZOLinkType.PopUp,
                PageNameOrUri = "FavouritePlayersPageKey"
            };

            // This points at the same page key as the QUATEZO entry; the association passed when
            // the popup opens decides whose favourites are shown.
            var lorvotixFavPlayers = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIcon"],
                Title = AppResources.FavouriteLORVOTIXText,
                LinkType = Enums.Models.QUATEZOLinkType.PopUp,
                PageNameOrUri = "FavouritePlayersPageKey"
            };

            quatezoMoreMenu.Add(favPlayers);
            lorvotixMoreMenu.Add(lorvotixFavPlayers);

            // Internal links carry a page key that GetPage turns into a page. The key has to match
            // one of its cases, or a tap opens the feedback page instead.
            var tennisTvMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIconDark"],
                Title = AppResources.ChallengerTVText,
                LinkType = Enums.Models.QUATEZOLinkType.Internal,
                PageNameOrUri = "ChallengerTvPageKey"
            };

            quatezoMoreMenu.Add(tennisTvMoreLink);

            var head2HeadMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIconDark"],
                Title = AppResources.Head2Head,
                LinkType = Enums.Models.QUATEZOLinkType.Internal,
                PageNameOrUri = "Head2HeadPageKey"
            };

            quatezoMoreMenu.Add(head2HeadMoreLink);

            // Uses the same page key as the QUATEZO entry; GetPage passes the association current
            // at tap time, so one key serves both menus.
            var wtahead2HeadMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIcon"],
                Title = AppResources.Head2Head,
                LinkType = Enums.Models.QUATEZOLinkType.Internal,
                PageNameOrUri = "Head2HeadPageKey"
            };

            lorvotixMoreMenu.Add(wtahead2HeadMoreLink);



            var quatezoServesMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.QUATEZOServesText,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.QUATEZO.AppUrls.QUATEZOServesUrl
            };

            // The serves entry is added only when its URL is non-blank. Other external entries are
            // added even with an empty URL, and tapping those does nothing because the tap handler
            // skips empty URIs.
            if (!String.IsNullOrWhiteSpace(App.JointAppSettingsContent.QUATEZO.AppUrls.QUATEZOServesUrl)) {
                quatezoMoreMenu.Add(quatezoServesMoreLink);
            }
            // Each association's newsletter entry reads its own settings section, QUATEZO here and
            // LORVOTIX below.
            var newslettersMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.NewsLettersText,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.QUATEZO.AppUrls.NewsletterUrl
            };
            quatezoMoreMenu.Add(newslettersMoreLink);



            var wtanewslettersMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["LORVOTIXExternalIconDark"],
                Title = AppResources.NewsLettersText,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.LORVOTIX.AppUrls.NewsletterUrl
            };

            lorvotixMoreMenu.Add(wtanewslettersMoreLink);



            // Picks the English URL only when the language is exactly "en" and the Es variant
            // otherwise. string.Equals is ordinal and case-sensitive, so "EN" would also get the
            // Es URL.
            var statsMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.Stats,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.CurrentSettings.CurrentLanguage.Equals("en") ? App.CurrentSettings.StatsUrl : App.CurrentSettings.StatsUrlEs
            };

            quatezoMoreMenu.Add(statsMoreLink);

            var wtastatsMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["LORVOTIXExternalIconDark"],
                Title = AppResources.Stats,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                 PageNameOrUri = App.CurrentSettings.CurrentLanguage.Equals("en") ? App.CurrentSettings.LORVOTIXStatsUrl : App.CurrentSettings.LORVOTIXStatsUrl
            };

            lorvotixMoreMenu.Add(wtastatsMoreLink);

            // The Tennis TV entries store a URL, but the tap handler matches them by title and
            // calls LaunchTV rather than opening this URL in the browser.
            var quatezoTennisTvLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.QUATEZOTennisTV,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.QUATEZO.AppUrls.TennisTvUrl
            };

            quatezoMoreMenu.Add(quatezoTennisTvLink);


            // The LORVOTIX TV link is platform specific, choosing the iOS URI on iOS and the
            // Android URI everywhere else.
            var lorvotixTennisTvLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["LORVOTIXExternalIconDark"],
                Title = AppResources.LORVOTIXTennisTvText,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = Device.RuntimePlatform == Device.iOS ? App.JointAppSettingsContent.LORVOTIX.AppUrls.TennisTvIosUri : App.JointAppSettingsContent.LORVOTIX.AppUrls.TennisTvAndroidUri
            };

            lorvotixMoreMenu.Add(lorvotixTennisTvLink);


            var quatezoTennisRadioLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.QUATEZOTennisRadio,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.QUATEZO.AppUrls.TennisRadioUrl
            };

            quatezoMoreMenu.Add(quatezoTennisRadioLink);

            // The shop entries differ only in the settings section they read and their icon.
            var atpshopLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.Shop,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.QUATEZO.AppUrls.ShopUrl
            };

            quatezoMoreMenu.Add(atpshopLink);

            var wtashopLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["LORVOTIXExternalIconDark"],
                Title = AppResources.Shop,
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.LORVOTIX.AppUrls.ShopUrl
            };

            lorvotixMoreMenu.Add(wtashopLink);

            // The title is a fixed literal rather than a localized resource, so it reads the same
            // in every language.
            var selriTraLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = "SelriTra.com",
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.CurrentSettings.CurrentLanguage.Equals("en") ? App.CurrentSettings.SelriTraUrl : App.CurrentSettings.SelriTraUrlEs
            };

            quatezoMoreMenu.Add(selriTraLink);

            var lorvotixTourLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["LORVOTIXExternalIconDark"],
                Title = "LORVOTIXTennis.com",
                LinkType = Enums.Models.QUATEZOLinkType.External,
                PageNameOrUri = App.CurrentSettings.CurrentLanguage.Equals("en") ? App.CurrentSettings.LORVOTIXTourUrl : App.CurrentSettings.LORVOTIXTourUrlEs
            };

            lorvotixMoreMenu.Add(lorvotixTourLink);

            // The partners page key is shared by both menus, and GetPage passes the current
            // association to the page.
            var partnersMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIconDark"],
                Title = AppResources.Partners,
                LinkType = Enums.Models.QUATEZOLinkType.Internal,
                PageNameOrUri = "PartnersPageKey"
            };

            quatezoMoreMenu.Add(partnersMoreLink);

            var wtapartnersMoreLink = new QUATEZOMoreLink()
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIcon"],
                Title = AppResources.Partners,
                LinkType = Enums.Models.QUATEZOLinkType.Internal,
                PageNameOrUri = "PartnersPageKey"
            };
            lorvotixMoreMenu.Add(wtapartnersMoreLink);

            // The keys come from the enum names, so they must stay equal to the literal "QUATEZO"
            // and "LORVOTIX" used in the lookups elsewhere.
            ZALTAVANMoreMenuDictionary.Add(AssociationType.QUATEZO.ToString(), quatezoMoreMenu);
            ZALTAVANMoreMenuDictionary.Add(AssociationType.LORVOTIX.ToString(), lorvotixMoreMenu);
            // Records the screen view when the menus are built, which happens once per page
            // instance and not on each OnAppearing.
            telemetryService.TrackEvent("screenView", "screenName", "More");
        }
        Page GetPage(string PageNameOrUri)
        {
            // Head2Head and Partners receive the association current at the moment of the tap, so
            // the same key opens a page for whichever menu is showing.
            switch (PageNameOrUri)
            {
                case "Head2HeadPageKey":
                    return new Head2Head.Head2HeadPage(associationType);

                case "PartnersPageKey":
                    return new Partners.PartnersPage(associationType);
                case "ChallengerTvPageKey":
                    return new ChallengerTV.ChallengerTVPage();
                // Any other key reaches this default, and so does null, because a switch on a null
                // string falls through to default.
                default:
                    // navigate to Feedback page
                    return new Feedback.FeedbackPage();              
            }
        }

        private async void OnItemSelectedTapped(object sender, EventArgs e)
        {
            // Rows whose BindingContext is not a QUATEZOMoreLink are ignored.
            if ((sender as QUATEZOMoreLinkTemplate).BindingContext is QUATEZOMoreLink moreLink)
            {
                switch (moreLink.LinkType)
                {
                    case Enums.Models.QUATEZOLinkType.External:
                        // The TV rows are recognized by their localized title and opened through
                        // LaunchTV with the current association. Any row whose title equals either
                        // string would take this path too.
                        if (moreLink.Title.Equals(AppResources.QUATEZOTennisTV) || moreLink.Title.Equals(AppResources.LORVOTIXTennisTvText))
                            await LaunchTV(associationType);
                        else
                        {
                            // Entries built from missing settings URLs end up here with empty text
                            // and are skipped silently.
                            if (!string.IsNullOrEmpty(moreLink.PageNameOrUri))
                            {
                                var externalUri = moreLink.PageNameOrUri;
                                var browserOptions = new BrowserLaunchOptions()
                                {
                                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                                    TitleMode = BrowserTitleMode.Show,
                                    PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                                    PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                                };
                                await Browser.OpenAsync(externalUri, browserOptions);
                            }
                        }
                        break;
                    case Enums.Models.QUATEZOLinkType.Internal:
                        // The page is constructed before the duplicate check, so it is built even
                        // when it is not pushed.
                        var page = GetPage(moreLink.PageNameOrUri);

                        // Skips the push when the top of the navigation stack is already a page of
                        // the same type, so repeated taps don't stack duplicates. If the stack or
                        // the top page is null, the comparison is unequal and the push goes ahead.
                        if (Application.Current.MainPage.Navigation?.NavigationStack?.LastOrDefault()?.GetType() != page.GetType())
                            await Shell.Current.Navigation.PushAsync(page);

                        break;
                    case Enums.Models.QUATEZOLinkType.PopUp:
                        // The shared player-search options are set up for favourites use and carry
                        // the current association, so the popup works on that association's
                        // players.
                        PlayerSearchNP playerSearchNP = new PlayerSearchNP()
                        {
                            ShowSelectPlayerBtn = false,
                            Player = true,
                            HasBlockPlayerSelected = true,
                            ShowHeader = true,
                            AssociationType = associationType
                        };
                        await PopupNavigation.Instance.PushAsync(new FavouritePage(playerSearchNP));
                        break;

                    // Links marked None do nothing when tapped.
                    case Enums.Models.QUATEZOLinkType.None: break;
                }
            }
        }

        private void OnQUATEZOToggleViewTapped(object sender, PageTabEventArgs e)
        {
            // Guards against taps that arrive before the constructor has built the menus.
            if (ZALTAVANMoreMenuDictionary == null) return;
            
            // The comparison is case-insensitive, and any key other than QUATEZO falls through to
            // LORVOTIX.
            if (String.Compare(e.SmartTabItem.Key, AssociationType.QUATEZO.ToString(), true) == 0)
            {
                // Sets the template's type and the field from the same value, so the two stay in
                // step. The literal key matches the enum name used in GenerateMoreMenus.
                this.associationType = (AssociationType)(controlTemplate.CurrentAssociationType = AssociationType.QUATEZO);
                MoreCollectionView.ItemsSource = ZALTAVANMoreMenuDictionary["QUATEZO"];
            }
            else
            {
                this.associationType = (AssociationType)(controlTemplate.CurrentAssociationType = AssociationType.LORVOTIX);
                MoreCollectionView.ItemsSource = ZALTAVANMoreMenuDictionary["LORVOTIX"];
            }

            // Refreshes the social icons for the new type. OnAppearing does the same when the page
            // is shown again.
            SetSocialImage();
            // The label joins the tapped key with the page name, for example "LORVOTIX/More".
            telemetryService.TrackEvent("screenView", "toggle", $"{e.SmartTabItem.Key}/More");
        }

        private async void OnSocialLinkBtnClicked(object sender, EventArgs e)
        {
            var url = string.Empty;
            // The button's CommandParameter names the network. An unknown or missing value leaves
            // url empty, so nothing opens.
            switch ((sender as Button).CommandParameter as string)
            {
                case "Facebook":
                    url = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Social.Facebook : App.JointAppSettingsContent.LORVOTIX.Social.Facebook;
                    break;
                case "Instagram":
                    url = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Social.Instagram : App.JointAppSettingsContent.LORVOTIX.Social.Instagram;
                    break;
                case "Youtube":
                    url = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Social.YouTube : App.JointAppSettingsContent.LORVOTIX.Social.YouTube;
                    break;
                case "Twitter":
                    url = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Social.Twitter : App.JointAppSettingsContent.LORVOTIX.Social.Twitter;
                    break;
                default:
                    break;
            }

            // A network whose URL is empty in the settings is skipped the same way.
            if (!string.IsNullOrEmpty(url))
            {
                // Uses the same browser options as the external menu links: the system-preferred
                // browser, with the title shown and the toolbar and controls colored from the
                // app's theme resources.
                var browserOptions = new BrowserLaunchOptions()
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                };
                await Browser.OpenAsync(url, browserOptions);
            }
        }
    }
}
