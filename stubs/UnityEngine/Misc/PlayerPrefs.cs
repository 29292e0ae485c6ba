// Stand-in for UnityEngine.PlayerPrefs (Unity engine): the save store, kept in memory and written to
// playerprefs.txt under Application.persistentDataPath on Save and at quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        const string k_fileName = "playerprefs.txt";

        // Each value keeps its kind: 'i' int, 'f' float, 's' string.
        struct Entry
        {
            public char kind;
            public int i;
            public float f;
            public string s;
        }

        static Dictionary<string, Entry> s_values;

        static Dictionary<string, Entry> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = Load();
                }
                return s_values;
            }
        }

        /// <summary>
        /// Unity keeps PlayerPrefs in the platform's own store, which on Android is the app's
        /// shared preferences, not a file under Application.persistentDataPath; here the prefs live
        /// in playerprefs.txt in that folder, which tests can read or delete.
        /// </summary>
        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, k_fileName); }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static int GetInt(string key)
        {
            Entry e;
            return Values.TryGetValue(key, out e) && e.kind == 'i' ? e.i : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = new Entry { kind = 'i', i = value };
        }

        public static float GetFloat(string key)
        {
            Entry e;
            return Values.TryGetValue(key, out e) && e.kind == 'f' ? e.f : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = new Entry { kind = 'f', f = value };
        }

        public static string GetString(string key)
        {
            Entry e;
            return Values.TryGetValue(key, out e) && e.kind == 's' ? e.s : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = new Entry { kind = 's', s = value ?? "" };
        }

        public static void Save()
        {
            Flush();
        }

        // Every pref as a "key = value" line, in key order (the host's prefs command).
        public static IEnumerable<string> Dump()
        {
            List<string> keys = new List<string>(Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                yield return key + " = " + ValueText(Values[key]);
            }
        }

        // Writes the file (Save, and the host at quit). Nothing is written before the prefs are used.
        internal static void Flush()
        {
            if (s_values == null)
            {
                return;
            }
            List<string> keys = new List<string>(s_values.Keys);
            keys.Sort(StringComparer.Ordinal);
            StringBuilder sb = new StringBuilder();
            foreach (string key in keys)
            {
                Entry e = s_values[key];
                sb.Append(e.kind).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(ValueText(e))).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        // Forgets the values in memory; the next use reads the file again (tests that switch folders).
        internal static void Reload()
        {
            s_values = null;
        }

        static string ValueText(Entry e)
        {
            switch (e.kind)
            {
                case 'i':
                    return e.i.ToString(CultureInfo.InvariantCulture);
                case 'f':
                    return e.f.ToString("R", CultureInfo.InvariantCulture);
                default:
                    return e.s;
            }
        }

        static Dictionary<string, Entry> Load()
        {
            Dictionary<string, Entry> values = new Dictionary<string, Entry>();
            string path = FilePath;
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllText(path, Encoding.UTF8).Split('\n'))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3 || parts[0].Length != 1)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                Entry e = new Entry { kind = parts[0][0] };
                if (e.kind == 'i' && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out e.i))
                {
                    values[key] = e;
                }
                else if (e.kind == 'f' && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out e.f))
                {
                    values[key] = e;
                }
                else if (e.kind == 's')
                {
                    e.s = text;
                    values[key] = e;
                }
            }
            return values;
        }

        // Backslash, tab, newline and carriage return are written as \\, \t, \n and \r.
        static string Escape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    switch (s[i])
                    {
                        case 't': sb.Append('\t'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        default: sb.Append(s[i]); break;
                    }
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
