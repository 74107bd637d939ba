/*
 * Three event levels; their values follow declared order from zero.
 */
namespace QUATEZO.Models.Enums
{
    public enum EventLevel
    {
        Tour,
        Challenger,
        ITF,
    }
}
