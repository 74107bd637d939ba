/*
 * Message carrying a PlayerInfo, passed to the base message and exposed as a read-only property.
 */
using QUATEZO.Services.Message;
using QUATEZO.Models.Services;

namespace SelriTra.Messages
{
    public sealed class PlayerInfoMessage : BaseMessage
    {
        public PlayerInfo PlayerInfo { get; }

        public PlayerInfoMessage(PlayerInfo playerInfo) : base(playerInfo)
        {
            PlayerInfo = playerInfo;
        }
    }
}
