// Stand-in for Xamarin.Essentials.Preferences (the served package throws NotImplementedInReferenceAssemblyException
// off a device): the values are kept in preferences.json in the device's data folder (the app's MyDocuments).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object locker = new object();

        static string FilePath(string name) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), name);

        /// <summary>
        /// Every Get and Set reloads the whole file and every Set rewrites it, so edits to the file
        /// between calls show at once; the real class uses the platform's store (SharedPreferences
        /// on Android, NSUserDefaults on iOS).
        /// </summary>
        static Dictionary<string, string> Load(string path)
        {
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        internal static string Read(string key, string file = "preferences.json")
        {
            lock (locker)
                return Load(FilePath(file)).TryGetValue(key, out var value) ? value : null;
        }

        internal static void Write(string key, string value, string file = "preferences.json")
        {
            lock (locker)
            {
                var values = Load(FilePath(file));
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath(file)));
                File.WriteAllText(FilePath(file), JsonSerializer.Serialize(values));
            }
        }

        public static string Get(string key, string defaultValue) => Read(key) ?? defaultValue;
        public static int Get(string key, int defaultValue) => Read(key) is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static bool Get(string key, bool defaultValue) => Read(key) is string s ? bool.Parse(s) : defaultValue;
        public static DateTime Get(string key, DateTime defaultValue) =>
            Read(key) is string s ? DateTime.FromBinary(long.Parse(s, CultureInfo.InvariantCulture)) : defaultValue;

        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, bool value) => Write(key, value.ToString());
        public static void Set(string key, DateTime value) => Write(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
    }
}
