/*
 * Holds a player and an optional partner, with short display names built from their name parts.
 */
namespace SelriTra.Features.MatchDetails.Models;

using SelriTra.Features.Localization;
using System.Text.Json.Serialization;

public class Team
{
    public string PlayerId { get; set; }
    public string PlayerFirstName { get; set; }
    public string PlayerLastName { get; set; }
    public string PartnerId { get; set; }
    public string PartnerFirstName { get; set; }
    public string PartnerLastName { get; set; }

    [JsonIgnore]
    public string PlayerName => string.IsNullOrEmpty(PlayerId) || string.Equals(PlayerFirstName, AppResources.Bye) ? null : PlayerFirstName?.Substring(0, 1) + ". " + PlayerLastName;
    [JsonIgnore]
    public string PartnerName => string.IsNullOrEmpty(PartnerId) || string.Equals(PartnerFirstName, AppResources.Bye) ? null : PartnerFirstName?.Substring(0, 1) + ". " + PartnerLastName;
}
