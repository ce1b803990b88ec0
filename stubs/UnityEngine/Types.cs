// Stand-in for the Unity engine: vectors, Random, Time, Input, Screen, Application and PlayerPrefs,
// with only the members that the game's scripts and the example host use.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        // Kept through scene loads.
        public static float timeScale = 1;

        // Frames are 1/60 s long.
        public static float deltaTime => timeScale / 60f;
    }

    // Set by the host.
    public static class Input
    {
        public static int touchCount;
        public static bool anyKey;
    }

    // Set by the host.
    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        // Read by the host, which then ends.
        public static bool hasQuit { get; internal set; }

        public static void Quit() => hasQuit = true;
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        static string file;

        // Starts afresh from the file the host names, or empty and in memory only when it names none.
        public static void Open(string path)
        {
            file = path;
            store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        public static int GetInt(string key) => store.ints.GetValueOrDefault(key);

        public static string GetString(string key) => store.strings.GetValueOrDefault(key, "");

        public static void SetInt(string key, int value)
        {
            store.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            store.strings[key] = value;
            Save();
        }

        static void Save()
        {
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(store));
            }
        }
    }
}
