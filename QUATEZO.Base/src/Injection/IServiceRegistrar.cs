/*
 * Registration surface for the container: singleton or transient lifetimes, as
 * service/implementation pairs or a single concrete type, plus ready-built instances.
 */
using System;

namespace QUATEZO.Base.Injection
{
    public interface IServiceRegistrar
    {
        void AddSingleton<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService;

        void AddSingleton(Type type);

        void AddSingleton<T>(T instance)
            where T : class;

        void AddTransient<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService;

        void AddTransient(Type type);
    }
}
