using SelriTra.Models;
using SelriTra.Models.Enums;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
    /// <summary>
    /// separate model for players search, because the player search api response differs from the others.
    /// </summary>
    public class PlayerSearchresponse
    {
        /// <summary>
        /// Typed as object because this response's content does not share the shape of the other
        /// models.
        /// </summary>
        [JsonPropertyName("Content")]
        public object Content { get; set; }
        [JsonPropertyName("Data")]
        public List<PlayerInfo> Data { get; set; }
    }

    /// <summary>
    /// Navigation parameters for the player search screen. OpponentID and AssociationType are
    /// carried with the flags.
    /// </summary>
    public class PlayerSearchNP
    {
        public bool ShowSelectPlayerBtn { get; set; }
        public bool Player { get; set; }
        public bool HasBlockPlayerSelected { get; set; }
        public bool ShowHeader { get; set; }
        public string OpponentID { get; set; }
        public AssociationType AssociationType { get; set; }
    }
}
