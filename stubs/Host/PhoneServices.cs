// Host stand-ins for the platform services the shared code takes from DependencyService (on the phone: the push
// SDK, Firebase Analytics / AppCenter, the store and the activity). Each keeps its state and prints what the phone
// would do, one line each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTra.Abstractions;

namespace Host
{
    class NotificationService : INotificationService
    {
        bool registered;
        readonly SortedSet<string> channels = new SortedSet<string>();

        void Print(string what) => Console.WriteLine("[notifications] " + what + "; channels: " + string.Join(",", channels));

        public void RegisterForNotifications(string[] subscribedChannels)
        {
            registered = true;
            channels.UnionWith(subscribedChannels ?? new string[0]);
            Print("registered");
        }

        public void RegisterWithoutChannels()
        {
            registered = true;
            Print("registered");
        }

        public void UnRegisterFromNotifications()
        {
            registered = false;
            channels.Clear();
            Print("unregistered");
        }

        public Task<bool> SubscribeToChannels(string[] list)
        {
            channels.UnionWith(list);
            Print("subscribed " + string.Join(",", list));
            return Task.FromResult(true);
        }

        public Task<bool> UnSubscribeToChannels(string[] list)
        {
            channels.ExceptWith(list);
            Print("unsubscribed " + string.Join(",", list));
            return Task.FromResult(true);
        }

        public Task<bool> SetSubscriptions(string[] list)
        {
            channels.Clear();
            channels.UnionWith(list ?? new string[0]);
            Print("set");
            return Task.FromResult(true);
        }

        public bool HasRegisteredForRemoteNotifications() => registered;

        // The phone's settings let this app notify.
        public bool IsNotificationsBlocked() => false;
    }

    class TelemetryService : ITelemetryService
    {
        public readonly List<string> Logged = new List<string>();

        void Log(string line)
        {
            Logged.Add(line);
            Console.WriteLine("[telemetry] " + line);
        }

        public void TrackEvent(string eventId, string paramName, string value) =>
            TrackEvent(eventId, new Dictionary<string, string> { { paramName, value } });

        public void TrackEvent(string eventId, IDictionary<string, string> parameters) =>
            Log("event " + eventId + (parameters == null ? "" : " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value))));

        public void TrackScreen(string screenName, string className) => Log("screen " + screenName + " (" + className + ")");

        public void TrackException(Exception ex) => Log("exception " + ex.GetType().Name + ": " + ex.Message);

        public void TrackException(Exception ex, IDictionary<string, string> parameters) =>
            Log("exception " + ex.GetType().Name + ": " + ex.Message + " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));

        public void SetStatusBarColor(bool hasLightStatusBar)
        {
        }

        public void FaceBookRequestTrackingAuthorization()
        {
        }
    }

    class AppSharedService : IAppSharedService
    {
        public string Language;

        public void OpenAppStore(string uri) => Console.WriteLine("[store] open " + uri);

        public void CloseApp()
        {
            Console.WriteLine("[app] close");
            Environment.Exit(0);
        }

        public void AssociateUserWithLanguage(string languageISO)
        {
            Language = languageISO;
            Console.WriteLine("[notifications] user language: " + languageISO);
        }
    }
}
