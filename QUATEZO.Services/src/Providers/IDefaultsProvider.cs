/*
 * Defines the contract for looking up the default value of a type.
 */
namespace QUATEZO.Services.Providers
{
    public interface IDefaultsProvider
    {
        T Get<T>();
    }
}
