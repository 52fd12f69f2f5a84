// Stand-in for PreviewLabs.PlayerPrefs: a key/value store kept in memory and written to
// PlayerPrefs.txt under Application.persistentDataPath on Flush; a new start (or another data
// folder) reads that file back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Store
        {
            get
            {
                // Whenever Application.persistentDataPath differs from the folder last read, the
                // store is cleared and read again from the new folder's file, so values not yet
                // flushed are dropped. PreviewLabs reads its file once.
                if (loadedFrom != FilePath) Load();
                return store;
            }
        }

        static void Load()
        {
            store.Clear();
            loadedFrom = FilePath;
            if (!File.Exists(loadedFrom)) return;
            foreach (string line in File.ReadAllLines(loadedFrom))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "int": store[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "bool": store[key] = value == "True"; break;
                    default: store[key] = value; break;
                }
            }
        }

        public static void Flush()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> entry in Store)
            {
                string type = entry.Value is int ? "int" : entry.Value is bool ? "bool" : "string";
                text.Append(type).Append('\t').Append(Escape(entry.Key)).Append('\t').Append(Escape(Convert.ToString(entry.Value, CultureInfo.InvariantCulture))).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, text.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    result.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
                }
                else result.Append(s[i]);
            }
            return result.ToString();
        }

        public static bool HasKey(string key) { return Store.ContainsKey(key); }

        static T Get<T>(string key, T defaultValue) { return Store.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static bool GetBool(string key, bool defaultValue = false) { return Get(key, defaultValue); }

        public static void SetInt(string key, int value) { Store[key] = value; }
        public static void SetString(string key, string value) { Store[key] = value; }
        public static void SetBool(string key, bool value) { Store[key] = value; }
    }
}
