/*
 * Tournament kinds; their values follow declared order, Tour being zero.
 */
namespace QUATEZO.Models.Enums
{
    public enum TournamentType
    {
        Tour,
        Challenger,
        Lorvotix,
        QUATEZO,
        ITF,
    }
}
