/*
 * Wrapper whose Data holds one player's ranking history, null until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class PlayerProfileRankingsHistoryResponse
    {
        public PlayerProfileRankingsHistory Data { get; set; }
    }
}
