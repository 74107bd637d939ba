namespace QUATEZO.Base.Injection
{
    /// <summary>
    /// Each module implements this to add its own registrations to the shared registrar.
    /// </summary>
    public interface IModuleRegistrar
    {
        /// <summary>
        /// Used by IOC container to register the classes implementations
        /// </summary>
        void Register(IServiceRegistrar serviceCollection);
    }
}
