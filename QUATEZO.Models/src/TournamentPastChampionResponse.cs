/*
 * Wrapper whose Data holds past champions, null until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class TournamentPastChampionResponse
    {
        public TournamentPastChampion Data { get; set; }
    }
}
