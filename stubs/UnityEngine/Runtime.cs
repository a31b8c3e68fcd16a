// Stand-in for the Unity engine's runtime services: Time, Input, PlayerPrefs, Debug, Application,
// Resources, audio, Animator, Gizmos, the inspector attributes and the yield instructions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 0.02f;
        internal static float time;
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }

        public static float deltaTime
        {
            // Every frame lasts a fixed 0.02 seconds of scaled time, where Unity measures each
            // frame's real duration.
            get { return Step * timeScale; }
        }
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape,
        O,
        P,
        T
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // True for the frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    // Writes through to a plain text file when the host gives one; otherwise kept in memory.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        internal static string file;

        public static int GetInt(string key) { return values.TryGetValue(key, out object value) && value is int found ? found : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object value) && value is float found ? found : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object value) && value is string found ? found : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        internal static string Format(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static void Save()
        {
            if (file != null)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, object> pair in values)
                {
                    lines.Add(pair.Key + "\t" + pair.Value.GetType().Name + "\t" + Format(pair.Value));
                }
                File.WriteAllLines(file, lines);
            }
        }

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t', 3);
                    values[parts[0]] = parts[1] == "Int32" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                        : parts[1] == "Single" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
                }
            }
        }
    }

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

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static string version
        {
            // A fixed version here, and the platform below is fixed as well. Unity gives the
            // version set in the player settings and the platform actually running.
            get { return "1.0"; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        // No browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing and returns nothing, where Unity unloads assets no longer referenced and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying;

        // No speaker here: what plays is printed.
        public void Play()
        {
            // Nothing sets isPlaying back to false, whereas Unity's turns false once the clip ends
            // or is stopped.
            isPlaying = true;
            Console.WriteLine("Audio: " + name + " plays" + (mute || AudioListener.pause ? " (silent)" : ""));
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public sealed class Animator : Behaviour
    {
        internal readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            // Any name is stored and no state machine runs, whereas Unity warns when the Animator
            // has no parameter of that name.
            integers[name] = value;
        }
    }

    // The editor's gizmo drawing: each draw is printed.
    public static class Gizmos
    {
        public static Color color = new Color(1, 1, 1, 1);

        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine("Gizmos.DrawSphere " + center + " r=" + Format(radius) + " " + color);
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Console.WriteLine("Gizmos.DrawWireSphere " + center + " r=" + Format(radius) + " " + color);
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine("Gizmos.DrawLine " + from + " " + to + " " + color);
        }

        static string Format(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type;

        public RequireComponent(Type type)
        {
            m_Type = type;
        }
    }

    // Waits on scaled time.
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class AsyncOperation
    {
        internal readonly string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }
    }
}
