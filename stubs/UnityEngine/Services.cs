// Stand-in for UnityEngine's static services: Time, Input, Screen, Application (the browser and
// quit, printed), Debug (printed), Random, PlayerPrefs (in memory), Resources (src/Resources beside
// the build), JsonUtility, the Android activity (each Call printed) and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each frame advances the clocks by exactly this length, scaled by timeScale for time.
        /// Unity measures the real time each frame took.
        /// </summary>
        public const float FrameLength = 1f / 60f;
        private static float _deltaTime;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : _deltaTime; } }

        internal static void BeginFrame()
        {
            unscaledDeltaTime = FrameLength;
            _deltaTime = FrameLength * timeScale;
            time += _deltaTime;
            unscaledTime += FrameLength;
        }

        internal static void ResetClock()
        {
            time = unscaledTime = unscaledDeltaTime = _deltaTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.mousePosition; } }
        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        private static ScreenOrientation _orientation = ScreenOrientation.LandscapeLeft;

        public static ScreenOrientation orientation
        {
            get { return _orientation; }
            set
            {
                if (_orientation != value) Engine.Print("[screen] " + value);
                _orientation = value;
            }
        }

        private static bool Portrait { get { return _orientation == ScreenOrientation.Portrait || _orientation == ScreenOrientation.PortraitUpsideDown; } }
        /// <summary>
        /// Fixed sizes that swap with the orientation; Unity reports the real screen's pixels.
        /// </summary>
        public static int width { get { return Portrait ? 1080 : 1920; } }
        public static int height { get { return Portrait ? 1920 : 1080; } }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }

        public static void OpenURL(string url) { Engine.Print("[browser] " + url); }

        public static void Quit()
        {
            Engine.Print("[app] quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0 at start, so each run draws the same sequence until InitState is called.
        /// Unity seeds itself differently each run.
        /// </summary>
        private static System.Random _random = new System.Random(0);

        public static void InitState(int seed) { _random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned; Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory, so values are lost when the process ends; Unity writes them to
        /// persistent storage.
        /// </summary>
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { _values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { _values[key] = value; }
        public static void DeleteAll() { _values.Clear(); }
    }

    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir) || name == "") return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && Fits<T>(f));
            return file == null ? null : (T)LoadFile(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(Fits<T>).OrderBy(f => f, StringComparer.Ordinal).Select(f => (T)LoadFile(f)).ToArray();
        }

        private static bool Fits<T>(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Type t = typeof(T);
            if (ext == ".png") return t.IsAssignableFrom(typeof(Sprite));
            if (ext == ".wav") return t.IsAssignableFrom(typeof(AudioClip));
            return (ext == ".json" || ext == ".txt") && t.IsAssignableFrom(typeof(TextAsset));
        }

        private static Object LoadFile(string file)
        {
            if (_cache.TryGetValue(file, out Object o)) return o;
            string name = Path.GetFileNameWithoutExtension(file);
            string rel = Path.GetRelativePath(Root, Path.ChangeExtension(file, null)).Replace('\\', '/');
            byte[] bytes = File.ReadAllBytes(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                    int w = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
                    int h = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
                    o = new Sprite { name = name, assetPath = rel, rect = new Rect(0, 0, w, h) };
                    break;
                case ".wav":
                    int rate = BitConverter.ToInt32(bytes, 24), byteRate = BitConverter.ToInt32(bytes, 28);
                    int data = 12;
                    while (Encoding.ASCII.GetString(bytes, data, 4) != "data") data += 8 + BitConverter.ToInt32(bytes, data + 4);
                    o = new AudioClip { name = name, length = (float)BitConverter.ToInt32(bytes, data + 4) / byteRate };
                    break;
                default:
                    o = new TextAsset { name = name, text = Encoding.UTF8.GetString(bytes) };
                    break;
            }
            _cache[file] = o;
            return o;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Unlike Unity's JsonUtility, this also fills public properties and skips private fields
        /// marked SerializeField.
        /// </summary>
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, _options); }
    }

    /// <summary>The Android side: the activity is a device of its own, so each Call is printed.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>
        /// Only prints the call; Unity's Call invokes the Java method through JNI.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Engine.Print("[activity] " + methodName + "(" + string.Join(", ", args.Select(a => "\"" + a + "\"")) + ")");
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            // Builds a new object named after the field instead of reading the Java static field
            // as Unity does.
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingAsync = new AsyncOperation { sceneName = sceneName };
            return Engine.pendingAsync;
        }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>Named by Tips_Touch's using; nothing in the project calls it.</summary>
    public class SpriteAtlas : Object { }
}
