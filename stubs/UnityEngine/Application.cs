// Stands in for the Unity engine: Application, Time, Input, Screen, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>At the end of the frame (at once when called outside a frame).</summary>
        public static void LoadLevel(int index) => Engine.RequestLoad(index, null);

        public static void LoadLevel(string name) => Engine.RequestLoad(-1, name);

        public static void Quit() => Engine.QuitRequested = true;

        /// <summary>
        /// Only writes the URL to standard output, unlike Unity, which opens it in the system
        /// browser or in the app that handles it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

        /// <summary>The environment variable GAME_DATA, else the folder GameData in the current directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "GameData") : path;
            }
        }
    }

    public static class Time
    {
        internal static float frameDelta = 1f / 60f;
        internal static bool inFixed;
        static float scale = 1f;

        public static float time { get { return (float)Engine.time; } }
        /// <summary>
        /// Not multiplied by timeScale, unlike Unity, where deltaTime is scaled by it; a timeScale
        /// of 0 leaves this at its full value.
        /// </summary>
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>Unscaled: 1/60 s a frame.</summary>
        public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }
    }

    /// <summary>
    /// Only these two keys are defined, unlike Unity's KeyCode, which covers the whole keyboard and
    /// the mouse and joystick buttons.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        internal static bool mouseDown;
        internal static bool backDown;

        /// <summary>True for button 0 in the frame after Engine.Tap().</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        /// <summary>True for Escape in the frame after Engine.Back().</summary>
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && backDown;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080, unlike Unity, which reports the current window or screen size in
        /// pixels.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    /// <summary>Writes to standard error, the game's log.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message ?? "Null");

        public static void LogFormat(string format, params object[] args) => Console.Error.WriteLine(format, args);


        public static void LogError(object message) => Console.Error.WriteLine(message ?? "Null");
    }

    /// <summary>Kept in PlayerPrefs.txt under persistentDataPath, a "type TAB key TAB value" line each
    /// (invariant culture); written on every change, read again when that folder changes.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, (char type, string value)> values;
        static string folder;

        static Dictionary<string, (char type, string value)> Values
        {
            get
            {
                string path = Application.persistentDataPath;
                if (values == null || folder != path)
                {
                    folder = path;
                    values = new Dictionary<string, (char, string)>();
                    string file = Path.Combine(path, "PlayerPrefs.txt");
                    foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3 && parts[0].Length == 1)
                            values[parts[1]] = (parts[0][0], parts[2]);
                    }
                }
                return values;
            }
        }

        static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out (char type, string value) e) && e.type == type ? e.value : null;
        }

        static void Set(string key, char type, string value)
        {
            Values[key] = (type, value);
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        }


        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var text = new StringBuilder();
            foreach (KeyValuePair<string, (char type, string value)> e in Values)
                text.Append(e.Value.type).Append('\t').Append(e.Key).Append('\t').Append(e.Value.value).Append('\n');
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), text.ToString());
        }
    }
}
