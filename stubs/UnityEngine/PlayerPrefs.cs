// Stand-in for UnityEngine.PlayerPrefs (UnityEngine.dll): a JSON file under Application.persistentDataPath, loaded lazily.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value is kept with its kind: "i" int, "f" float, "s" string.
        class Entry
        {
            public string kind { get; set; }
            public string value { get; set; }
        }

        static Dictionary<string, Entry> prefs;
        static readonly object gate = new object();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? "", "PlayerPrefs.json"); } }

        static Dictionary<string, Entry> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, Entry>();
                try
                {
                    if (!string.IsNullOrEmpty(Application.persistentDataPath) && File.Exists(FilePath))
                        prefs = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, Entry>();
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + e.Message);
                }
                return prefs;
            }
        }

        internal static void Unload() { lock (gate) prefs = null; }

        static void Set(string key, string kind, string value)
        {
            lock (gate)
            {
                Prefs[key] = new Entry { kind = kind, value = value };
                Save();
            }
        }

        static string Get(string key, string kind)
        {
            lock (gate)
                return Prefs.TryGetValue(key, out Entry e) && e.kind == kind ? e.value : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "i");
            return v != null && int.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, "f");
            return v != null && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float r) ? r : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }

        public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                if (Prefs.Remove(key)) Save();
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                Prefs.Clear();
                Save();
            }
        }

        // Every change is written at once (the player would write at pause/quit; a run may end at any time).
        public static void Save()
        {
            lock (gate)
            {
                if (prefs == null || string.IsNullOrEmpty(Application.persistentDataPath)) return;
                try
                {
                    Directory.CreateDirectory(Application.persistentDataPath);
                    File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs: cannot write " + FilePath + ": " + e.Message);
                }
            }
        }
    }
}
