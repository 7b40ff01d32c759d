// Stand-in for the Unity engine (UnityEngine): time, input, log, player prefs, application settings, attributes, yield instructions.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        /// <summary>
        /// Output goes to standard output, with warnings and errors marked only by a text prefix,
        /// not to Unity's console or log file.
        /// </summary>
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Out.WriteLine(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
    }

    public enum KeyCode
    {
        Alpha0 = 48,
        G = 103,
        O = 111,
        P = 112,
        R = 114,
        T = 116,
        Y = 121,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        // True during the frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, with an empty default (so PlayerPrefs.txt lands in the working
        /// directory), whereas Unity's paths are read-only and set by the platform.
        /// </summary>
        public static string streamingAssetsPath { get; set; } = "";
        public static string persistentDataPath { get; set; } = "";
        public static int targetFrameRate { get; set; }
    }

    // Kept in <persistentDataPath>/PlayerPrefs.txt (one "key<TAB>value" line each), read on first use.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> s_Ints;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, int> Ints
        {
            get
            {
                if (s_Ints == null)
                {
                    s_Ints = new Dictionary<string, int>();
                    foreach (string line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])
                    {
                        string[] kv = line.Split('\t');
                        s_Ints[kv[0]] = int.Parse(kv[1]);
                    }
                }
                return s_Ints;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Ints[key] = value;

        /// <summary>
        /// Nothing else writes the file here, so values not saved are lost on EngineHost.Reset;
        /// Unity also writes preferences when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = new List<string>();
            foreach (var kv in Ints)
            {
                lines.Add(kv.Key + "\t" + kv.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame { }
}
