// Stand-in for the Unity engine's services (UnityEngine), not Unity's code: time, input, logging,
// application, screen, PlayerPrefs (a file in the data folder), Resources (the shipped Resources
// folder and the prefabs the player registers), scenes, assets, audio, camera, WWW and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = 0;
            unscaledDeltaTime = 0;
            time = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        Return,
        Space,
        Backspace,
        Menu
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    /// <summary>Input of the current frame; the player sets it before a frame and it clears after.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        private static readonly bool[] ButtonsDown = new bool[3];
        private static readonly bool[] ButtonsUp = new bool[3];
        private static readonly bool[] ButtonsHeld = new bool[3];
        private static Touch[] _touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches
        {
            get { return _touches; }
        }

        public static int touchCount
        {
            get { return _touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return _touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return ButtonsDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return ButtonsUp[button];
        }

        public static bool GetMouseButton(int button)
        {
            return ButtonsHeld[button];
        }

        public static void PressKey(KeyCode key)
        {
            KeysDown.Add(key);
        }

        public static void MouseDown(Vector3 position)
        {
            mousePosition = position;
            ButtonsDown[0] = true;
            ButtonsHeld[0] = true;
        }

        public static void MouseUp(Vector3 position)
        {
            mousePosition = position;
            ButtonsUp[0] = true;
            ButtonsHeld[0] = false;
        }

        public static void SetTouches(params Touch[] value)
        {
            _touches = value;
        }

        /// <summary>
        /// Touches last one frame, so a finger held across frames must be set again each frame.
        /// Unity keeps reporting such a touch with a Moved or Stationary phase.
        /// </summary>
        internal static void EndFrame()
        {
            KeysDown.Clear();
            Array.Clear(ButtonsDown, 0, 3);
            Array.Clear(ButtonsUp, 0, 3);
            _touches = new Touch[0];
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            World.Print("[Log] " + message);
        }

        public static void LogWarning(object message)
        {
            World.Print("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            World.Print("[Error] " + message);
        }
    }

    public static class Application
    {
        public static string version
        {
            get
            {
                // Read from PLAYER_APP_VERSION, or 1.0 when that is unset or empty. Unity reads it
                // from the build settings.
                var value = Environment.GetEnvironmentVariable("PLAYER_APP_VERSION");
                return string.IsNullOrEmpty(value) ? "1.0" : value;
            }
        }

        public static string persistentDataPath
        {
            get { return Path.Combine(World.DataPath, "Documents"); }
        }

        public static void OpenURL(string url)
        {
            World.Print("[Application] OpenURL " + url);
        }

        /// <summary>
        /// Prints and saves PlayerPrefs but does not end the process. Unity's Quit closes a built
        /// player.
        /// </summary>
        public static void Quit()
        {
            World.Print("[Application] Quit");
            PlayerPrefs.Save();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable sizes of a 720 by 1280 portrait screen. Unity reports the real display,
        /// and its values are read-only.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    /// <summary>Kept in PlayerPrefs.json in the data folder; Save writes the file.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string[]> _values;

        private static string FilePath
        {
            get { return Path.Combine(World.DataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string[]> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string[]>();
                return _values;
            }
        }

        internal static void Reload()
        {
            _values = null;
        }

        private static string Get(string key, string type)
        {
            string[] value;
            return Values.TryGetValue(key, out value) && value[0] == type ? value[1] : null;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = new[] { "int", value.ToString(System.Globalization.CultureInfo.InvariantCulture) }; }
        public static void SetFloat(string key, float value) { Values[key] = new[] { "float", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture) }; }
        public static void SetString(string key, string value) { Values[key] = new[] { "string", value ?? string.Empty }; }
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(World.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        public static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            var prefab = World.GetPrefab(path);
            if (prefab != null)
                return prefab;
            Object asset;
            if (Loaded.TryGetValue(path, out asset))
                return asset;
            var directory = Path.Combine(Folder, Path.GetDirectoryName(path) ?? string.Empty);
            var file = Directory.Exists(directory)
                ? Directory.GetFiles(directory).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            if (file == null)
                return null;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".wav":
                case ".ogg":
                case ".mp3":
                    asset = new AudioClip(Path.GetFileName(path), File.ReadAllBytes(file));
                    break;
                case ".png":
                case ".jpg":
                    // The texture holds no pixels and keeps width and height at 0. Unity decodes
                    // the image.
                    asset = new Texture2D { name = Path.GetFileName(path) };
                    break;
                default:
                    asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                    break;
            }
            Loaded[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public class AsyncOperation
    {
        private static readonly List<AsyncOperation> Waiting = new List<AsyncOperation>();
        private readonly string _scene;

        internal AsyncOperation(string scene)
        {
            _scene = scene;
            Waiting.Add(this);
        }

        public bool isDone { get; private set; }

        internal static void Loaded(string scene)
        {
            foreach (var operation in Waiting.Where(o => o._scene == scene).ToList())
            {
                operation.isDone = true;
                Waiting.Remove(operation);
            }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }

        public override string ToString()
        {
            return text;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name. Unity gives null for a shader it does not
        /// have.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name, byte[] data)
        {
            this.name = name;
            // A PCM wave file: bytes per second at offset 28, the data after the 44-byte header.
            if (data.Length >= 44 && BitConverter.ToInt32(data, 28) > 0)
                length = (data.Length - 44) / (float)BitConverter.ToInt32(data, 28);
        }

        /// <summary>
        /// Read as a wave header whatever the file's format, so for ogg and mp3 the same offsets
        /// are used. Unity reports each clip's real duration.
        /// </summary>
        public float length { get; private set; }
    }

    /// <summary>Prints what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        /// <summary>
        /// Stays true after Play until Stop, even when a non-looping clip would have ended. Unity
        /// turns it false at the clip's end.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null)
                return;
            isPlaying = true;
            World.Print("[Audio] plays " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            World.Print("[Audio] plays " + oneShot.name);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material _material;

        public Material material
        {
            get { return _material ?? (_material = new Material(Shader.Find("Standard"))); }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return World.All.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            // Always projects orthographically from orthographicSize, even when orthographic is
            // false, and ignores rect. Unity uses a perspective projection with fieldOfView in
            // that case.
            var scale = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + local.x * scale, Screen.height / 2f + local.y * scale, local.z);
        }
    }

    /// <summary>Reads file:// at once; fetches http(s) with HttpClient and fails with error set when offline.</summary>
    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<byte[]> _download;
        private byte[] _bytes;
        private string _error;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.Ordinal))
            {
                var path = url.Substring("file://".Length);
                if (File.Exists(path))
                    _bytes = File.ReadAllBytes(path);
                else
                    _error = "Couldn't open file " + path;
            }
            else if (Uri.TryCreate(url, UriKind.Absolute, out var address) && address.Host == "graph.facebook.com")
            {
                // The sign-in stand-in serves users' pictures.
                _bytes = Facebook.Unity.FB.Picture(address);
                if (_bytes == null)
                    _error = "404 Not Found";
            }
            else
            {
                _download = Client.GetByteArrayAsync(url);
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return _download == null || _download.IsCompleted; }
        }

        public string error
        {
            get
            {
                if (_download != null && _download.IsFaulted)
                    return _download.Exception.GetBaseException().Message;
                if (_download != null && _download.IsCanceled)
                    return "timed out";
                return _error;
            }
        }

        public byte[] bytes
        {
            get
            {
                if (_bytes == null && _download != null && _download.Status == TaskStatus.RanToCompletion)
                    _bytes = _download.Result;
                return _bytes ?? new byte[0];
            }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            // Gives an empty texture named after the URL and does not decode the downloaded bytes
            // as Unity does.
            get { return new Texture2D { name = url }; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene the player registered under that name, built at the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            World.LoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return World.LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    /// <summary>Analytics service stand-in: prints each event and its parameters.</summary>
    public static class Analytics
    {
        /// <summary>
        /// Always answers Ok. Unity's service can refuse an event, for instance with TooManyItems.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? string.Empty : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            World.Print("[Analytics] " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}
