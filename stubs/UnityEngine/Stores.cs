// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, saved settings,
// logging and the plain components (particles, audio, curves) the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, where Unity reports each frame's real duration.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get { return (float)Engine.now; } }
        public static float timeSinceLevelLoad { get { return (float)(Engine.now - Engine.levelStart); } }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Space, E, R, S, W, UpArrow, DownArrow, Mouse0 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Keys come from the host's Engine.Press / Engine.Release, taking effect in the next frame;
    /// the mouse position and touches are set by the host.</summary>
    public static class Input
    {
        internal static readonly List<(KeyCode key, bool down)> queued = new List<(KeyCode, bool)>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        internal static void NextFrame()
        {
            pressed.Clear();
            released.Clear();
            foreach (var (key, down) in queued)
            {
                if (down && held.Add(key)) pressed.Add(key);
                if (!down && held.Remove(key)) released.Add(key);
            }
            queued.Clear();
        }

        internal static void Clear()
        {
            queued.Clear(); held.Clear(); pressed.Clear(); released.Clear();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>"Vertical": +1 while W or UpArrow is held, -1 while S or DownArrow is.</summary>
        public static float GetAxisRaw(string axisName)
        {
            // Other axis names give 0 here, where Unity reads the axes set up in its input
            // settings.
            if (axisName != "Vertical") return 0;
            return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0);
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720, sleepTimeout = SleepTimeout.SystemSetting;
        public static Resolution[] resolutions = new Resolution[0];

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get { return Engine.activeScene; } }

        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLoad = name; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds only ints, kept in memory, where Unity also stores floats and strings and saves
        /// them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class GUI
    {
        /// <summary>
        /// Always returns false and draws nothing, where Unity draws the button and returns true on
        /// the frame it is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 5;
        public int particleCount { get; private set; }
        public void Emit(int count) { particleCount += count; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Records the clip and plays nothing, and volumeScale is ignored, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        /// <summary>Linear between the keys, flat outside them.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            // Draws straight lines between keys, where Unity eases between them by the keys'
            // tangents.
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }
}
