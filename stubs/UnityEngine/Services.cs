// Stand-in for the Unity engine (UnityEngine): Resources, Screen, Application, Debug, PlayerPrefs and Time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> sRegistered = new Dictionary<string, Object>();
        private static GameObject sHolder;

        // The host supplies the editor's assets (prefabs, textures) under their Resources path. A root GameObject is
        // parked under an inactive holder object so that, like an asset, it never runs Awake/Update; its clones
        // keep its own activeSelf.
        public static void Register(string path, Object obj)
        {
            sRegistered[path] = obj;
            if (obj is GameObject go && go.transform.parent == null)
            {
                if (sHolder == null || sHolder.destroyed)
                {
                    sHolder = new GameObject("Resources");
                    sHolder.SetActive(false);
                }
                go.transform.SetParent(sHolder.transform, false);
            }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // What the host registered under that path, else Resources/<path>.txt next to the program as a TextAsset,
        // else null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (sRegistered.TryGetValue(path, out Object obj) && !obj.destroyed && systemTypeInstance.IsInstanceOfType(obj))
                return obj;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        internal static void Reset()
        {
            sRegistered.Clear();
            sHolder = null;
        }
    }

    public sealed class Screen
    {
        public static int width { get; set; } = 1136;
        public static int height { get; set; } = 640;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public sealed class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

        // The name given to the last LoadLevel call; no scene is loaded.
        public static string loadedLevelName { get; private set; } = "";

        public static void LoadLevel(string name) { loadedLevelName = name; }

        internal static void Reset()
        {
            platform = RuntimePlatform.WindowsEditor;
            loadedLevelName = "";
        }
    }

    public sealed class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // Kept in memory only.
    public sealed class PlayerPrefs
    {
        private static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();

        public static void SetString(string key, string value) { sValues[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return sValues.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { sValues[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return sValues.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static void DeleteKey(string key) { sValues.Remove(key); }
        public static void DeleteAll() { sValues.Clear(); }
    }

    public sealed class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
    }
}
