/*
 * Defines the contract for storing and reading one preference value per type.
 */
namespace QUATEZO.Services.Repositories
{
    public interface IPreferencesRepository
    {
        T Get<T>();

        T Get<T>(T defaultValue);

        void Set<T>(T value);
    }
}
