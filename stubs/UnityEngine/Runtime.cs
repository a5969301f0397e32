// Stand-in for Unity's runtime services (Time, Random, Input, Application, PlayerPrefs, Debug,
// Resources): only the members that the game's scripts call. Missing assets load as blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's runtime services with a frame clock driven by Engine, a seeded random
    /// source, file-backed integer PlayerPrefs and a Resources loader that gives a placeholder
    /// rather than null.
    /// </summary>
    public static class Time
    {
        static long frames;

        public static float time
        {
            get { return (float)(frames * (double)Engine.FrameTime); }
            internal set { frames = (long)Math.Round(value / Engine.FrameTime); }
        }

        /// <summary>
        /// Fixed at Engine.FrameTime, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Random
    {
        /// <summary>
        /// Seed 0 makes every run repeat, while Unity seeds randomly at startup.
        /// </summary>
        static System.Random source = new System.Random(0);

        public static void InitState(int seed) { source = new System.Random(seed); }

        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    }

    public enum KeyCode { None, Escape, Space, Return, Backspace, Tab }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return key != KeyCode.None && Engine.HeldKey == key; }
    }

    public static class Application
    {
        public static void Quit() { Engine.QuitRequested = true; }

        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.LastIndexOf('=');
                if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            if (values.TryGetValue(key, out int old) && old == value) return;
            values[key] = value;
            // This stub saves on every change, while Unity writes prefs on quit or on Save.
            Save();
        }

        public static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Debug
    {
        static string last;

        /// <summary>Where the log goes; a line repeated in a row is shown once, as Unity's console collapses it.</summary>
        public static TextWriter Output = Console.Error;

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }

        public static void LogError(object message) { Log(message); }

        public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        static void Write(string line)
        {
            if (line == last) return;
            last = line;
            Output.WriteLine(line);
        }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// The untyped Load gives a Texture here, while Unity's loads any asset type.
        /// </summary>
        public static Object Load(string path) { return Load(path, typeof(Texture)); }

        public static Object Load(string path, Type type)
        {
            if (!cache.TryGetValue((path, type), out Object asset))
            {
                asset = Blank(path, type);
                cache[(path, type)] = asset;
            }
            return asset;
        }

        internal static Object Blank(string name, Type type)
        {
            if (type == typeof(GameObject))
            {
                GameObject go = new GameObject(name.Substring(name.LastIndexOf('/') + 1));
                go.blank = true;
                go.isAsset = true;
                return go;
            }
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }
}
