// Stand-in for the Unity engine's services: Application, QualitySettings, PlayerPrefs, Debug, Input, Time, WWW, Resources (no engine on this machine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Application
    {
        static string data, persistent;
        /// <summary>
        /// Always Android in this stub, unlike Unity, which reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static int loadedLevel => 0;
        /// <summary>Holds Resources/; settable (stand-in only).</summary>
        public static string dataPath
        {
            get => data ??= AppContext.BaseDirectory.TrimEnd('/', '\\');
            set => data = value;
        }
        /// <summary>Settable (stand-in only); created when read.</summary>
        public static string persistentDataPath
        {
            get
            {
                persistent ??= Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is { Length: > 0 } p ? p
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "clubapp");
                try { Directory.CreateDirectory(persistent); } catch (Exception) { }
                return persistent;
            }
            set => persistent = value;
        }
        public static string streamingAssetsPath => "jar:file://" + dataPath + "!/assets";

        static readonly string[] iso = { "af", "ar", "eu", "be", "bg", "ca", "zh", "cs", "da", "nl", "en", "et", "fo", "fi", "fr", "de", "el", "he", "hu", "is", "id", "it", "ja", "ko", "lv", "lt", "nb", "pl", "pt", "ro", "ru", "sh", "sk", "sl", "es", "sv", "th", "tr", "uk", "vi" };
        /// <summary>From the machine's UI culture, e.g. pt-BR gives Portuguese.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var two = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                if (two == "no" || two == "nn") two = "nb";
                int i = Array.IndexOf(iso, two);
                return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
            }
        }
        /// <summary>An up, non-loopback network interface counts as a local network.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                try
                {
                    return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                }
                catch (Exception) { return NetworkReachability.NotReachable; }
            }
        }
        /// <summary>
        /// Only writes the address to Engine.Out in this stub; Unity opens it in the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL " + url);
        /// <summary>
        /// Only sets Engine.QuitRequested in this stub; Unity shuts the player down.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
        /// <summary>
        /// Does nothing in this stub, and the prefs live only in this dictionary, so they are lost
        /// when the process ends; Unity writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>Logs go to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    /// <summary>Fed by the console: `key NAME` releases a key for the next frame, `drag` moves the pointer.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// A released key reports both down and up in the same frame here; Unity reports down and
        /// up in separate frames.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Always false in this stub; Unity gives true on every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => false;
        internal static void Release(KeyCode key) => queued.Add(key);
        internal static void BeginFrame() { up.UnionWith(queued); queued.Clear(); }
        internal static void EndFrame() => up.Clear();
        internal static void Clear() { queued.Clear(); up.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)Engine.time;
        public static int frameCount => Engine.frameCount;
    }

    public class WWW
    {
        /// <summary>Escapes as a form does: space becomes '+'.</summary>
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => System.Net.WebUtility.UrlDecode(s);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Clear() { prefabs.Clear(); cache.Clear(); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>A registered prefab, else a file under dataPath/Resources/ with any extension, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            if (prefabs.TryGetValue(path, out var go) && go)
            {
                if (type.IsInstanceOfType(go)) return go;
                if (typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) is { } c) return c;
            }
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? ""), file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => Path.GetFileNameWithoutExtension(f) == file ? 0 : 1);
            foreach (var f in files)
            {
                var ext = Path.GetExtension(f).ToLowerInvariant();
                bool image = ext == ".png" || ext == ".jpg" || ext == ".jpeg";
                if (image && type == typeof(Sprite))
                    return Cached(f + "|sprite", () => new Sprite((Texture2D)Cached(f, () => Texture2D.FromFile(f)), file));
                if (image && type.IsAssignableFrom(typeof(Texture2D))) return Cached(f, () => Texture2D.FromFile(f));
                if (!image && type.IsAssignableFrom(typeof(TextAsset))) return Cached(f, () => new TextAsset(File.ReadAllBytes(f)) { name = file });
            }
            return null;
        }
        static Object Cached(string key, Func<Object> load)
        {
            if (!cache.TryGetValue(key, out var o) || !o) cache[key] = o = load();
            return o;
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>The asset is loaded at once; yielding the request waits one frame.</summary>
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { loaded = Load(path, type) };
    }
}
