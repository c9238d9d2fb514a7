// Stand-in for the Unity engine's static services: time, input, screen, application, logging,
// saved preferences (kept in a file under Application.persistentDataPath) and attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameTime = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }
    }

    public enum KeyCode { Escape, R }

    /// <summary>The host presses a key for one frame.</summary>
    public static class Input
    {
        internal static KeyCode? pressed;
        public static bool GetKeyDown(KeyCode key) { return pressed == key; }
        /// <summary>
        /// This is the same test as GetKeyDown, so a held key counts only for its one pressed
        /// frame, while in Unity GetKey stays true every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return pressed == key; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        /// <summary>
        /// The new size takes effect at once here, while Unity applies a new resolution when the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public class Display
    {
        public static Display main { get; } = new Display();
        public int systemWidth { get { return 1920; } }
        public int systemHeight { get { return 1080; } }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    /// <summary>Plays the phone build: Android, not the editor.</summary>
    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; }
        public static string persistentDataPath { get; set; } = ".";

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        /// <summary>Stops the frames at once, as a phone ends the app; the process goes on.</summary>
        public static void Quit()
        {
            Console.WriteLine("Application quit");
            PlayerPrefs.Flush();
            EngineHost.Quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Ints and strings, written to a file at the end of each frame in which they changed.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            dirty = false;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                // Pairs are one line each, split on tabs, so a string holding a tab or line break
                // does not come back as written after the next Load, while Unity keeps any string.
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                values[parts[0]] = parts[1] == "i" ? (object)int.Parse(parts[2]) : parts[2];
            }
        }

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "s") + "\t" + pair.Value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
        public static void SetString(string key, string value) { values[key] = value; dirty = true; }
        public static void DeleteAll() { values.Clear(); dirty = true; }
    }

    public class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The header text is ignored here, while Unity's HeaderAttribute keeps it in its header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
