/*
 * Three video groupings; an unset value reads as Tournament.
 */
namespace QUATEZO.Models.Enums
{
    public enum VideoBy
    {
        Tournament,
        Player,
        Channel,
    }
}
