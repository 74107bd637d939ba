/*
 * Commentary models: the response's Data array maps onto Commentaries, with one CommentaryInfo per
 * entry.
 */
namespace SelriTra.Features.MatchDetails.Models;

using System.Collections.Generic;
using System.Text.Json.Serialization;
using SelriTra.Models;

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
    /// Key-moment entries show the set score and all other entries the point score; whichever one
    /// applies may be null.
    /// </summary>
    public string Score => IsKeyMoment ? SetScore : PointScore;
}

public class MatchCommentary
{
    [JsonPropertyName("Data")]
    public List<CommentaryInfo> Commentaries { get; set; }
}
