// Stand-in for the Unity engine's PlayerPrefs: an in-memory store, one typed value per key (int, float and string kept apart).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }
}
