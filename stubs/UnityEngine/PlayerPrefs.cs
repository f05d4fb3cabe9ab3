// Stand-in for the Unity engine (not Unity's code): PlayerPrefs kept in the text file that the
// PLAYERPREFS environment variable names (default PlayerPrefs.txt in the working folder), read at
// first use and written by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string[] entry in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
                        values[entry[0]] = entry[1] == "int" ? int.Parse(entry[2], CultureInfo.InvariantCulture) : (object)float.Parse(entry[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        /// <summary>
        /// Only this call writes the file, while Unity also writes the prefs when the application
        /// quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p =>
            p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }
}
