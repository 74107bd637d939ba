/*
 * One merged bracket row: a round name plus, for each side, the match ID, the result and the IDs
 * and names of the team that side faced.
 */
namespace SelriTra.Features.MatchDetails.Models;

using SelriTra.Features.Localization;
using System.Text.Json.Serialization;

public class MatchDetailsTournamentProgress
{
    public string PlayerId { get; set; }
    public string PartnerPlayerId { get; set; }
    public string PlayerName { get; set; }
    public string PartnerName { get; set; }
    public string OpponentPlayerName { get; set; }
    public string OpponentPartnerName { get; set; }
    public string OpponentPlayerId { get; set; }
    public string OpponentPartnerId { get; set; }
    public string ResultString { get; set; }
    public string OpponentResultString { get; set; }
    public string RoundShortName { get; set; }
    public string MatchId { get; set; }
    public string OpponentMatchId { get; set; }

    [JsonIgnore]
    public string PlayerByeString => string.IsNullOrEmpty(PlayerName) && string.IsNullOrEmpty(PartnerName) && string.IsNullOrEmpty(ResultString) ? AppResources.Bye : null;

    [JsonIgnore]
    public string OpponentByeString => string.IsNullOrEmpty(OpponentPlayerName) && string.IsNullOrEmpty(OpponentPartnerName) && string.IsNullOrEmpty(OpponentResultString) ? AppResources.Bye : null;
}
