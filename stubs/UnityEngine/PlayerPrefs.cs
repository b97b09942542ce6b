// Stand-in for UnityEngine.PlayerPrefs (UnityEngine.dll): a JSON file under Application.persistentDataPath, loaded lazily.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value is kept with its kind ("s" string: the only kind src/ uses).
        class Entry
        {
            public string kind { get; set; }
            public string value { get; set; }
        }

        static Dictionary<string, Entry> prefs;
        static readonly object gate = new object();

        /// <summary>
        /// Values are kept in PlayerPrefs.json inside persistentDataPath in this stub. Unity
        /// instead keeps PlayerPrefs in a platform store, such as the registry on Windows, apart
        /// from persistentDataPath.
        /// </summary>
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

        public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }

        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }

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
