/*
 * Pairs shared profile content with one player's activity data.
 */
namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileActivityResponse
    {
        public PlayerProfileContent Content { get; set; }
        public PlayerProfileActivity Data { get; set; }
    }
}
