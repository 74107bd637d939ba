/*
 * Defines the message bus contract: subscribe by callback or by recipient, send a message to the
 * subscribers of its type, and remove subscriptions.
 */
using System;

namespace QUATEZO.Services.Message
{
    public interface IMessageBus
    {
        void Register<T>(Action<T> handler) where T : BaseMessage;
        void Register<T>(IMessageRecipient<T> recipient) where T : BaseMessage;
        void Send<T>(T message) where T : BaseMessage;
        void Unregister<T>() where T : BaseMessage;
        void Unregister<T>(IMessageRecipient<T> recipient) where T : BaseMessage;
        void UnregisterAll();
    }
}
