/*
 * The shared base for the app's content pages: each instance resolves a telemetry service and
 * binds to a new StateLayoutManager. It offers helpers for navigation, for opening links in the
 * browser or native apps, and for feedback popups. Pushes go through Shell.Current after a
 * duplicate check against the MainPage navigation stack. Message popups use Rg.Plugins.Popup and
 * share the static Constants.IsMessagePopopOpen flag: OpenErrorPopup only reads it, while
 * OnDisappearing and CloseErrorPopup reset it.
 */
using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Features.Localization;
using SelriTra.Features.StateLayout;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTra.Pages
{
    public abstract class ContentBasePage : ContentPage
    {
        protected ITelemetryService telemetryService;
        protected StateLayoutManager stateLayoutManager;

        public ContentBasePage()
        {
            telemetryService = ServiceLocator.Instance.Resolve<ITelemetryService>();

            // The StateLayoutManager becomes the BindingContext and also stays reachable through
            // the field, even if a subclass replaces BindingContext.
            BindingContext = stateLayoutManager = new StateLayoutManager();
        }

        public Task NavigateToAsync(Page page)
        {
            var result = Task.CompletedTask;
            var lastPage = Application.Current.MainPage.Navigation?.NavigationStack?.LastOrDefault();
            // Pushes when the top page has a different type. It also pushes for ArticleDetailsPage
            // when the ArticleId values, read by reflection, are unequal under object !=, and for
            // MatchDetailsPage when the _navParams values differ by Equals. Those two types are
            // matched by full-name strings, so renaming or moving them drops the exception;
            // otherwise an already completed task is returned.
            if (lastPage?.GetType() != page.GetType() || (page.GetType().FullName.Equals("SelriTra.Features.News.ArticleDetailsPage") && lastPage?.GetType().GetProperty("ArticleId")?.GetValue(lastPage) != page.GetType().GetProperty("ArticleId")?.GetValue(page))
                || ((page.GetType().FullName.Equals("SelriTra.Features.MatchDetails.MatchDetailsPage") && !(page?.GetType()?.GetProperty("_navParams")?.GetValue(page)).Equals(lastPage?.GetType()?.GetProperty("_navParams")?.GetValue(lastPage)))))
            {
                result = Shell.Current.Navigation.PushAsync(page);
            }
            return result;
        }

        public async Task LaunchExternalSite(string pageUrl)
        {
            // Null or empty URLs are ignored. The PageBackgroundColor and PrimaryTextColor
            // resources must hold Color values for the casts to succeed.
            if (!string.IsNullOrEmpty(pageUrl))
            {
                await Browser.OpenAsync(pageUrl, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Xamarin.Forms.Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"]
                });
            }
        }

        public virtual async Task OnBackPress()
        {
            var lastPage = Xamarin.Forms.Application.Current?.MainPage?.Navigation?.NavigationStack?.LastOrDefault();
            if (lastPage != null)
            {
                await Shell.Current?.Navigation?.PopAsync();
            }
        }

        public async Task LaunchTV(AssociationType associationType)
        {
            try
            {
                // Any value other than QUATEZO takes the LORVOTIX links, and every non-iOS
                // platform gets the Android URI.
                string tvApp = associationType == AssociationType.QUATEZO ? Device.RuntimePlatform == Device.iOS ? App.JointAppSettingsContent.QUATEZO.AppUrls.TennisTvIosUri : App.JointAppSettingsContent.QUATEZO.AppUrls.TennisTvAndroidUri : Device.RuntimePlatform == Device.iOS ? App.JointAppSettingsContent.LORVOTIX.AppUrls.TennisTvIosUri : App.JointAppSettingsContent.LORVOTIX.AppUrls.TennisTvAndroidUri;
                await Launcher.OpenAsync(tvApp);
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        public async Task LaunchSocialApp(EntitySocialLink socialLink)
        {
            string uri = string.Empty;
            switch (socialLink.SocialId)
            {
                case "IG":
                    uri = $"instagram://user?username={socialLink.SocialUserId()}";
                    break;
                case "TW":
                    uri = $"twitter://user?screen_name={socialLink.SocialUserId()}";
                    break;
            }

            // Check if the URI can be opened
            if (!string.IsNullOrEmpty(uri) && await Launcher.CanOpenAsync(uri))
            {
                await Launcher.OpenAsync(uri);
            }
            else
            {
                await Browser.OpenAsync(socialLink.SocialLink, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Xamarin.Forms.Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"]
                });
            }
        }

        public async Task BrowserOpenAsync(AssociationType associationType)
        {
            // Uses the same split as LaunchTV: QUATEZO reads its own tour sponsor URL, and every
            // other value reads the LORVOTIX one.
            var linktoOpen = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;

            if (!string.IsNullOrEmpty(linktoOpen))
            {
                await Browser.OpenAsync(linktoOpen, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Xamarin.Forms.Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"]
                });
            }
        }

        protected async Task OpenErrorPopup(MessageTypes messageType, string message, bool hasBottomTab = false)
        {
            // No second message popup is pushed while the shared flag is set; this method does not
            // set the flag itself.
            if (!Constants.IsMessagePopopOpen)
            {
                await PopupNavigation.Instance.PushAsync(new SnackBar(messageType, message, hasBottomTab), true);
            }
        }

        /// <summary>
        /// Declared async void because it overrides a void method. It resets the flag and pops the
        /// top popup so that a popup does not stay over the next page.
        /// </summary>
        protected override async void OnDisappearing()
        {
            Constants.IsMessagePopopOpen = false;
            base.OnDisappearing();
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }

        protected async void CloseErrorPopup()
        {
            try
            {
                Constants.IsMessagePopopOpen = false;
                // The snack bar is found by a case-insensitive match of its Title against
                // "SnackBarName", and any error during lookup or removal is logged.
                var errorPopup = PopupNavigation.Instance.PopupStack?.FirstOrDefault(it => string.Compare(((Page)it).Title, "SnackBarName", true) == 0);
                if (errorPopup != null)
                {
                    await PopupNavigation.Instance.RemovePageAsync(errorPopup, true);
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        protected async Task OpenPlayerFavouritePopup(int? count)
        {
            if (count != null)
            {
                // A count of 19 gives an information warning, 20 gives the maximum message
                // formatted with 20, and any other count, as with null, gives the success message.
                switch (count)
                {
                    case 19:
                        await OpenErrorPopup(MessageTypes.InformationMsg, AppResources.PlayerFavWarningMsg);
                        break;
                    case 20:
                        var message = string.Format(AppResources.PlayerFavMaximumMsg, 20);
                        await OpenErrorPopup(MessageTypes.WarningMsg, message);
                        break;
                    default:
                        await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.PlayerFavouriteMsg);
                        break;
                }
            }
            else
            {
                await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.PlayerFavouriteMsg);
            }
        }

        protected async Task OpenTournamentFavouritePopup(int? count)
        {
            if (count != null)
            {
                // Same scheme as the player version with 9 and 10, so a count of 10 shows
                // TournamentFavMaximumMsg with 10 filled in.
                switch (count)
                {
                    case 9:
                        await OpenErrorPopup(MessageTypes.InformationMsg, AppResources.TournamentFavWarningMsg);
                        break;
                    case 10:
                        var message = string.Format(AppResources.TournamentFavMaximumMsg, 10);
                        await OpenErrorPopup(MessageTypes.WarningMsg, message);
                        break;
                    default:
                        await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.TournamentFavouriteMsg);
                        break;
                }
            }
            else
            {
                await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.TournamentFavouriteMsg);
            }
        }

        public short CurrentEventYear
        {
            get
            {
                var curyear = App.CurrentSettings.CurrentEventYear;
                // From day 355 of the local year onward, the settings year drops by one: for
                // settings year Y, day 360 returns Y - 1 and day 100 returns Y.
                if (DateTime.Now.DayOfYear >= 355) --curyear;
                return curyear;
            }
        }
    }
}
