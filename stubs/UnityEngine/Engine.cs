/*
 * Stand-in for the Unity engine's runtime services (not Unity's code): the frame loop and level
 * loading (Application), Time, Input, PlayerPrefs, Random, Debug and Resources. The host registers
 * scene builders, sets the next frame's input and runs frames through the few hooks marked "host".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always true here; Unity reports false when the editor is not in play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        internal static List<Object> destroyQueue = new List<Object>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingLevel;

        public static void LoadLevel(string name) { pendingLevel = name; }

        // host: a builder that creates the named scene's objects
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // host: one frame of 1/60 s
        public static void RunFrame()
        {
            if (pendingLevel != null) Load();
            foreach (GameObject g in GameObject.all.ToList()) g.AwakeAll();
            List<MonoBehaviour> behaviours = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => b.Running && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started)) if (b.Running) b.Send("Update");
            foreach (MonoBehaviour b in behaviours) b.RunCoroutines();
            foreach (MonoBehaviour b in behaviours.Where(b => b.started)) if (b.Running) b.Send("LateUpdate");
            foreach (Object o in destroyQueue.ToList()) Remove(Object.Holder(o));
            destroyQueue.Clear();
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.SetNextFrame(false, Input.mousePosition, KeyCode.None);
            if (pendingLevel != null) Load();
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            GameObject.all.Remove(g);
        }

        static void Load()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject g in GameObject.all.Where(g => !g.keep).ToList()) Remove(g);
            Time.timeSinceLevelLoad = 0;
            scenes[level]();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at timeScale/60 every frame, where Unity measures the real frame time.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
        public static float unscaledDeltaTime { get { return 1 / 60f; } }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        internal static int frameCount;
    }

    public enum KeyCode { None, Space, UpArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool mouseDown;
        static KeyCode key;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// No touches are ever reported here, unlike Unity on a touch screen.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKey(KeyCode k) { return k != KeyCode.None && k == key; }
        /// <summary>
        /// True on every frame the key is set, whereas Unity's GetKeyDown is true only on the frame
        /// the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode k) { return GetKey(k); }

        // host: the input of the next frame
        public static void SetNextFrame(bool buttonDown, Vector3 pointer, KeyCode pressed)
        {
            mouseDown = buttonDown;
            mousePosition = pointer;
            key = pressed;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // The whole file is rewritten on every set, where Unity writes its store on Save or on
            // quit.
            File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Random
    {
        static System.Random generator = Environment.GetEnvironmentVariable("SEED") is string seed
            ? new System.Random(int.Parse(seed)) : new System.Random();

        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing here; Unity frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return GameObject.all.SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }
}
