// Stand-in for Unity's runtime services (UnityEngine): time, input, logging, the application and
// screen as on an Android phone, PlayerPrefs kept in a file, Resources read from the game's
// Resources folder, coroutine yield instructions and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// fixedTime is just time here; in Unity it advances in steps of fixedDeltaTime and can
        /// trail time within a frame.
        /// </summary>
        public static float fixedTime => time;
        /// <summary>
        /// This counts the simulated frame time, so it stays fixed within a frame; Unity reads the
        /// real clock, so its value keeps moving during a frame and while the game is paused.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale { get; set; } = 1f;
        static float levelLoadTime;

        internal static void Reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = levelLoadTime = 0; timeScale = 1; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void LevelLoaded() => levelLoadTime = time;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323 }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static readonly List<Touch> next = new List<Touch>();
        static Vector3 mouse;

        public static Touch[] touches => current.ToArray();
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int b) => b == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began;
        public static bool GetMouseButtonUp(int b) => b == 0 && current.Length > 0 && current[0].phase == TouchPhase.Ended;
        /// <summary>The phone has no keys here (the host gives touches only).</summary>
        public static bool GetKeyDown(KeyCode k) => false;

        /// <summary>Host: a touch for the next frame (screen pixels).</summary>
        public static void AddTouch(TouchPhase phase, Vector2 screen, int fingerId = 0) =>
            next.Add(new Touch { fingerId = fingerId, position = screen, phase = phase });

        internal static void BeginFrame()
        {
            current = next.ToArray();
            next.Clear();
            if (current.Length > 0) mouse = current[0].position;
        }
        internal static void EndFrame() => current = new Touch[0];
        internal static void Reset() { next.Clear(); EndFrame(); mouse = Vector3.zero; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Every message the game logged in this run.</summary>
        public static readonly List<string> Messages = new List<string>();
        public static bool Echo = true;
        static void Write(string m, LogType type)
        {
            Messages.Add(m);
            if (Echo) Console.WriteLine((type == LogType.Log ? "" : type + ": ") + m);
            Application.RaiseLog(m, type);
        }
        public static void Log(object m) => Write(m?.ToString() ?? "Null", LogType.Log);
        public static void LogWarning(object m) => Write(m?.ToString() ?? "Null", LogType.Warning);
        public static void LogError(object m) => Write(m?.ToString() ?? "Null", LogType.Error);
        public static void LogException(Exception e) => Write(e.ToString(), LogType.Exception);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian }

    public static class Application
    {
        /// <summary>Always the phone: the stand-in never reports an editor.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-standin-data");
        /// <summary>The URLs the game opened (the phone's browser is a host).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// The stack trace argument is always empty here; Unity passes the stack trace of the
        /// logging call.
        /// </summary>
        internal static void RaiseLog(string m, LogType t) => logMessageReceived?.Invoke(m, "", t);
        internal static void Reset() { OpenedUrls.Clear(); logMessageReceived = null; }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public static class SystemInfo
    {
        public static DeviceType deviceType => DeviceType.Handheld;
    }

    public static class Handheld
    {
        /// <summary>
        /// Both calls do nothing here; on a phone Unity shows and hides the system activity
        /// indicator.
        /// </summary>
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        internal static void Reset() { width = 1920; height = 1080; orientation = ScreenOrientation.LandscapeLeft; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (data == null)
                {
                    data = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return data;
            }
        }
        internal static void Reload() => data = null;
        /// <summary>
        /// Every SetInt, SetString and DeleteAll writes the whole file at once; Unity keeps changes
        /// in memory and writes them on Save or when the application quits.
        /// </summary>
        static void Set(string key, object v) { Data[key] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int def = 0) => Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : def;
        public static string GetString(string key, string def = "") => Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : def;
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public byte[] bytes { get; }
        public TextAsset(byte[] bytes) { this.bytes = bytes; text = System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
    }

    public static class Resources
    {
        /// <summary>The folder that Resources.Load reads (the game's Resources, copied next to the program).</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] audioExt = { ".wav", ".ogg", ".mp3" };
        static readonly string[] imageExt = { ".png", ".jpg" };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset;
            if (audioExt.Contains(ext)) asset = AudioClip.FromWav(File.ReadAllBytes(file));
            else if (imageExt.Contains(ext)) { var t = new Texture2D(2, 2); t.LoadImage(File.ReadAllBytes(file)); asset = t; }
            else asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileName(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
        /// <summary>
        /// This does nothing here; Unity frees the asset's memory and reloads it when it is next
        /// used.
        /// </summary>
        public static void UnloadAsset(Object o) { }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields reads public fields and public properties but skips
        /// private fields; Unity's JsonUtility fills public and [SerializeField] fields and ignores
        /// properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = false };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal object waitFor;
        internal int yieldFrame;
        internal float yieldTime;
        internal bool yieldedAtEnd;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Complete() { isDone = true; progress = 1; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType t) { }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
    }
}
