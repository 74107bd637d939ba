namespace SelriTra.Framework.IoC
{
    /// <summary>
    /// Type instances that can perform property injections
    /// in a given instance.
    /// </summary>
    public interface IPropertyInjector
    {
        /// <summary>
        /// Injects properties into the <paramref name="target"/>.
        /// </summary>
        /// <param name="target">Instance who's properties should be injected.</param>
        /// <param name="options">Options used in validating what should be injected and how.</param>
        void Inject(object target, IPropertyInjectorOptions options = null);
    }

    /// <summary>
    /// Options used whenever attempting to inject a property.
    /// </summary>
    public interface IPropertyInjectorOptions
    {
        /// <summary>
        /// Property injection modifier.
        /// </summary>
        QUATEZOPropertyInjection InjectIntoProperties { get; }

        /// <summary>
        /// Specifies whether or not to throw an exception when a property fails to inject.
        /// </summary>
        bool ThrowIfPropertyInjectionFails { get; }
    }
}
