using System;

namespace SelriTra.Framework.IoC
{
    /// <summary>
    /// All members are getters, so the options are fixed by the implementation. Property injection
    /// uses PropertyInjectorType, with PropertyInjectorOptions as the defaults for new instances.
    /// </summary>
    public interface IIoCOptions
    {
        /// <summary>
        /// Throws a <see cref="StackOverflowException"/> when circular dependenices are detected by the container.
        /// Default: true
        /// </summary>
        bool TryToDetectSingletonCircularReferences { get; }

        /// <summary>
        /// Throws a <see cref="StackOverflowException"/> when circular dependenices are detected by the container during a dynamic resolution.
        /// Default: true
        /// </summary>
        /// <remarks>Turning this off might result in a stack overflow.</remarks>
        bool TryToDetectDynamicCircularReferences { get; }

        /// <summary>
        /// Automatically disposes of instances if a property injection fails.
        /// Default: true
        /// </summary>
        bool CheckDisposeIfPropertyInjectionFails { get; }

        /// <summary>
        /// The type that should be used to perform all property injections.
        /// </summary>
        Type PropertyInjectorType { get; }

        /// <summary>
        /// Default property injection options that should be used when
        /// building new instances.
        /// </summary>
        IPropertyInjectorOptions PropertyInjectorOptions { get; }
    }
}
