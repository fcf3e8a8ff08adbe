// Stand-in for the Unity engine's static services: Time, Resources (blank placeholder assets), Application, Screen, Input, Debug and their enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Time, screen size, input and the application flags are plain values that the host sets, not
    /// readings of a device. Each host frame adds a fixed 1/30 s step, scaled by timeScale, to
    /// deltaTime and t, while realtimeSinceStartup gets the unscaled step.
    /// </summary>
    public static class Time
    {
        internal static double t;
        public static float deltaTime { get; internal set; } = EngineHost.Step;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    // Every load gives one cached blank asset of the asked type per (path, type); a component type comes on a blank prefab.
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// Unlike Unity, which gives null for a path with no asset, every path loads something
        /// here.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (cache.TryGetValue((path, systemTypeInstance), out Object found)) return found;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (systemTypeInstance == typeof(GameObject)) asset = EngineHost.Prefab(name);
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance)) asset = EngineHost.Prefab(name).AddComponent(systemTypeInstance);
            else asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = name;
            return cache[(path, systemTypeInstance)] = asset;
        }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitCalled;
        public static void OpenURL(string url) => openedURLs.Add(url);
        public static void Quit() => quitCalled = true;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage
    {
        Arabic, Chinese, ChineseSimplified, ChineseTraditional, English, Finnish, French, German, Italian,
        Japanese, Korean, Portuguese, Russian, Spanish
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public enum KeyCode { Escape = 27 }

    // Input state is set by the host: mouse position, touches, keys held.
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
