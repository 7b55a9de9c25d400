// Stand-in for UnityEngine: PlayerPrefs, kept as JSON in <persistentDataPath>/PlayerPrefs.json (written on every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>key -> [type ("int", "string"), value]</summary>
        private static Dictionary<string, string[]> s_prefs;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string[]> Prefs
        {
            get
            {
                if (s_prefs == null)
                {
                    string path = FilePath;
                    s_prefs = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string[]>>(File.ReadAllText(path))
                        : null;
                    if (s_prefs == null) s_prefs = new Dictionary<string, string[]>();
                }
                return s_prefs;
            }
        }

        private static void Set(string key, string type, string value)
        {
            Prefs[key] = new[] { type, value };
            // In this stub each Set writes the whole file at once; Unity keeps changes in memory
            // until PlayerPrefs.Save or a clean quit.
            Save();
        }

        private static string Get(string key, string type)
        {
            string[] entry;
            if (Prefs.TryGetValue(key, out entry) && entry[0] == type) return entry[1];
            return null;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "int");
            return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, "string", value);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key, "string");
            return v ?? defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
        }
    }
}
