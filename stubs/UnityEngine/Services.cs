// Stand-in for the Unity engine (not Unity's code): time, input, saved preferences, logging and
// the application, written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// There is no keyboard or mouse here: buttons and axes are what the user's stand-in sets
    /// through CrossPlatformInputManager, keys what Host.PressKey sets. A press or a release is
    /// seen for one frame, the next one that runs.
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pendingDown = new HashSet<string>(), pendingUp = new HashSet<string>();
        internal static readonly HashSet<string> heldNext = new HashSet<string>();
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>(), held = new HashSet<string>();
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void BeginFrame()
        {
            down = new HashSet<string>(pendingDown);
            up = new HashSet<string>(pendingUp);
            held = new HashSet<string>(heldNext);
            keys = new HashSet<KeyCode>(pendingKeys);
            pendingDown.Clear();
            pendingUp.Clear();
            pendingKeys.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            heldNext.Clear();
            pendingKeys.Clear();
            pendingDown.Clear();
            pendingUp.Clear();
            BeginFrame();
        }

        public static float GetAxis(string axisName)
        {
            // An axis never set reads 0 here. Unity throws an ArgumentException for an axis name
            // that is not set up.
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        internal static bool GetButtonUp(string buttonName)
        {
            return up.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }
    }

    /// <summary>
    /// Ints and strings by key, kept in memory until Save writes them to a file under
    /// Application.persistentDataPath, which the next run reads back.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints;
        private static Dictionary<string, string> strings;

        private sealed class Saved
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static void Load()
        {
            if (ints != null)
            {
                return;
            }
            Saved saved = File.Exists(FilePath) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(FilePath)) : null;
            ints = saved?.ints ?? new Dictionary<string, int>();
            strings = saved?.strings ?? new Dictionary<string, string>();
        }

        internal static void Reset()
        {
            ints = null;
            strings = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Load();
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            strings.Remove(key);
            ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            Load();
            return strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load();
            ints.Remove(key);
            strings[key] = value;
        }

        public static bool HasKey(string key)
        {
            Load();
            return ints.ContainsKey(key) || strings.ContainsKey(key);
        }

        internal static Dictionary<string, string> Snapshot()
        {
            Load();
            var all = new Dictionary<string, string>(strings);
            foreach (KeyValuePair<string, int> pair in ints)
            {
                all[pair.Key] = pair.Value.ToString();
            }
            return all;
        }

        /// <summary>
        /// Nothing reaches the file but through Save. Unity also writes preferences to disk when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            Load();
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(new Saved { ints = ints, strings = strings }));
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");

        /// <summary>
        /// There is no browser: the address is logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class QualitySettings
    {
        internal static int level;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    /// <summary>
    /// The game's log goes to standard error.
    /// </summary>
    public static class Debug
    {
        internal static TextWriter log = Console.Error;

        public static void Log(object message)
        {
            log.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            log.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            log.WriteLine("Error: " + message);
        }
    }
}
