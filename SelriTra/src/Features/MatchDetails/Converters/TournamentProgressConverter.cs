/*
 * Turns the tournament progress response into a TournamentProgress for the match details screen.
 * The whole JSON token is read into a JsonNode. Both current-match teams are read from its Data
 * object. The two teams' per-round match lists are then merged into one row per round of the
 * longer list, each row pairing team 1's match with team 2's match of the same round short name.
 * Reading is one-way, because Write throws.
 */
using SelriTra.Features.MatchDetails.Models;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace SelriTra.Features.MatchDetails.Converters;

/// <summary>
/// The converter is built on object, so CanConvert, not the generic type, limits it to
/// TournamentProgress; the JsonConverter attribute on that class is what attaches it.
/// </summary>
public class TournamentProgressConverter : JsonConverter<object>
{
    public override bool CanConvert(Type typeToConvert)
    {
        return typeToConvert == typeof(TournamentProgress);
    }

    /// <summary>
    /// Always returns a TournamentProgress, never null: a null token, a missing Data or a missing
    /// team list leaves the constructor's defaults of null teams and an empty row list. The options
    /// are not passed to the nested Deserialize calls, so those parse with the serializer's default
    /// settings.
    /// </summary>
    public override object Read(ref Utf8JsonReader reader, Type typeToConvert,  JsonSerializerOptions options)
    {
        var doc = JsonSerializer.Deserialize<JsonNode>(ref reader, options);
        
        var tournamentProgress = new TournamentProgress();
        
        if (doc != null)
        {
            var data = doc["Data"];

            if (data != null)
            {
                // ToString gives JSON text for an object node and the bare text for a string node,
                // so a team is read whether it arrives as a nested object or as a JSON-encoded
                // string; null or empty text yields a null team.
                var currentMatchPlayerTeam1 = data["CurrentMatchPlayerTeam1"]?.ToString();
                tournamentProgress.PlayerTeam1 = !string.IsNullOrEmpty(currentMatchPlayerTeam1) ? JsonSerializer.Deserialize<Team>(currentMatchPlayerTeam1) : null;

                var currentMatchPlayerTeam2 = data["CurrentMatchPlayerTeam2"]?.ToString();
                tournamentProgress.PlayerTeam2 = !string.IsNullOrEmpty(currentMatchPlayerTeam2) ? JsonSerializer.Deserialize<Team>(currentMatchPlayerTeam2) : null;

                var tournamentProgressTeam1 = data["TournamentProgressMatchesTeam1"]?.ToString();
                var tournamentProgressTeam2 = data["TournamentProgressMatchesTeam2"]?.ToString();

                // Rows are built only when both lists are present; if one is missing, the row list
                // stays empty even when the other list has entries.
                if (!string.IsNullOrEmpty(tournamentProgressTeam1) && !string.IsNullOrEmpty(tournamentProgressTeam2))
                {
                    var firstTeamMatches = JsonSerializer.Deserialize<List<TournamentTeam>>(tournamentProgressTeam1);
                    var secondTeamMatches = JsonSerializer.Deserialize<List<TournamentTeam>>(tournamentProgressTeam2);

                    tournamentProgress.MatchTournamentProgress = new List<MatchDetailsTournamentProgress>();

                    // Team 1's list drives the rows when it is at least as long and not empty, so
                    // ties go to team 1. For example, 4 and 4 entries take this branch, 2 and 5
                    // take the other, and 0 and 0 produce no rows.
                    bool team1IsMain = firstTeamMatches.Count >= secondTeamMatches.Count && firstTeamMatches.Count > 0;

                    if (team1IsMain)
                    {
                        // idx walks the shorter list: each round name is looked up from idx on, so
                        // both lists must share one round order. For example, team 1 with R64,
                        // R32, R16 and team 2 with Q1, R32, R16 give three rows, and R64 has no team 2
                        // side. Entries of the shorter list that never match are left out.
                        var idx = 0;
                        foreach (var t in firstTeamMatches)
                        {
                            // In each row the unprefixed fields hold team 1's match and the
                            // opponent team 1 faced in that round; the Opponent-prefixed fields
                            // hold the same for team 2.
                            var newMatch = new MatchDetailsTournamentProgress
                            {
                                MatchId = t.MatchId,
                                ResultString = t.ResultString,
                                RoundShortName = t.Round.ShortName,
                                PlayerId = t.OpponentTeam.PlayerId,
                                PartnerPlayerId = t.OpponentTeam.PartnerId,
                                PlayerName = t.OpponentTeam.PlayerName,
                                PartnerName = t.OpponentTeam.PartnerName
                            };
                            var matchIdx = secondTeamMatches.FindIndex(idx, s => s.Round.ShortName == t.Round.ShortName);
                            if (matchIdx >= 0)
                            {
                                // After a hit the search resumes one past it, so each entry of the
                                // shorter list fills at most one row.
                                idx = matchIdx;
                                newMatch.OpponentMatchId = secondTeamMatches[idx].MatchId;
                                newMatch.OpponentResultString = secondTeamMatches[idx].ResultString;
                                newMatch.OpponentPlayerId = secondTeamMatches[idx].OpponentTeam.PlayerId;
                                newMatch.OpponentPartnerId = secondTeamMatches[idx].OpponentTeam.PartnerId;
                                newMatch.OpponentPlayerName = secondTeamMatches[idx].OpponentTeam.PlayerName;
                                newMatch.OpponentPartnerName = secondTeamMatches[idx].OpponentTeam.PartnerName;
                                idx++;
                            }
                            tournamentProgress.MatchTournamentProgress.Add(newMatch);
                        }
                    }
                    else if (secondTeamMatches.Count > 0)
                    {
                        // Mirror of the branch above with the roles swapped: team 2's list drives,
                        // the round name comes from team 2, and team 1's fields are filled only
                        // where its list has the same round.
                        var idx = 0;
                        foreach (var t in secondTeamMatches)
                        {
                            var newMatch = new MatchDetailsTournamentProgress
                            {
                                RoundShortName = t.Round.ShortName,
                                OpponentMatchId = t.MatchId,
                                OpponentResultString = t.ResultString,
                                OpponentPlayerId = t.OpponentTeam.PlayerId,
                                OpponentPartnerId = t.OpponentTeam.PartnerId,
                                OpponentPlayerName = t.OpponentTeam.PlayerName,
                                OpponentPartnerName = t.OpponentTeam.PartnerName
                            };
                            var matchIdx = firstTeamMatches.FindIndex(idx, f => f.Round.ShortName == t.Round.ShortName);
                            if (matchIdx >= 0)
                            {
                                idx = matchIdx;
                                newMatch.MatchId = firstTeamMatches[idx].MatchId;
                                newMatch.ResultString = firstTeamMatches[idx].ResultString;
                                newMatch.PlayerId = firstTeamMatches[idx].OpponentTeam.PlayerId;
                                newMatch.PartnerPlayerId = firstTeamMatches[idx].OpponentTeam.PartnerId;
                                newMatch.PlayerName = firstTeamMatches[idx].OpponentTeam.PlayerName;
                                newMatch.PartnerName = firstTeamMatches[idx].OpponentTeam.PartnerName;
                                idx++;
                            }
                            tournamentProgress.MatchTournamentProgress.Add(newMatch);
                        }
                    }
                }
            }
        }

        return tournamentProgress;
    }

    /// <summary>
    /// Serializing a TournamentProgress through System.Text.Json always throws here.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
    {
        throw new NotSupportedException();
    }
}
