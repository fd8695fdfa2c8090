// Stand-in for the Unity engine (not Unity's code): values, assets, PlayerPrefs, Application, input,
// camera, 2D physics, layers, sound (printed), WWW and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 right => new Vector2(1, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color clear => new Color(0, 0, 0, 0);
    }

    public class Sprite : Object { }
    public class Font : Object { }
    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        internal TextAsset(string text) { this.text = text; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept and the length, channels, frequency and stream flag are ignored,
        /// whereas Unity builds a clip of that many samples.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    /// <summary>The sound device is a line printed per call, naming the clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Say("Play", clip);
        public void PlayDelayed(float delay) => Say("PlayDelayed " + delay + "s", clip);
        public void Stop() => Say("Stop", clip);
        /// <summary>
        /// The volume scale is ignored, and PlayDelayed above only prints its delay, whereas Unity
        /// plays the sound after that delay and at that volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Say("PlayOneShot", clip);
        static void Say(string call, AudioClip c) => Console.WriteLine("[sound] " + call + " " + (c == null ? "(no clip)" : c.name));
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese }

    public static class Application
    {
        /// <summary>From the current UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string c = CultureInfo.CurrentUICulture.Name;
                if (c.StartsWith("zh")) return c.Contains("Hant") || c.EndsWith("TW") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                return c.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
            }
        }

        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    /// <summary>In memory; a key holds one type, and reading it as another gives the default.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
        /// <summary>
        /// Writes nothing, whereas Unity saves the preferences to disk, so the values here last
        /// only as long as the process.
        /// </summary>
        public static void Save() { }
    }

    public static class Input
    {
        internal static bool down, held, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported pressed, whereas Unity also reports the right (1) and
        /// middle (2) buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    /// <summary>The stand-in screen is the world's x/y plane.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Returns the position unchanged, whereas Unity maps it through the camera's projection
        /// and transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public struct LayerMask
    {
        static string[] layers;

        /// <summary>The layers of ProjectSettings/TagManager.asset.</summary>
        public static int NameToLayer(string layerName)
        {
            layers = layers ?? File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.Trim().StartsWith("-"))
                .Select(l => l.Trim().Substring(1).Trim()).ToArray();
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
        }
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of the given size centred on the transform's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>The distance along the ray to the box (0 when it starts inside), or -1.</summary>
        internal float Hit(Vector2 origin, Vector2 direction, float distance)
        {
            // The box uses its size as it is, with no offset and no transform scale, whereas Unity
            // scales a BoxCollider2D by its transform.
            Vector3 c = transform.position;
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            float[] o = { origin.x, origin.y }, d = { len > 0 ? direction.x / len : 0, len > 0 ? direction.y / len : 0 };
            float[] min = { c.x - size.x / 2, c.y - size.y / 2 }, max = { c.x + size.x / 2, c.y + size.y / 2 };
            float near = 0, far = distance;
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return -1;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    /// <summary>Only active colliders count.</summary>
    public static class Physics2D
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<BoxCollider2D> Colliders(int layerMask) => Engine.Objects()
            .Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
            .SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled);

        /// <summary>Where several overlap, the one with the lowest z.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
            => Colliders(layerMask).Where(c => c.Hit(point, Vector2.zero, 0) == 0).OrderBy(c => c.transform.position.z).FirstOrDefault();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        /// <summary>Nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Colliders(layerMask).Select(c => new RaycastHit2D { collider = c, distance = c.Hit(origin, direction, distance) })
                .Where(h => h.distance >= 0).OrderBy(h => h.distance).ToArray();
    }

    /// <summary>Starts fetching the address through HttpWebRequest in the background, as Unity's WWW
    /// downloads: text is empty until isDone; a failure leaves it empty.</summary>
    public class WWW : IDisposable
    {
        private readonly System.Threading.Tasks.Task<string> download;
        public bool isDone => download.IsCompleted;
        public string text => isDone ? download.Result : string.Empty;

        public WWW(string url)
        {
            download = System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    using (var response = WebRequest.Create(url).GetResponse())
                    using (var reader = new StreamReader(response.GetResponseStream()))
                        return reader.ReadToEnd();
                }
                catch (WebException)
                {
                    return string.Empty;
                }
            });
        }

        /// <summary>
        /// Does nothing, so the background download keeps running, whereas Unity's Dispose aborts
        /// the download.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }

    /// <summary>At the end of the frame every root object not kept by DontDestroyOnLoad is destroyed.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
