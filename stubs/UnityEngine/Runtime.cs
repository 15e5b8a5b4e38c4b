// Stand-in for UnityEngine's runtime statics: Time (follows PlayerLoop's frames), Input and
// Application (set by the host), Screen, Random (Unity's rules, seedable), PlayerPrefs (a real
// store saved to a file that the next run loads), Debug, scenes and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt) { deltaTime = dt; time += deltaTime; frameCount++; }
        internal static void Reset() { deltaTime = 0f; time = 0f; frameCount = 0; }
    }

    public enum KeyCode { None, Escape, Space, Return, Backspace, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1 }

    /// <summary>The host presses keys and mouse buttons and moves the mouse; down/up last one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => mouseHeld[button];
        public static bool GetMouseButtonDown(int button) => mouseDown[button];
        public static bool GetMouseButtonUp(int button) => mouseUp[button];

        /// <summary>Stand-in only: presses or releases a key for the coming frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        /// <summary>Stand-in only: presses or releases a mouse button for the coming frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !mouseHeld[button]) mouseDown[button] = true;
            if (!pressed && mouseHeld[button]) mouseUp[button] = true;
            mouseHeld[button] = pressed;
        }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            Array.Clear(mouseDown, 0, 3); Array.Clear(mouseUp, 0, 3);
        }

        internal static void Reset()
        {
            EndFrame(); held.Clear(); Array.Clear(mouseHeld, 0, 3);
            mousePosition = Vector3.zero;
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum SystemLanguage { Afrikaans, Arabic, Chinese, English, French, German, Japanese, Korean, Spanish, Unknown }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string dataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "Assets");

        /// <summary>Every address OpenURL was asked to open, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static void OpenURL(string url) => openedURLs.Add(url);

        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        /// <summary>Unity saves PlayerPrefs when the player quits.</summary>
        public static bool isQuitting { get; private set; }
        public static void Quit() { PlayerPrefs.Save(); isQuitting = true; }

        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            systemLanguage = SystemLanguage.English;
            openedURLs.Clear();
            isQuitting = false;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }

    /// <summary>Unity's Random: int Range excludes max (min &gt; max gives (max, min]); float Range includes both ends.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static float value => (float)rng.NextDouble();
        public static int Range(int min, int max)
        {
            if (min < max) return min + rng.Next(max - min);
            if (min > max) return min - rng.Next(min - max);
            return min;
        }
        public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));
    }

    /// <summary>
    /// A real key-value store. Save writes it to prefs.txt in the folder named by the environment
    /// variable UNITY_STUB_PREFS (default: a folder under the system's temp folder); the first
    /// access of a run loads it.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        public static string Folder =>
            Environment.GetEnvironmentVariable("UNITY_STUB_PREFS") is string f && f.Length > 0 ? f : Path.Combine(Path.GetTempPath(), "unity-stub-prefs");
        static string FilePath => Path.Combine(Folder, "prefs.txt");

        static Dictionary<string, object> Store
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string key = Uri.UnescapeDataString(p[0]), raw = Uri.UnescapeDataString(p[2]);
                        values[key] = p[1] == "i" ? int.Parse(raw, CultureInfo.InvariantCulture)
                            : p[1] == "f" ? float.Parse(raw, CultureInfo.InvariantCulture) : (object)raw;
                    }
                return values;
            }
        }

        public static void SetInt(string key, int value) => Store[key] = value;
        public static void SetFloat(string key, float value) => Store[key] = value;
        public static void SetString(string key, string value) => Store[key] = value ?? "";
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Store.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Store.ContainsKey(key);
        public static void DeleteKey(string key) => Store.Remove(key);
        public static void DeleteAll() => Store.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FilePath, Store.Select(kv =>
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string raw = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                return Uri.EscapeDataString(kv.Key) + "\t" + type + "\t" + Uri.EscapeDataString(raw);
            }));
        }

        /// <summary>Stand-in only: a copy of every key and its value, for a host to print what changed.</summary>
        public static Dictionary<string, object> Snapshot() => new Dictionary<string, object>(Store);

        /// <summary>Stand-in only: forgets the values in memory; the next access reads the saved file, as a new run would.</summary>
        public static void Unload() => values = null;
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; } = true;
        /// <summary>Stand-in only: when false (the default), Log and LogWarning write nothing.</summary>
        public static bool echo { get; set; }
        public static readonly List<string> errors = new List<string>();
        public static void Log(object message) { if (echo) Console.WriteLine(message); }
        public static void LogWarning(object message) => Log(message);
        public static void LogWarning(object message, Object context) => Log(message);
        public static void LogError(object message) { errors.Add(Convert.ToString(message)); if (echo) Console.Error.WriteLine(message); }
        public static void LogError(object message, Object context) => LogError(message);
        public static void Break() { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
    }

    public static class Resources
    {
        /// <summary>Every live component of the type, on active and inactive objects alike.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type) => PlayerLoop.AllComponents(type).ToArray();
    }

    public static class WWW
    {
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string EscapeURL(string s, System.Text.Encoding e) => Uri.EscapeDataString(s ?? "");
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "", buildIndex = 0 };
        static readonly List<string> order = new List<string>();

        public static Scene GetActiveScene() => active;

        /// <summary>Makes the scene the active one and destroys every object not kept by DontDestroyOnLoad. A name that
        /// differs only in case from a scene already known loads that scene, under its own name.</summary>
        public static void LoadScene(string name)
        {
            name = order.Find(known => string.Equals(known, name, StringComparison.OrdinalIgnoreCase)) ?? name;
            SetActiveSceneName(name);
            PlayerLoop.LoadScene(name);
        }

        public static void LoadScene(int index) => LoadScene(index >= 0 && index < order.Count ? order[index] : index.ToString());

        /// <summary>Stand-in only: names the scene a host has built, without clearing anything.</summary>
        public static void SetActiveSceneName(string name)
        {
            if (!order.Contains(name)) order.Add(name);
            active = new Scene { name = name, buildIndex = order.IndexOf(name) };
        }

        internal static void Reset() { active = new Scene { name = "", buildIndex = 0 }; order.Clear(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Only imported by the scripts; a namespace needs a type to exist.</summary>
    public interface ISocialPlatform { }
}
