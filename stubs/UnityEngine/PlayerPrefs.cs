// Stand-in for UnityEngine's PlayerPrefs: a text file (UNITY_PLAYERPREFS or playerprefs.txt), one "key<TAB>type<TAB>value" a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p;
            }
        }

        static Dictionary<string, object> D
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return data;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string k = Unescape(p[0]), v = Unescape(p[2]);
                    if (p[1] == "i") data[k] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (p[1] == "f") data[k] = float.Parse(v, CultureInfo.InvariantCulture);
                    else data[k] = v;
                }
                return data;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                b.Append(c);
            }
            return b.ToString();
        }

        public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => D.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        /// <summary>
        /// The setters and DeleteAll change only the in-memory table, and the file changes only in
        /// Save, while Unity also writes its preferences to disk when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) => D[key] = value;
        public static void SetFloat(string key, float value) => D[key] = value;
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteAll() => D.Clear();

        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in D)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                b.Append(Escape(kv.Key)).Append('\t').Append(t).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(FilePath, b.ToString());
        }
    }
}
