// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static Store store;
        static bool dirty;
        /// <summary>
        /// Kept as one JSON file under persistentDataPath, where Unity uses the platform's own
        /// preference storage (the registry on Windows, a plist on macOS, shared preferences on
        /// Android).
        /// </summary>
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store S
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
                return store;
            }
        }

        static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); dirty = true; }
        public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
        public static void DeleteKey(string key) => Remove(key);
        public static void DeleteAll() { store = new Store(); dirty = true; }

        public static void Save()
        {
            if (store == null) return;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(store));
            dirty = false;
        }
        internal static void SaveIfDirty() { if (dirty) Save(); }
        internal static void Unload() { store = null; dirty = false; }
    }
}
