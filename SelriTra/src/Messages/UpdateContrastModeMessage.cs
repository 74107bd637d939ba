/*
 * Message with no payload; its type alone is the signal.
 */
using QUATEZO.Services.Message;

namespace SelriTra.Messages
{
    public sealed class UpdateContrastModeMessage : BaseMessage
    {
        public UpdateContrastModeMessage()
        {
        }
    }
}
