/*
 * Deserializes an embedded JSON resource named after type T and registers the resulting instance
 * as a singleton with the given registrar.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace QUATEZO.Base.Injection
{
    public static class EmbeddedConfigurationLoader
    {
        public static void LoadConfiguration<T>(
            Assembly mainAssembly,
            IServiceRegistrar serviceRegistrar
        ) where T : class
        {
            string configurationJsonFileName = typeof(T).Name + ".json";
            // Resource names are matched by suffix, so Single throws when none or several end with
            // the file name, e.g. both Settings.json and AppSettings.json for type Settings.
            var fileResource = mainAssembly
                .GetManifestResourceNames()
                // ReSharper disable once PossibleNullReferenceException -> If the file doesn't exist it should fail.
                .Single(str => str.EndsWith(configurationJsonFileName));
            using (var stream = mainAssembly.GetManifestResourceStream(fileResource))
            {
                using var bufferedStream = new BufferedStream(stream);
                var model = JsonSerializer.Deserialize<T>(bufferedStream);
                serviceRegistrar.AddSingleton(model);
            }
        }
    }
}
