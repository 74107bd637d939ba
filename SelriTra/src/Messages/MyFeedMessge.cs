/*
 * Message with no payload; only its type tells it apart.
 */
using QUATEZO.Services.Message;

namespace SelriTra.Messages
{
    public sealed class MyFeedMessge : BaseMessage
    {
        public MyFeedMessge()
        {
        }
    }
}
