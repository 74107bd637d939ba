using CommunityToolkit.Mvvm.Messaging;

namespace QUATEZO.Services.Message
{
    /// <summary>
    /// A recipient of one message type on the message bus.
    /// </summary>
    public interface IMessageRecipient<T> : IRecipient<T> where T : BaseMessage
    {
    }
}
