/*
 * Marks a class with the type to use as its binding context, which callers read back through
 * GetBindingContextType.
 */
using System;

namespace QUATEZO.ViewModels
{
    [AttributeUsage(validOn: AttributeTargets.Class)]
    public class DataBindingContextAttribute : Attribute
    {
        private readonly Type _bindingContextType;

        public DataBindingContextAttribute(Type bindingContextType)
        {
            // A null type is stored as given.
            _bindingContextType = bindingContextType;
        }

        public Type GetBindingContextType()
        {
            return _bindingContextType;
        }
    }
}
