/*
 * Holds the two current teams and the merged per-round rows; the attribute sends its
 * deserialization through TournamentProgressConverter.
 */
namespace SelriTra.Features.MatchDetails.Models;

using System.Collections.Generic;
using System.Text.Json.Serialization;
using SelriTra.Features.MatchDetails.Converters;
using SelriTra.Features.Scores.Models;

[JsonConverter(typeof(TournamentProgressConverter))]
public class TournamentProgress
{
    public Team PlayerTeam1 { get; set; }
    public Team PlayerTeam2 { get; set; }
    public List<MatchDetailsTournamentProgress> MatchTournamentProgress { get; set; }

    /// <summary>
    /// Starts with an empty row list, so readers can iterate it even when the converter builds no
    /// rows.
    /// </summary>
    public TournamentProgress()
    {
        MatchTournamentProgress = new List<MatchDetailsTournamentProgress>();
    }
}

/// <summary>
/// One match in a team's tournament path: its round, its result and the opposing team, whose IDs
/// and names fill the merged rows.
/// </summary>
public class TournamentTeam
{
    public string MatchId { get; set; }
    public Team OpponentTeam { get; set; }
    public Round Round { get; set; }
    public string ResultString { get; set; }
}
