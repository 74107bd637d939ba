/*
 * Font size preference; Default is zero, so it is the unset value.
 */
namespace SelriTra.Models.Enums
{
    public enum PreferredFont
    {
        Default,
        Large,
        Largest
    }
}
