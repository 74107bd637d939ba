/*
 * Win-loss views; an unset value reads as Ytd.
 */
namespace QUATEZO.Models.Enums
{
    public enum WinLossType
    {
        Ytd,
        Career,
        Titles,
    }
}
