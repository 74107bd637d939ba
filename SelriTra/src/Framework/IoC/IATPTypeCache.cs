/*
 * Declares a cache of types keyed three ways: by lower-case full name, by full name and by short
 * name. The cache is filled by adding assemblies.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelriTra.Framework.IoC
{
    public interface IATPTypeCache<TType>
    {
        Dictionary<string, Type> LowerCaseFullNameCache { get; }
        Dictionary<string, Type> FullNameCache { get; }
        Dictionary<string, Type> NameCache { get; }
        void AddAssembly(Assembly assembly);
    }
}
