/*
 * Year filter modes; an unset value reads as Latest.
 */
namespace QUATEZO.Models.Enums
{
    public enum YearFilterType
    {
        Latest,
        Year,
    }
}
