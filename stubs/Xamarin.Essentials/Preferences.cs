// Stand-in for Xamarin.Essentials.Preferences (the served package's netstandard build throws).
// Values are kept as invariant text in one JSON file, preferences.json, in the data folder:
//   ESSENTIALS_DATA_DIR if that environment variable is set (tests and the host use it for a
//   clean folder), otherwise <LocalApplicationData>/SelriTra.
// The variable is read on each call, so changing it switches to another file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object sync = new object();
        static string loadedPath;
        static Dictionary<string, string> values;

        internal static string DataFolder =>
            Environment.GetEnvironmentVariable("ESSENTIALS_DATA_DIR") is string dir && dir.Length > 0
                ? dir
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelriTra");

        public static bool ContainsKey(string key)
        {
            lock (sync)
                return Load().ContainsKey(key);
        }

        public static void Remove(string key)
        {
            lock (sync)
            {
                if (Load().Remove(key))
                    Save();
            }
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue, s => s);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue, s => int.Parse(s, CultureInfo.InvariantCulture));
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue, bool.Parse);
        public static DateTime Get(string key, DateTime defaultValue) =>
            Read(key, defaultValue, s => DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));

        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, bool value) => Write(key, value.ToString());
        /// <summary>
        /// The stub keeps a DateTime as round-trip ("o") text, whereas Xamarin.Essentials stores it
        /// as its 64-bit ToBinary value; in both cases the Kind comes back with the value.
        /// </summary>
        public static void Set(string key, DateTime value) => Write(key, value.ToString("o", CultureInfo.InvariantCulture));

        static T Read<T>(string key, T defaultValue, Func<string, T> parse)
        {
            lock (sync)
                return Load().TryGetValue(key, out var text) && text != null ? parse(text) : defaultValue;
        }

        static void Write(string key, string value)
        {
            lock (sync)
            {
                Load()[key] = value;
                Save();
            }
        }

        static DataContractJsonSerializer Serializer =>
            new DataContractJsonSerializer(typeof(Dictionary<string, string>),
                new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });

        static string FilePath => Path.Combine(DataFolder, "preferences.json");

        static Dictionary<string, string> Load()
        {
            var path = FilePath;
            if (path == loadedPath)
                return values;
            values = new Dictionary<string, string>();
            if (File.Exists(path))
                using (var stream = File.OpenRead(path))
                    values = (Dictionary<string, string>)Serializer.ReadObject(stream);
            loadedPath = path;
            return values;
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
            using (var stream = File.Create(loadedPath))
                Serializer.WriteObject(stream, values);
        }
    }
}
