/*
 * Resolves registered services by generic type parameter or by runtime Type.
 */
using System;

namespace QUATEZO.Base.Injection
{
    public interface IContainer
    {
        TClass Get<TClass>() where TClass : class;
        object Get(Type type);
    }
}
