/*
 * Builds and drives a flyout menu view. On construction it resolves the notification and favourite
 * services, restores the saved association selection, and binds each menu row to a QUATEZOSwitch
 * or QUATEZOMoreLink model that carries its title, type and target. Taps come back through a few
 * handlers: the toggle writes the chosen slot to AppConfig and announces it over MessagingCenter,
 * switch taps save the notification or time-zone setting, and link taps dispatch on LinkType to
 * page navigation, a popup or the system browser. AppConfig is the shared state, read when the
 * menu is built and written by the handlers.
 */
using System.Linq;
using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Enums.Models;
using SelriTra.Features.QUATEZOTermsAndConditions;
using SelriTra.Features.Config;
using SelriTra.Features.Favourites;
using SelriTra.Features.Feedback;
using SelriTra.Features.Localization;
using SelriTra.Features.More;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Templates;
using SelriTra.Utils;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Shell
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutMenuPage : ContentView
    {
        /// <summary>
        /// Resolved once in the constructor; only the notification branch of the switch handler
        /// uses it.
        /// </summary>
        readonly INotificationService notificationService;
        readonly IFavouriteService favouriteService;
        public FlyoutMenuPage()
        {
            InitializeComponent();
            // Resolution happens in the constructor, before any tap handler can run, so the
            // handlers use these fields without null checks.
            notificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            // Restores the previous choice; OnItemTapped writes the same AppConfig value when the
            // user picks another slot.
            QUATEZOToggleView.SelectedItemIndex = AppConfig.CurrectAssociatationType;
            GenerateFlyoutMenus();

            // The enum value's name is passed through Translate, so the label shows the localized
            // name of the preferred language.
            LanguageLbl.Text = AppConfig.PreferredLanguage.ToString().Translate();

            // Both sponsor images are registered, so the shown source follows the current light or
            // dark app theme.
            SponsorImg.SetOnAppTheme(CachedImage.SourceProperty, App.JointAppSettingsContent.AppSponsorLarge.ImageLightMode, App.JointAppSettingsContent.AppSponsorLarge.ImageDarkMode);
            // The label joins a fixed notice, a localized version prefix and the installed build
            // version reported by VersionTracking.
            VersionLbl.Text = "© 2022 QUATEZO Tour, Inc. & LORVOTIX Tour, Inc. \n" + AppResources.VersionText + VersionTracking.CurrentVersion;

            // Any "SelectedFont" string message re-runs the width check, so the toggle's layout
            // follows a font change made elsewhere; the message text itself is ignored.
            MessagingCenter.Subscribe<string>(this, "SelectedFont", (msg) => {
                SetSwitchWidth();
            });

            // Called once directly so the first layout matches the font already saved, before any
            // message arrives.
            SetSwitchWidth();
        }

        /// <summary>
        /// Any non-zero PreferredFont widens the toggle to two grid columns, and zero keeps it in
        /// one; for example, PreferredFont 2 gives a span of 2.
        /// </summary>
        void SetSwitchWidth()
        {
            if(AppConfig.PreferredFont != 0)
            {
                Grid.SetColumnSpan(QUATEZOToggleView, 2);
            }
            else
            {
                Grid.SetColumnSpan(QUATEZOToggleView, 1);
            }
        }

        void GenerateFlyoutMenus()
        {
            // Each switch model starts from its stored AppConfig flag, so the control shows the
            // saved state; SwitchType is what OnSwitchSelectedTapped dispatches on.
            QUATEZOSwitchNotificationsControl.BindingContext = new QUATEZOSwitch
            {
                Title = "App Notifications",
                SwitchType = QUATEZOSwitchType.BreakingNews,
                SwitchState = AppConfig.IsBreakingNewsStatus,
                InfoMsg = App.JointAppSettingsContent.AppDescriptions.AppNotification,
            };
            QUATEZOSwitchTimeZoneControl.BindingContext = new QUATEZOSwitch
            {
                Title = AppResources.UseLocalTimeZone,
                SwitchType = QUATEZOSwitchType.UseLocalTime,
                SwitchState = AppConfig.IsLocalTimeZoneStatus,
                InfoMsg = App.JointAppSettingsContent.AppDescriptions.LocalTimeZone
            };
            // External links open in the system browser through QUATEZOMoreLink_Tapped, using the
            // newsletter URL from the joint settings content.
            QUATEZONewsletters.BindingContext = new QUATEZOMoreLink
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.QUATEZONewslettersText,
                LinkType = QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.QUATEZO.AppUrls.NewsletterUrl,

            };
            LORVOTIXNewsletters.BindingContext = new QUATEZOMoreLink
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.LORVOTIXNewslettersText,
                LinkType = QUATEZOLinkType.External,
                PageNameOrUri = App.JointAppSettingsContent.LORVOTIX.AppUrls.NewsletterUrl,
            };

            // An internal link, but GetPage never reads the key and always builds a FeedbackPage.
            FeedbackControl.BindingContext = new QUATEZOMoreLink
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIconDark"],
                Title = AppResources.Feedback,
                LinkType = QUATEZOLinkType.Internal,
                PageNameOrUri = "FeedbackPageKey",
            };

            // The PopUp type makes a tap push an AppPopupPage built from PageNameOrUri.
            DisplayText.BindingContext = new QUATEZOMoreLink
            {
                LaunchIcon = Application.Current.Resources["ArrowRightSmallIconDark"],
                Title = AppResources.Displaytext,
                LinkType = QUATEZOLinkType.PopUp,
                PageNameOrUri = "DisplayPageKey",
            };

            // Terms and privacy are PopUp links too, so AppPopupPage receives a URL here rather
            // than a page key.
            TermsAndConditions.BindingContext = new QUATEZOMoreLink
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.TermsConditions,
                LinkType = QUATEZOLinkType.PopUp,
                PageNameOrUri = App.CurrentSettings.TermsAndConditionsUrl
            };
            PrivacyPolicy.BindingContext = new QUATEZOMoreLink
            {
                LaunchIcon = Application.Current.Resources["ExternalIconDark"],
                Title = AppResources.Privacy,
                LinkType = QUATEZOLinkType.PopUp,
                PageNameOrUri = App.CurrentSettings.PrivacyUrl
            };
        }

        /// <summary>
        /// AppConfig is written before the message is sent, so receivers that read AppConfig see
        /// the new slot.
        /// </summary>
        void OnItemTapped(object sender, PageTabEventArgs e)
        {
            AppConfig.CurrectAssociatationType = e.SmartTabItem.Slot;
            CloseFlyoutMenu(true);
            MessagingCenter.Send(e, "UpdateAssociationType");
        }

        /// <summary>
        /// Does nothing when no Shell is current.
        /// </summary>
        void CloseFlyoutMenu(bool value)
        {
            if (Xamarin.Forms.Shell.Current != null)
                Xamarin.Forms.Shell.Current.FlyoutIsPresented = value;
        }

        void OnSwitchSelectedTapped(object sender, System.EventArgs e)
        {
            // Keeps the flyout open while the switch changes.
            if (Application.Current.MainPage is AppShell appShell)
            {
                appShell.FlyoutIsPresented = true;
            }

            // A cast failure gives null, and the null check then skips the whole switch. Only
            // QUATEZOSwitch contexts set in GenerateFlyoutMenus are handled.
            var selectedView = (sender as QUATEZOSwitchView).BindingContext as QUATEZOSwitch;
            
            if (selectedView != null)
            {
                switch (selectedView.SwitchType)
                {
                    case QUATEZOSwitchType.BreakingNews:
                        // If not yet registered, switching on applies the default channels and
                        // registers; switching off does nothing, and IsBreakingNewsStatus is left
                        // as it was. If already registered, the new state is saved and the
                        // subscription is updated.
                        if (!notificationService.HasRegisteredForRemoteNotifications())
                        {
                            if (selectedView.SwitchState)
                            {
                                // Runs before GetSubscribedChannels, so registration uses the
                                // channel set as it stands after the defaults are applied.
                                favouriteService.SetDefaultChannels();
                                notificationService.RegisterForNotifications(favouriteService.GetSubscribedChannels());
                            }
                        }
                        else
                        {
                            AppConfig.IsBreakingNewsStatus = selectedView.SwitchState;
                            favouriteService.SetBreakingNewsSubscription();
                        }

                        // Collapses the control after handling, whichever branch ran.
                        QUATEZOSwitchNotificationsControl.IsExpanded = false;
                        break;
                    case QUATEZOSwitchType.UseLocalTime:
                        // Only the stored flag changes; nothing else is notified here.
                        AppConfig.IsLocalTimeZoneStatus = selectedView.SwitchState;
                        QUATEZOSwitchTimeZoneControl.IsExpanded = false;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Flips the flyout between shown and hidden each click.
        /// </summary>
        void Button_Clicked(object sender, System.EventArgs e)
        {
            if (Application.Current.MainPage is AppShell appShell)
            {
                appShell.FlyoutIsPresented = !appShell.FlyoutIsPresented;
            }
        }

        async void QUATEZOMoreLink_Tapped(object sender, System.EventArgs e)
        {
            // As in the switch handler, a context that is not a QUATEZOMoreLink gives null and the
            // tap is ignored.
            var formattedStringTaped = (sender as QUATEZOMoreLinkTemplate).BindingContext as QUATEZOMoreLink;
            if (formattedStringTaped != null)
            {
                switch (formattedStringTaped.LinkType)
                {
                    case QUATEZOLinkType.Internal:
                        var formattedStringPage = GetPage(formattedStringTaped.PageNameOrUri);
                        // Skips the push when the top page already has the same type, so repeated
                        // taps don't stack copies; an empty stack yields null, which differs from
                        // the type, so the page is pushed.
                        if (Application.Current.MainPage.Navigation?.NavigationStack?.LastOrDefault()?.GetType() != formattedStringPage.GetType())
                        {
                            await Xamarin.Forms.Shell.Current.Navigation.PushAsync(formattedStringPage, true);
                        }

                        break;
                    case QUATEZOLinkType.PopUp:

                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new AppPopupPage(formattedStringTaped.PageNameOrUri), true);
                        break;
                    case QUATEZOLinkType.External:
                        // A null or empty URL skips the browser, but the flyout is still closed
                        // below.
                        if (!string.IsNullOrEmpty(formattedStringTaped.PageNameOrUri))
                        {
                            // Toolbar and control colours are read from the app resource
                            // dictionary and cast to Color.
                            await Browser.OpenAsync(formattedStringTaped.PageNameOrUri, new BrowserLaunchOptions
                            {
                                LaunchMode = BrowserLaunchMode.SystemPreferred,
                                TitleMode = BrowserTitleMode.Show,
                                PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                                PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                            });
                        }
                        break;
                }

                // Runs after the awaited navigation completes, for every link type including
                // unmatched ones.
                CloseFlyoutMenu(false);
            }
        }

        /// <summary>
        /// Ignores its argument and returns a new FeedbackPage on each call.
        /// </summary>
        Page GetPage(string PageNameOrUri)
        {
            return new FeedbackPage();
        }

        /// <summary>
        /// Keeps the flyout presented and shows the language settings as a popup above it.
        /// </summary>
        async void OnLanguage_Tapped(object sender, System.EventArgs e)
        {
            if (Application.Current.MainPage is AppShell appShell)
            {
                appShell.FlyoutIsPresented = true;
            }
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new LanguageSettingsPage(), true);
        }

        /// <summary>
        /// Same pattern as the language handler, showing the display settings popup instead.
        /// </summary>
        async void OnDisplay_Tapped(object sender, System.EventArgs e)
        {
            if (Application.Current.MainPage is AppShell appShell)
            {
                appShell.FlyoutIsPresented = true;
            }
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new DisplayPage(), true);
        }
    }
}
