// Stand-in for the Unity engine (not the engine): application, time, input, GUI, PlayerPrefs,
// Resources, WWW, audio and camera. No rendering and no sound output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// This stub has only these five languages, unlike Unity's enum, which has many more; every
    /// other culture maps to Unknown.
    /// </summary>
    public enum SystemLanguage { English, Russian, Ukrainian, Belarusian, Unknown }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get { return Host.levels.IndexOf(loadedLevelName); } }
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pendingLevel = name; }
        public static void LoadLevel(int index) { LoadLevel(Host.levels[index]); }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>There is no browser here: the URL is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }

    public static class Input
    {
        internal static bool down, held, up;
        internal static Vector3 position;
        public static Vector3 mousePosition { get { return position; } }
        /// <summary>
        /// Only button 0 is reported here; other buttons always give false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public class GUISkin : Object { }
    public class GUIStyle { public int fontSize; }

    public static class GUI
    {
        internal static bool clicked;
        internal static float clickX, clickY;
        public static GUISkin skin { get; set; }

        /// <summary>True once, in the frame after the host clicked a point inside the rect.</summary>
        public static bool Button(Rect position, string text)
        {
            if (!clicked || !position.Contains(new Vector3(clickX, clickY))) return false;
            clicked = false;
            return true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    /// <summary>Kept in a file so that values last from one run to the next, as on a device.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        static PlayerPrefs() { Open(null); }

        internal static void Open(string path)
        {
            lock (values)
            {
                file = path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".playerprefs-standin");
                values.Clear();
                if (!File.Exists(file)) return;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] kv = line.Split(' ');
                    if (kv.Length == 2) values[Unescape(kv[0])] = Unescape(kv[1]);
                }
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once here, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, string value)
        {
            lock (values)
            {
                values[key] = value;
                File.WriteAllLines(file, values.Select(p => Escape(p.Key) + " " + Escape(p.Value)));
            }
        }

        static string Escape(string s) { return s.Replace("%", "%25").Replace(" ", "%20").Replace("\n", "%0A").Replace("\r", "%0D"); }
        static string Unescape(string s) { return s.Replace("%20", " ").Replace("%0A", "\n").Replace("%0D", "\r").Replace("%25", "%"); }

        static string Get(string key) { lock (values) { string v; return values.TryGetValue(key, out v) ? v : null; } }

        public static bool HasKey(string key) { return Get(key) != null; }
        public static int GetInt(string key) { int i; return int.TryParse(Get(key), out i) ? i : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return Get(key) ?? ""; }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>A prefab the host registered, else a file under the game's Resources folder.</summary>
        public static Object Load(string path, Type type)
        {
            Object o;
            if (!Host.prefabs.TryGetValue(path, out o)) o = LoadFile(path);
            return (object)o != null && type.IsInstanceOfType(o) ? o : null;
        }

        static Object LoadFile(string path)
        {
            string root = Environment.GetEnvironmentVariable("UNITY_RESOURCES") ?? Find(Directory.GetCurrentDirectory()) ?? Find(AppDomain.CurrentDomain.BaseDirectory);
            string dir = root == null ? null : Path.Combine(root, Path.GetDirectoryName(path));
            if (dir == null || !Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                string name = Path.GetFileNameWithoutExtension(f);
                switch (Path.GetExtension(f).ToLowerInvariant())
                {
                    // Only .xml and .txt give a TextAsset here; Unity also takes .json, .bytes,
                    // .csv and more, which give null in this stub.
                    case ".xml": case ".txt": return new TextAsset { name = name, text = File.ReadAllText(f) };
                    case ".wav": case ".ogg": case ".mp3": return new AudioClip { name = name };
                }
            }
            return null;
        }

        static string Find(string dir)
        {
            for (; dir != null; dir = Path.GetDirectoryName(dir))
            {
                string r = Path.Combine(dir, "game", "Resources");
                if (Directory.Exists(r)) return r;
            }
            return null;
        }
    }

    public class TextAsset : Object { public string text; }
    public class AudioClip : Object { }
    public class Material : Object { public Texture mainTexture; }
    public class Texture : Object { }

    /// <summary>Holds the downloaded bytes; nothing decodes images here.</summary>
    public class Texture2D : Texture
    {
        public readonly byte[] bytes;
        public Texture2D(byte[] bytes) { this.bytes = bytes; }
    }

    /// <summary>Downloads with WebClient on a worker thread, so http_proxy is honoured.</summary>
    public class WWW : IDisposable
    {
        volatile bool done;
        byte[] bytes;
        string err;
        public readonly string url;

        public WWW(string url)
        {
            this.url = url;
            WebClient wc = new WebClient();
            wc.DownloadDataCompleted += (o, e) =>
            {
                if (e.Error != null) err = e.Error.Message; else bytes = e.Result;
                done = true;
                wc.Dispose();
            };
            try { wc.DownloadDataAsync(new Uri(url)); }
            catch (Exception e) { err = e.Message; done = true; }
            Host.downloads.Add(this);
        }

        internal void Wait() { for (int i = 0; i < 30000 && !done; i++) Thread.Sleep(1); }
        public bool isDone { get { return done; } }
        public string error { get { return done ? err : null; } }
        public string text { get { return done && bytes != null ? Encoding.UTF8.GetString(bytes) : ""; } }
        public Texture2D texture { get { return new Texture2D(bytes); } }
        /// <summary>
        /// Dispose only drops the bytes here, unlike Unity, which also aborts an unfinished
        /// download.
        /// </summary>
        public void Dispose() { bytes = null; }
    }

    public class AudioListener : Behaviour { }

    /// <summary>Keeps its state; there is no sound output.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float mVolume = 1;
        public bool loop, playOnAwake = true;
        public float pitch = 1, time;
        /// <summary>Kept between 0 and 1, as in Unity.</summary>
        public float volume { get { return mVolume; } set { mVolume = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, unlike Unity, where
        /// it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; time = 0; }
    }

    public class Collider : Component { public bool enabled = true; }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1;

        public static Camera main
        {
            // Main is the first camera on any active object here, enabled or not and with no tag
            // check, unlike Unity, which takes the first enabled camera tagged MainCamera.
            get { return Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>Plain orthographic mapping from the camera's position and size to screen pixels.</summary>
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            Vector3 d = world - transform.position;
            return new Vector3(rect.x * Screen.width + w / 2 + d.x / (orthographicSize * w / h) * w / 2,
                rect.y * Screen.height + h / 2 + d.y / orthographicSize * h / 2, d.z);
        }
    }
}
