// Part of the engine stand-in (stubs/UnityEngine): PlayerPrefs, kept as JSON in the file
// StandIn.PrefsPath (default "unity.prefs" in the working folder), loaded lazily and written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_store;

        static Store Data
        {
            get
            {
                if (s_store == null)
                {
                    string path = StandIn.PrefsPath;
                    s_store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : null;
                    if (s_store == null) s_store = new Store();
                }
                return s_store;
            }
        }

        // Forget the loaded values; the next call reads the file again.
        internal static void Unload() { s_store = null; }

        public static void Save()
        {
            File.WriteAllText(StandIn.PrefsPath, JsonSerializer.Serialize(Data));
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int value; return Data.ints.TryGetValue(key, out value) ? value : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float value; return Data.floats.TryGetValue(key, out value) ? value : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string value; return Data.strings.TryGetValue(key, out value) ? value : defaultValue; }

        /// <summary>
        /// Each setter, DeleteKey and DeleteAll write the file at once, whereas Unity keeps changes
        /// in memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; Save(); }

        public static bool HasKey(string key)
        {
            return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key) { Remove(key); Save(); }

        public static void DeleteAll()
        {
            s_store = new Store();
            Save();
        }

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }
    }
}
