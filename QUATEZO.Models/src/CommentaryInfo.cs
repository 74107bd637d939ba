/*
 * One commentary entry for a match, listed in MatchCommentary.Data.
 */
namespace QUATEZO.Models.Services
{
    public class CommentaryInfo
    {
        public short EventYear { get; set; }

        public short EventId { get; set; }

        public string MatchId { get; set; }

        public bool IsMatchInProgress { get; set; }

        public string PointScore { get; set; }

        public string ExtendedMessage { get; set; }

        public int KSeq { get; set; }

        public string MatchTime { get; set; }

        public bool IsKeyMoment { get; set; }

        public string SetScore { get; set; }

        /// <summary>
        /// Returns SetScore for key moments and PointScore otherwise; e.g. IsKeyMoment true with
        /// SetScore "6-4" yields "6-4". It is computed again on every read and has no setter.
        /// </summary>
        public string Score => IsKeyMoment ? SetScore : PointScore;
    }
}
