/*
 * Wraps one PlayerDetails as the content part of a profile response.
 */
using System.Text.Json.Serialization;
using SelriTra.Models;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileContent
    {
        public PlayerDetails PlayerDetails { get; set; }
    }
}
