/*
 * Font choice saved in ApplicationConfiguration; unset reads as Default.
 */
namespace QUATEZO.Models.Enums
{
    public enum PreferredFont
    {
        Default,
        System,
        Medium,
        Large,
    }
}
