// Stands in for UnityEngine.PlayerPrefs: in memory; the setting PLAYERPREFS_FILE names a file loaded at start and written on each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// All prefs live in one static dictionary, loaded once when the class is first used. A getter
    /// returns the default when the key is missing or was stored as another type.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = Load();

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        static Dictionary<string, object> Load()
        {
            var d = new Dictionary<string, object>();
            string f = FilePath;
            if (string.IsNullOrEmpty(f) || !File.Exists(f)) return d;
            // each entry: [type, value] with type "i", "f" or "s"
            var raw = JsonSerializer.Deserialize<Dictionary<string, JsonElement[]>>(File.ReadAllText(f));
            foreach (var kv in raw)
                d[kv.Key] = kv.Value[0].GetString() switch
                {
                    "i" => kv.Value[1].GetInt32(),
                    "f" => kv.Value[1].GetSingle(),
                    _ => (object)kv.Value[1].GetString()
                };
            return d;
        }

        static void Changed()
        {
            string f = FilePath;
            if (string.IsNullOrEmpty(f)) return;
            var raw = prefs.ToDictionary(kv => kv.Key, kv => new object[] { kv.Value is int ? "i" : kv.Value is float ? "f" : "s", kv.Value });
            File.WriteAllText(f, JsonSerializer.Serialize(raw));
        }

        internal static void Reload() => prefs = Load();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) && v is float x ? x : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { prefs[key] = value; Changed(); }
        public static void SetFloat(string key, float value) { prefs[key] = value; Changed(); }
        public static void SetString(string key, string value) { prefs[key] = value ?? ""; Changed(); }
        public static void DeleteKey(string key) { if (prefs.Remove(key)) Changed(); }
        public static void DeleteAll() { prefs.Clear(); Changed(); }
        public static void Save() => Changed();
    }
}
