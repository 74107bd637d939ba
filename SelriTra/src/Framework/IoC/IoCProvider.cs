/*
 * Every registration stores a parameterless factory in one dictionary keyed by service type, and
 * every resolve looks that factory up and calls it. Singleton styles wrap creation in a Lazy, so
 * the first resolve builds the object and later ones return it. Transient styles call Create each
 * time. Registering a type again replaces its earlier factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUATEZO.Base.Injection;

namespace SelriTra.Framework.IoC
{
    /// <summary>
    /// The container behind ServiceLocator and the modules' IServiceRegistrar: each type maps to a
    /// factory; singletons are built once on first use, implementations get their constructor
    /// arguments resolved from the container.
    /// </summary>
    public class IoCProvider : IContainer, IServiceRegistrar
    {
        readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

        public void RegisterSingleton<T>(T instance) where T : class => Register(typeof(T), () => instance);

        public void RegisterSingleton<T>(Func<T> create) where T : class
        {
            // Lazy's default mode is thread-safe, so create runs at most once even when first
            // resolves happen at the same time.
            var lazy = new Lazy<T>(create);
            Register(typeof(T), () => lazy.Value);
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Func<object> factory;
            // The lock covers only the lookup. The factory runs outside it, so a factory that
            // resolves its own dependencies does not hold the lock while doing so.
            lock (factories)
            {
                // An unregistered type throws, and so does any unregistered constructor parameter
                // type met during Create.
                if (!factories.TryGetValue(type, out factory))
                    throw new InvalidOperationException($"{type.FullName} is not registered");
            }
            return factory();
        }

        public TClass Get<TClass>() where TClass : class => Resolve<TClass>();

        public object Get(Type type) => Resolve(type);

        public void AddSingleton<TService, TImplementation>() where TService : class where TImplementation : class, TService
        {
            var lazy = new Lazy<object>(() => Create(typeof(TImplementation)));
            Register(typeof(TService), () => lazy.Value);
        }

        public void AddSingleton(Type type)
        {
            var lazy = new Lazy<object>(() => Create(type));
            Register(type, () => lazy.Value);
        }

        public void AddSingleton<T>(T instance) where T : class => RegisterSingleton(instance);

        public void AddTransient<TService, TImplementation>() where TService : class where TImplementation : class, TService
            => Register(typeof(TService), () => Create(typeof(TImplementation)));

        public void AddTransient(Type type) => Register(type, () => Create(type));

        void Register(Type type, Func<object> factory)
        {
            lock (factories)
                factories[type] = factory;
        }

        /// <summary>
        /// Uses the public constructor with the most parameters.
        /// </summary>
        object Create(Type type)
        {
            // For example, with constructors (), (A) and (A, B), the two-parameter one is used and
            // A and B are resolved first. A type with no public constructor makes First throw.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }
}
