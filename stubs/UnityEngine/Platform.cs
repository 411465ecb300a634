// Stand-in for the Unity engine's services to scripts: time, input, application, screen, logging,
// saved preferences, resources, and the phone's Java side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        R = 114,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
    }

    /// <summary>Set by the host each frame (Engine.Pointer, Engine.Key); there are no touches.</summary>
    public static class Input
    {
        internal static bool down, held, up, overUI;
        internal static KeyCode key;

        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; }
        /// <summary>
        /// Always 0 in this stub, so touch code never runs; Unity counts the fingers on the screen.
        /// </summary>
        public static int touchCount => 0;

        public static Touch GetTouch(int index) => default;
        /// <summary>
        /// Only button 0 ever reads as pressed here; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode k) => k == key;

        internal static void EndFrame()
        {
            down = up = false;
            key = KeyCode.None;
        }

        internal static void Reset()
        {
            EndFrame();
            held = overUI = false;
        }
    }

    public static class Application
    {
        static string root;

        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Fixed false here; Unity gives true when running inside its editor.
        /// </summary>
        public static bool isEditor => false;
        public static string persistentDataPath => Folder("data");
        public static string temporaryCachePath => Folder("cache");

        static string Folder(string name) => Directory.CreateDirectory(Path.Combine(root ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Game"), name)).FullName;

        internal static void Reset(string folder)
        {
            root = folder;
            targetFrameRate = 0;
            PlayerPrefs.store = null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size in this stub; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in one file in Application.persistentDataPath: read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        internal class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        internal static Store store;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store S => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        public static int GetInt(string key, int defaultValue = 0) => S.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => S.Floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => S.Ints[key] = value;
        public static void SetFloat(string key, float value) => S.Floats[key] = value;
        public static void SetString(string key, string value) => S.Strings[key] = value;
        public static bool HasKey(string key) => S.Ints.ContainsKey(key) || S.Floats.ContainsKey(key) || S.Strings.ContainsKey(key);
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(S));
    }

    /// <summary>What the scene registered under a path; a prefab is an asset, never woken or updated.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            assets.TryGetValue(path, out var asset);
            return asset is GameObject g && typeof(Component).IsAssignableFrom(typeof(T)) ? g.GetComponent<T>() : asset as T;
        }

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject g)
            {
                Engine.roots.Remove(g);
                foreach (var t in g.GetComponentsInChildren<Transform>(true))
                    t.gameObject.isAsset = true;
            }
        }
    }

    /// <summary>The phone's Java side is not here: each call writes a line naming the class, method and arguments.</summary>
    public class AndroidJavaClass
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine($"{className}.{methodName}({string.Join(", ", args)})");

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            // Only logs the call and gives default; Unity calls the Java static method and returns
            // its result.
            return default;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
