/*
 * Forwards every call to the shared WeakReferenceMessenger.Default, so all MessageBus instances
 * publish into one messenger. Callback registrations use the bus instance itself as the recipient.
 * The messenger holds that recipient weakly, so such handlers run only while the bus instance is
 * still referenced. Because registering the same recipient twice for one message type throws, each
 * bus instance can hold one callback per message type.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;

namespace QUATEZO.Services.Message
{
    public class MessageBus : IMessageBus
    {
        public void Register<T>(Action<T> handler) where T : BaseMessage
        {
            WeakReferenceMessenger.Default.Register<T>(this, (sender, message) => handler(message));
        }

        public void Register<T>(IMessageRecipient<T> recipient) where T : BaseMessage
        {
            // The explicit cast throws InvalidCastException unless the recipient also implements
            // IRecipient<T>.
            WeakReferenceMessenger.Default.Register<T>((IRecipient<T>)recipient);
        }

        public void Send<T>(T message) where T : BaseMessage
        {
            WeakReferenceMessenger.Default.Send(message);
        }

        public void Unregister<T>() where T : BaseMessage
        {
            // Removes only the callback this bus registered for T; recipients registered directly
            // are not affected.
            WeakReferenceMessenger.Default.Unregister<T>(this);
        }

        public void Unregister<T>(IMessageRecipient<T> recipient) where T : BaseMessage
        {
            WeakReferenceMessenger.Default.Unregister<T>(recipient);
        }

        public void UnregisterAll()
        {
            // Removes only this bus's handlers; recipients registered by other code are kept, and
            // collected recipients are trimmed.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            WeakReferenceMessenger.Default.Cleanup();
        }
    }
}
