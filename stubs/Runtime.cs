// Stand-in for the game engine's runtime services (UnityEngine): time, keyboard input that the host
// drives, PlayerPrefs kept in a file, Application.OpenURL that prints, and Debug logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = Engine.frameTime;
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = Engine.frameTime * timeScale;
            unscaledTime += Engine.frameTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = 0;
        }
    }

    public enum KeyCode { A, D, P, S, W, Escape }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

        public static bool GetKey(KeyCode key) => held.ContainsKey(key);

        /// <summary>True only on the first frame that the key is held.</summary>
        public static bool GetKeyDown(KeyCode key) => held.TryGetValue(key, out int frame) && frame == Time.frameCount;

        /// <summary>The host holds a key from the next frame on.</summary>
        public static void Press(KeyCode key) => held[key] = Time.frameCount + 1;

        public static void Release(KeyCode key) => held.Remove(key);

        internal static void ReleaseAll() => held.Clear();
    }

    /// <summary>Saved values, kept in memory and written to the file at path by Save.</summary>
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, string> stored;

        public static string path
        {
            get => file;
            set { file = value; stored = null; }
        }

        static Dictionary<string, string> Values => stored ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value.ToString();

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void DeleteAll() => Values.Clear();

        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame: all but the kept objects go, and the scene is built.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
