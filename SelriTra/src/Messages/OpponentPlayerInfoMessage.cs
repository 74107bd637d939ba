/*
 * Message wrapping an opponent's PlayerInfo, handed to the base message and exposed read-only as
 * OpponentPlayerInfo.
 */
using QUATEZO.Services.Message;
using QUATEZO.Models.Services;

namespace SelriTra.Messages
{
    public sealed class OpponentPlayerInfoMessage : BaseMessage
    {
        public PlayerInfo OpponentPlayerInfo { get; }

        public OpponentPlayerInfoMessage(PlayerInfo playerInfo) : base(playerInfo)
        {
            OpponentPlayerInfo = playerInfo;
        }
    }
}
