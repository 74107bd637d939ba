/*
 * Pairs PlayerProfileStatContent, which adds a sponsor, with the rankings breakdown data of one
 * response.
 */
using SelriTra.Models;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileRankingsBreakdownResponse
    {
        public PlayerProfileStatContent Content { get; set; }
        public PlayerProfileRankingsBreakdownData Data { get; set; }
    }
}
