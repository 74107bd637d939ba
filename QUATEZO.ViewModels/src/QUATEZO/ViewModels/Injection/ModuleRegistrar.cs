/*
 * Module registrar that adds no services and leaves the given registrar untouched.
 */
using QUATEZO.Base.Injection;

namespace QUATEZO.ViewModels.Injection
{
    public class ModuleRegistrar : IModuleRegistrar
    {
        public void Register(IServiceRegistrar serviceCollection)
        {
        }
    }
}
