// Stand-in for the rest of the Unity engine API the game calls (not Unity itself): time, input
// set by the host for a frame, screen, camera, animator, sprites, settings storage, resources
// read from the Resources folder beside the program, paths and the debug log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time, deltaTime, unscaledTime;
    }

    public enum KeyCode { None, Escape, Return, Space, LeftControl, RightControl, Q, A, S, D, W, E, F, G, H, R, T }

    /// <summary>Keys and mouse buttons as the host sets them for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), once = new HashSet<KeyCode>();
        static readonly HashSet<int> mouseUp = new HashSet<int>();

        /// <summary>The key goes down and up within the next frame.</summary>
        public static void Press(KeyCode key) { down.Add(key); once.Add(key); }

        /// <summary>The key is held from the next frame on until released.</summary>
        public static void Hold(KeyCode key, bool isHeld)
        {
            if (isHeld && held.Add(key)) down.Add(key);
            if (!isHeld) held.Remove(key);
        }

        public static void ReleaseMouse(int button) { mouseUp.Add(button); }

        public static bool GetKey(KeyCode key) { return held.Contains(key) || once.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Here a name that matches no KeyCode simply gives false, whereas Unity throws an
        /// ArgumentException for an unknown key name.
        /// </summary>
        public static bool GetKeyDown(string name) { return down.Any(k => k.ToString().ToLower() == name.ToLower()); }
        public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }

        internal static void EndFrame()
        {
            down.Clear();
            once.Clear();
            mouseUp.Clear();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages only go into this list; nothing reaches a console or log file as it would in
        /// Unity.
        /// </summary>
        public static readonly List<string> Lines = new List<string>();
        public static void Log(object message) { Lines.Add(message + ""); }
        public static void LogError(object message) { Lines.Add("Error: " + message); }
        public static void LogException(Exception e) { Lines.Add("Exception: " + e); }
    }

    public static class Screen
    {
        public static bool fullScreen;
        public static int width = 1280, height = 720;
        public static int resolutionChanges;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            resolutionChanges++;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera whose object is tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.AllObjects(false).Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Layers that each hold named states, and the state each layer plays.</summary>
    public class Animator : Behaviour
    {
        readonly List<HashSet<int>> layers = new List<HashSet<int>>();
        readonly List<string> playing = new List<string>();

        public void AddLayer(params string[] states)
        {
            layers.Add(new HashSet<int>(states.Select(StringToHash)));
            playing.Add(states.FirstOrDefault());
        }

        public int layerCount { get { return layers.Count; } }
        /// <summary>
        /// In .NET, string.GetHashCode differs from one process run to the next, unlike Unity's
        /// StringToHash, which is stable, so hashes are only comparable within a single run.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }
        public bool HasState(int layer, int stateID) { return layers[layer].Contains(stateID); }

        public void Play(string stateName, int layer)
        {
            if (HasState(layer, StringToHash(stateName))) playing[layer] = stateName;
        }

        public string PlayingState(int layer) { return playing[layer]; }
    }

    /// <summary>Settings kept in a JSON file under the persistent data path.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key, string fallback = "") { return HasKey(key) ? Values[key] : fallback; }
        /// <summary>
        /// Only the in-memory table changes; the file is written only by Save or DeleteAll, whereas
        /// Unity also saves on quit.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
        }

        /// <summary>Forgets what was read, so the next read comes from the file under the current path.</summary>
        public static void Reload() { values = null; }
    }

    public enum SystemLanguage { English, ChineseTraditional, ChineseSimplified, Japanese, Unknown }

    public static class Application
    {
        /// <summary>The player's data folder; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DressUpGame");
        public static string dataPath = AppContext.BaseDirectory;

        public static SystemLanguage systemLanguage
        {
            get
            {
                string culture = System.Globalization.CultureInfo.CurrentUICulture.Name;
                // For example "zh-Hans-CN" or "zh-CN" gives ChineseSimplified, "zh-TW" gives
                // ChineseTraditional, and "fr-FR" gives Unknown, where Unity would report French.
                if (culture.StartsWith("zh")) return culture.Contains("Hans") || culture == "zh-CN" ? SystemLanguage.ChineseSimplified : SystemLanguage.ChineseTraditional;
                if (culture.StartsWith("ja")) return SystemLanguage.Japanese;
                return culture.StartsWith("en") || culture == "" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }
    }

    /// <summary>Files under the Resources folder copied beside the program: JSON text and blank sprites.</summary>
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(Root, path)))
                ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Root, path)), Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            return file == null ? null : Make<T>(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Make<T>).ToArray();
        }

        static T Make<T>(string file) where T : Object
        {
            Object result = typeof(T) == typeof(TextAsset) ? new TextAsset { text = System.IO.File.ReadAllText(file) } : (Object)Activator.CreateInstance(typeof(T));
            result.name = Path.GetFileNameWithoutExtension(file);
            return (T)result;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// The string converter writes enums by name, while Unity's JsonUtility writes them as
        /// integers.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() } };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    /// <summary>Persistent listeners are the scene's (the inspector's); RemoveAllListeners keeps them.</summary>
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> persistent = new List<UnityAction>(), calls = new List<UnityAction>();
        public void AddPersistentListener(UnityAction call) { persistent.Add(call); }
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (var call in persistent.Concat(calls).ToList()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> persistent = new List<UnityAction<T0>>(), calls = new List<UnityAction<T0>>();
        public void AddPersistentListener(UnityAction<T0> call) { persistent.Add(call); }
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (var call in persistent.Concat(calls).ToList()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    internal class EventSystemsNamespace { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are built by the host's builders, registered by name.</summary>
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static AsyncOperation pending;
        public static string activeScene;

        /// <summary>
        /// Loads at once: the old objects are cleared and the builder runs before this returns,
        /// whereas Unity finishes a LoadScene in the next frame. An unregistered name throws
        /// KeyNotFoundException.
        /// </summary>
        public static void LoadScene(string name)
        {
            Engine.Clear();
            activeScene = name;
            Engine.Build(builders[name]);
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            pending = new AsyncOperation { scene = name };
            return pending;
        }

        /// <summary>Each frame the pending load rises 0.3, stops at 0.9 until activation is allowed, then opens.</summary>
        internal static void Advance()
        {
            if (pending == null) return;
            if (pending.progress < 0.9f)
            {
                pending.progress = Math.Min(0.9f, pending.progress + 0.3f);
                return;
            }
            if (!pending.allowSceneActivation) return;
            var done = pending;
            pending = null;
            LoadScene(done.scene);
            done.progress = 1f;
            done.isDone = true;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }
}
