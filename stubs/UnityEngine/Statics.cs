// Stand-in for Unity (UnityEngine): plain replacements of the engine's static services that the
// game's scripts call (input, screen, time, application, saved prefs, resources, 2D physics).
// Engine.cs sets the input and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool down;
        internal static bool held;
        internal static bool up;
        internal static KeyCode key;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode code) { return code == key; }
    }

    /// <summary>A portrait phone screen.</summary>
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static ScreenOrientation orientation { get { return ScreenOrientation.Portrait; } }
    }

    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.PendingLevel = name; }

        /// <summary>Ends the game; the prefs are saved, as Unity does on quit.</summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Saved settings, kept in memory. When FilePath is set (the player sets it), the first use reads
    /// that file and Save writes it, so a later start sees what an earlier one saved; the tests leave
    /// it unset.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string FilePath;
        private static Dictionary<string, object> values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (FilePath != null && File.Exists(FilePath))
                    {
                        foreach (string[] f in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                        {
                            values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : (object)f[2];
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            if (FilePath == null) { return; }
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }

        /// <summary>Drops what is in memory; the next use reads the file again, if any.</summary>
        internal static void Forget() { values = null; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

        internal static void Register(string name, Func<GameObject> factory) { Prefabs[name] = factory; }

        /// <summary>A prefab by name, or a TextAsset read from Resources/NAME.txt beside the program; else null.</summary>
        public static Object Load(string path)
        {
            Func<GameObject> factory;
            if (Prefabs.TryGetValue(path, out factory)) { return new Prefab(path, factory); }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only the zero direction is used: the enabled box collider of an active object that holds
        /// the point, the last made one on top; else a hit whose collider is null.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            for (int i = Engine.Objects.Count - 1; i >= 0; i--)
            {
                GameObject o = Engine.Objects[i];
                BoxCollider2D box = o.Get<BoxCollider2D>(false);
                if (box != null && box.enabled && o.activeInHierarchy && box.Contains(origin))
                {
                    return new RaycastHit2D { collider = box };
                }
            }
            return new RaycastHit2D();
        }
    }
}
