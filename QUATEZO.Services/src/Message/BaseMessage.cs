/*
 * Base for all bus messages. It carries an object payload, and the parameterless constructor
 * supplies a new placeholder object.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace QUATEZO.Services.Message
{
    public abstract class BaseMessage : ValueChangedMessage<object>
    {
        public BaseMessage() : base(new object())
        {
        }

        public BaseMessage(object value) : base(value)
        {

        }
    }
}
