/*
 * Message carrying a live joint-match response, handed to the base message and also exposed as the
 * settable LiveScores property.
 */
using QUATEZO.Services.Message;
using SelriTra.Features.Scores.Models;

namespace SelriTra.Messages
{
    public sealed class LiveScoreUpdateMessage : BaseMessage
    {
        public LiveJointMatchResponse LiveScores { get; set; }

        public LiveScoreUpdateMessage(LiveJointMatchResponse response)
            : base(response)
        {
            this.LiveScores = response;
        }
    }
}
