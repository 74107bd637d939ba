/*
 * Declares push-notification registration, with or without channels, and async subscribe,
 * unsubscribe and set operations on arrays of channel names that each return a bool, plus checks
 * for registration and for notifications being blocked.
 */
using System.Threading.Tasks;

namespace SelriTra.Abstractions
{
    public interface INotificationService
    {
        void UnRegisterFromNotifications();
        Task<bool> SubscribeToChannels(string[] channels);
        Task<bool> UnSubscribeToChannels(string[] channels);
        Task<bool> SetSubscriptions(string[] channels);
        void RegisterForNotifications(string[] subscribedChannels);
        void RegisterWithoutChannels();
        bool HasRegisteredForRemoteNotifications();
        bool IsNotificationsBlocked();
    }
}
