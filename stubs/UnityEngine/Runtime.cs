// Stand-in for the Unity engine's runtime services: Debug (prints), Time (simulated), Input (keys
// from the host), PlayerPrefs (kept in a file whose path is the setting UNITY_PLAYERPREFS), Resources
// (TextAssets and prefab views under src/Resources), Application (scene loading, OpenURL, Quit),
// AsyncOperation and the coroutine yield instructions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        /// <summary>The host presses a key: it reads as down during the next frame.</summary>
        public static void press(KeyCode key) { s_down.Add(key); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;

        public static string path
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                if (!string.IsNullOrEmpty(p)) return p;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player", "playerprefs.txt");
            }
        }

        internal static void reload() { s_values = null; }
        static Dictionary<string, object> values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (!File.Exists(path)) return s_values;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
                    s_values[p[0]] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
                return s_values;
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, values.Select(kv =>
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
                return kv.Key + "\t" + t + "\t" + v.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
            }));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        /// <summary>A TextAsset for path.json or path.txt, a prefab for a view, null when nothing is there.</summary>
        public static Object Load(string path)
        {
            if (s_cache.TryGetValue(path, out Object o)) return o;
            string dir = View.Dir("Resources");
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string f = Path.Combine(dir, path + ext);
                if (File.Exists(f)) o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
            }
            if (o == null && File.Exists(Path.Combine(dir, path + ".view"))) o = View.Load(dir, path, true)[0];
            s_cache[path] = o;
            return o;
        }
        public static void UnloadUnusedAssets() { }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int frames;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        internal static bool s_quit;
        public static bool isQuitting { get { return s_quit; } }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { scene = name };
            PlayerLoop.s_loads.Add(op);
            return op;
        }
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name) { LoadLevelAsync(name).frames = 2; }
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
        public static void Quit() { Console.WriteLine("quit"); s_quit = true; }
    }

    public static class WWW
    {
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }
}
