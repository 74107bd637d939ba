/*
 * Three modes read through IPropertyInjectorOptions.InjectIntoProperties; None is the zero value.
 */
namespace SelriTra.Framework.IoC
{
    public enum QUATEZOPropertyInjection
    {
        None,
        QUATEZOInjectInterfaceProperties,
        AllInterfaceProperties
    }
}
