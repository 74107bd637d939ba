namespace SelriTra.Framework.Validations
{
    /// <summary>
    /// Contract for a class that will be used as a validation rule.
    /// </summary>
    /// <typeparam name="T">Type of value from which parameters can be put in</typeparam>
    public interface IValidationRule<in T>
    {
        /// <summary>
        /// Validation's notification message.
        /// </summary>
        string ValidationMessage { get; set; }

        /// <summary>
        /// Executes the validation rule. 
        /// </summary>
        /// <param name="value">Data make use dependent on the validation rule</param>
        bool Check(T value);
    }
}
