/*
 * Stores one value per type in Xamarin.Essentials Preferences, saved as JSON under the type's full
 * name. Reading falls back to a supplied default or to the one from IDefaultsProvider.
 */
using System.Text.Json;
using QUATEZO.Services.Providers;
using Xamarin.Essentials;

namespace QUATEZO.Services.Repositories
{
    public class PreferencesRepository : IPreferencesRepository
    {
        private readonly IDefaultsProvider _defaultsProvider;

        public PreferencesRepository(IDefaultsProvider defaultsProvider)
        {
            _defaultsProvider = defaultsProvider;
        }

        /// <summary>
        /// Throws ArgumentException through the defaults provider when no default exists for T.
        /// </summary>
        public T Get<T>()
        {
            var defaultValue = _defaultsProvider.Get<T>();
            return Get(defaultValue);
        }

        public T Get<T>(T defaultValue)
        {
            // When nothing is stored, Preferences returns the serialized default, which is then
            // deserialized, so the caller gets a new object rather than the default instance
            // itself.
            var serializedValue = Preferences.Get(GetKey<T>(), Serialize(defaultValue));
            var value = Deserialize<T>(serializedValue);
            // A stored JSON "null" deserializes to null for reference types, and defaultValue is
            // returned instead.
            return value ?? defaultValue;
        }

        public void Set<T>(T value)
        {
            Preferences.Set(GetKey<T>(), Serialize(value));
        }

        private string GetKey<T>()
        {
            // The key is the type's full name, for example
            // "QUATEZO.Models.Configs.ApplicationConfiguration", so renaming or moving the type no
            // longer finds earlier values.
            return typeof(T).ToString();
        }

        private string Serialize<T>(T value)
        {
            return JsonSerializer.Serialize(value);
        }

        private T Deserialize<T>(string text)
        {
            return JsonSerializer.Deserialize<T>(text);
        }
    }
}
