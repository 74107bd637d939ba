/*
 * Theme choice saved in ApplicationConfiguration; Default is its only member.
 */
namespace QUATEZO.Models.Enums
{
    public enum PreferredTheme
    {
        Default,
    }
}
