/*
 * Ranking lists to choose from; an unset value reads as SinglesRoll.
 */
namespace QUATEZO.Models.Enums
{
    public enum RankingTrack
    {
        SinglesRoll,
        SinglesRace,
        SinglesRaceNextGen,
        NextGenRace,
        DoublesRoll,
        TeamRace,
        TeamCup,
    }
}
