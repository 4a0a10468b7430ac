// Stand-in for the Unity engine's Debug, Time, PlayerPrefs, Resources, TextAsset and
// ExecuteInEditMode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A plain writable field here, while Unity's Time.deltaTime is read-only and set by the
        /// engine.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, one key=value line each.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Rewrites the whole file on every call, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>A TextAsset from Resources/path.csv beside the program, or a registered prefab.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                // A missing file throws here, while Unity's Resources.Load returns null for an
                // unknown path.
                string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv"));
                return new TextAsset { name = path, text = text } as T;
            }
            GameObject prefab;
            prefabs.TryGetValue(path, out prefab);
            return prefab as T;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
