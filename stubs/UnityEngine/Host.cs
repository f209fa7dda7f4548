// Stand-in for the Unity engine (UnityEngine): the engine services the scripts call (Time, Input,
// PlayerPrefs, Resources, Application, Debug, JsonUtility) and Host, the side that the engine's
// own player would drive: the example program and the tests use it. Not the engine; plain .NET code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// What the engine does on its own: runs frames, feeds input, holds prefabs and scene builders.
    /// </summary>
    public static class Host
    {
        public static void Frame(float seconds) => Engine.Frame(seconds);
        public static void Press(KeyCode key) => Input.nextKeys.Add(key);
        public static void Click(int button) => Input.nextButtons.Add(button);

        /// <summary>Build the prefab inactive; it leaves the scene and only its copies ever wake.</summary>
        public static void Register(string path, Object prefab)
        {
            var go = prefab as GameObject ?? ((Component)prefab).gameObject;
            foreach (var t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = true;
                Engine.objects.Remove(t.gameObject);
            }
            go.SetActiveQuietly(true);
            Resources.prefabs[path] = prefab;
        }

        public static void Scene(string name, Action build) => Engine.scenes[name] = build;
        public static void Reset() => Engine.Reset();
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { None, A }

    public static class Input
    {
        internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        internal static HashSet<int> nextButtons = new HashSet<int>(), buttons = new HashSet<int>();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttons.Contains(button);

        // What the host pressed since the last frame is down during this frame only.
        internal static void NextFrame()
        {
            keys = nextKeys;
            buttons = nextButtons;
            nextKeys = new HashSet<KeyCode>();
            nextButtons = new HashSet<int>();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out var prefab)) return prefab;
            foreach (var ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
            => Engine.objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Loads at the end of the frame, running the scene's builder if the host registered one.</summary>
        public static void LoadLevel(string name) => Engine.pendingScene = name;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Engine.loads.Add(op);
            return op;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
