/*
 * A full-screen page, with the Shell navigation and tab bars hidden, that offers notification
 * sign-up. Tapping the notification control sets default channels and registers for them, while
 * skipping records a feed status, registers without channels on Android only, and replaces the
 * main page with a new AppShell.
 */
using SelriTra.Abstractions;
using SelriTra.Features.Config;
using SelriTra.Features.Favourites;
using SelriTra.Features.Shell;
using SelriTra.Pages;
using SelriTra.Utils;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Notifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : ContentBasePage
    {
        readonly INotificationService _notificationService;
        readonly IFavouriteService _favouriteService;

        public NotificationPage()
        {
            InitializeComponent();
            _notificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            Xamarin.Forms.Shell.SetNavBarIsVisible(this, false);
            Xamarin.Forms.Shell.SetTabBarIsVisible(this, false);
        }

        void OnNotificationTapped(object sender, EventArgs e)
        {
            // Default channels are set first so that the subscribed list read on the next line
            // includes them.
            _favouriteService.SetDefaultChannels();
            _notificationService.RegisterForNotifications(_favouriteService.GetSubscribedChannels());
        }

        void OnSkipedTapped(object sender, EventArgs e)
        {
            AppConfig.MyFeedStatus = 3;
            if (Device.RuntimePlatform == Device.Android)
            {
                _notificationService.RegisterWithoutChannels();
            }
            // Replacing MainPage discards this page together with its navigation stack.
            Application.Current.MainPage = new AppShell();
        }
    }
}
