namespace SelriTra.Convertors
{
    /// <summary>
    /// Bound to an IsLast flag: visible on every item but the last (for example a separator).
    /// </summary>
    public class IsLastVisibleConvertor : InverseBoolConverter
    {
    }
}
