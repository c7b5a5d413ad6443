// Plain stand-in for the Unity engine: time, prefs, application, input, screen and the other static services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static float deltaTimeValue;
        internal static bool inFixedStep;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; } }

        internal static void Reset()
        {
            time = unscaledTime = fixedTime = deltaTimeValue = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance(float frame)
        {
            unscaledTime += frame;
            deltaTimeValue = frame * timeScale;
            time += deltaTimeValue;
        }
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store = new Store();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(store)); }

        public static int GetInt(string key) { return store.Ints.TryGetValue(key, out int v) ? v : 0; }
        public static float GetFloat(string key) { return store.Floats.TryGetValue(key, out float v) ? v : 0f; }
        public static string GetString(string key) { return store.Strings.TryGetValue(key, out string v) ? v : ""; }

        public static void SetInt(string key, int value) { Remove(key); store.Ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); store.Floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); store.Strings[key] = value; }

        public static bool HasKey(string key)
        {
            return store.Ints.ContainsKey(key) || store.Floats.ContainsKey(key) || store.Strings.ContainsKey(key);
        }

        private static void Remove(string key)
        {
            store.Ints.Remove(key); store.Floats.Remove(key); store.Strings.Remove(key);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name) { Host.RequestLoad(name); }

        public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadAsync(name); }

        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Host.Print("Open URL: " + url);
        }

        public static void Quit()
        {
            Host.Print("Application.Quit");
            Host.Quit();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
    }

    public enum KeyCode { None, UpArrow, DownArrow, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 acceleration { get; internal set; }

        internal static void Reset() { held.Clear(); pressed.Clear(); touches.Clear(); acceleration = Vector3.zero; }

        /// <summary>The host holds or releases a key; a key newly held is down for the next frame.</summary>
        public static void SetKey(KeyCode key, bool down) { if (!down) held.Remove(key); else if (held.Add(key)) pressed.Add(key); }
        internal static void EndFrame() { pressed.Clear(); }
        /// <summary>The host tilts the device.</summary>
        public static void SetAcceleration(Vector3 value) { acceleration = value; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Host.OperatingSystem; } }
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index) { Host.QualityLevel = index; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>Physics is not simulated: a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Transform transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Random
    {
        private static System.Random rng = new System.Random(1);

        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type requiredType;
        public RequireComponent(Type type) { requiredType = type; }
    }
}
