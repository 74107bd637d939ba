/*
 * Language choice saved in ApplicationConfiguration; unset reads as Default.
 */
namespace QUATEZO.Models.Enums
{
    public enum PreferredLanguage
    {
        Default,
        English,
        Spanish,
    }
}
