namespace SelriTra.Framework.Validations
{
    /// <summary>
    /// Any class that can verify itself.
    /// </summary>
    public interface IValidity
    {
        /// <summary>
        /// Returns <code>true</code> if the item is valid,
        /// returns <code>false</code> otherwise.
        /// </summary>
        bool IsValid { get; set; }
    }
}
