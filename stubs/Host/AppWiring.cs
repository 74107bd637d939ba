// Host stand-in: the app-specific part of SelriTra.Droid's MainActivity: registers the platform services, creates `new App()`,
// and hands an intent's push payload or link to the shared code (OnNewIntent) and the back key to the top page.
using System;
using SelriTra;
using SelriTra.Abstractions;
using SelriTra.Models;
using SelriTra.Pages;
using Xamarin.Forms;

namespace Host
{
    static partial class Program
    {
        static partial void Wire()
        {
            DependencyService.RegisterSingleton<INotificationService>(new NotificationService());
            DependencyService.RegisterSingleton<ITelemetryService>(new TelemetryService());
            DependencyService.RegisterSingleton<IAppSharedService>(new AppSharedService());
            createApp = () => new App();
            openLink = url => Intent(() => DeepLinkingConfiguration.HandleDeepLink(url));
            receivePush = json => Intent(() =>
            {
                // Read as the payload model is written (System.Text.Json names: "EventType" is TournamentType);
                // SelriTra.Droid uses Newtonsoft here, which leaves TournamentType unset.
                var notification = System.Text.Json.JsonSerializer.Deserialize<QUATEZOPushData>(json);
                if (Application.Current != null)
                    NotificationsConfiguration.HandleNotifications(notification);
            });
            pageBack = page => (page as ContentBasePage)?.OnBackPress();
        }

        // OnNewIntent logs a failure instead of throwing.
        static void Intent(Action handOver)
        {
            try
            {
                handOver();
            }
            catch (Exception ex)
            {
                DependencyService.Get<ITelemetryService>().TrackException(ex);
            }
        }
    }
}
