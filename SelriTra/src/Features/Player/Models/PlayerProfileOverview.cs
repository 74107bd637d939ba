/*
 * Maps the Content and Data parts of a player overview JSON response, where Content carries
 * profile details and a video channel, and JsonPropertyName pins each JSON key to the name shown.
 */
using System.Text.Json.Serialization;
using SelriTra.Models;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileOverview
    {
        [JsonPropertyName("Content")]
        public PlayerContent Content { get; set; }
        [JsonPropertyName("Data")]
        public PlayerData Data { get; set; }
    }

    public class PlayerContent
    {
        [JsonPropertyName("PlayerProfileDetails")]
        public PlayerDetails PlayerProfileDetails { get; set; }
        [JsonPropertyName("VideoChannel")]
        public VideoChannel VideoChannel { get; set; }
    }
}
