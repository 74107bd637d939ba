/*
 * Court surfaces, with All first, so an unset value reads as All.
 */
namespace QUATEZO.Models.Enums
{
    public enum SurfaceType
    {
        All,
        Carpet,
        Clay,
        Grass,
        Hard,
        Mixed,
    }
}
