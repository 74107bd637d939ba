/*
 * Registers this library's services: only ThreadDispatcher, as a transient implementation of
 * IThreadDispatcher.
 */
using QUATEZO.Base.Threading;

namespace QUATEZO.Base.Injection
{
    public class ModuleRegistrar : IModuleRegistrar
    {
        public void Register(IServiceRegistrar serviceCollection)
        {
            serviceCollection.AddTransient<IThreadDispatcher, ThreadDispatcher>();
        }
    }
}
