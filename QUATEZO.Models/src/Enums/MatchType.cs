/*
 * Kinds of match; an unset value reads as Singles.
 */
namespace QUATEZO.Models.Enums
{
    public enum MatchType
    {
        Singles,
        Doubles,
        Team,
    }
}
