/*
 * Message carrying a player id string, given to the base and exposed read-only.
 */
using QUATEZO.Services.Message;

namespace SelriTra.Messages
{
    public sealed class PlayerIdMessage : BaseMessage
    {
        public string PlayerId { get; }

        public PlayerIdMessage(string playerId) : base(playerId)
        {
            PlayerId = playerId;
        }
    }
}
