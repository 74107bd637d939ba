/*
 * Wraps one bio response: shared profile content plus the player's bio data.
 */
using SelriTra.Models;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileBio
    {
        public PlayerProfileContent Content { get; set; }
        public PlayerProfileBioData Data { get; set; }
    }
}
