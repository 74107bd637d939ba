/*
 * Theme preference; SystemDefault is zero, so it is the unset value.
 */
namespace SelriTra.Models.Enums
{
    public enum PreferredTheme
    {
        SystemDefault,
        Light,
        Dark
    }
}
