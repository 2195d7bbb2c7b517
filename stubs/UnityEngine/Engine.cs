// Stand-in for the Unity engine's values, input, time, storage and sound: nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Gives all-zero components here, unlike Unity, whose identity has w equal to 1.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
        /// <summary>
        /// Compares every component exactly here, unlike Unity, which treats nearly equal colors as
        /// equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color && (Color)o == this; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        /// <summary>Set by the host for one frame.</summary>
        public static KeyCode keyDown;
        public static int mouseButtonUp = -1;

        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
        public static bool GetMouseButtonUp(int button) { return mouseButtonUp == button; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Application
    {
        /// <summary>Set by Quit, for the host to end.</summary>
        public static bool quitting;
        /// <summary>
        /// A settable field here, which the tests point at a temporary folder; in Unity it is a
        /// read-only property.
        /// </summary>
        public static string persistentDataPath = AppContext.BaseDirectory;
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static void Quit() { quitting = true; }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class AudioClip : Object { }
    public class Font : Object { }
    public class Sprite : Object { }

    /// <summary>There is no speaker: playing writes a line naming the clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { Console.WriteLine("sound: " + clip.name); }
    }
}
