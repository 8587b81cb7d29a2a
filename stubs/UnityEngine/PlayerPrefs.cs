// Stand-in for Unity's PlayerPrefs (engine not available here): keys and values kept in the file
// PlayerPrefs.txt under Application.persistentDataPath, written on each set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        // One "key<TAB>value" a line; values are kept with their backslashes, tabs and newlines escaped.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values is not null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s) => Regex.Unescape(s);

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Every set rewrites the whole file, while Unity keeps changes in memory until
            // PlayerPrefs.Save or until the application quits.
            File.WriteAllLines(FilePath, values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value ?? "");
    }
}
