// Stand-in for the Unity engine (not here): the built-in components, assets and services that src/ calls, with
// only the members it calls. They keep their state (no picture, no sound); the host program shows it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float time => (float)now;
    }

    /// <summary>
    /// This stub has only five keys, while Unity's KeyCode names every key; Program reports any
    /// other key name as unknown.
    /// </summary>
    public enum KeyCode { D, E, R, S, V }

    public static class Input
    {
        internal static bool held, down, up;
        internal static KeyCode? key;
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is simulated here, so other buttons always give false, while Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode code) => key == code;

        internal static void EndFrame()
        {
            down = up = false;
            key = null;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message?.ToString() ?? "Null");
    }

    public static class Application
    {
        /// <summary>
        /// Only logs the URL, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    // In memory, and kept in a file (one key=value a line) when the host names one.
    public static class PlayerPrefs
    {
        internal static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string path)
        {
            file = path;
            values = new Dictionary<string, string>();
            if (path != null && File.Exists(path))
                foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>
        /// Every set rewrites the whole file at once, while Unity writes prefs on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static int GetInt(string key) => values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Texture2D : Object
    {
        internal byte[] bytes = new byte[0];
    }

    public class Sprite : Object
    {
        internal Rect rect;
        internal Sprite(string name) => this.name = name;

        /// <summary>
        /// The pivot is ignored here; Unity uses it as the sprite's origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture.name) { rect = rect };
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    // Loads file: and http(s): URLs when made; the coroutine that yields it goes on next frame.
    public class WWW
    {
        public readonly Texture2D texture = new Texture2D();

        public WWW(string url)
        {
            texture.name = Path.GetFileName(new Uri(url).LocalPath);
            try
            {
                if (url.StartsWith("file:")) texture.bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                else using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) texture.bytes = client.GetByteArrayAsync(url).Result;
            }
            catch (Exception e)
            {
                Debug.Log("WWW " + url + ": " + e.GetBaseException().Message);
            }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // Screen and world are one to one here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Animator : Behaviour
    {
        internal string state;
        /// <summary>
        /// Only records the state name; Unity also plays the animation.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        internal bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class AudioSource : Behaviour
    {
        internal bool playing;
        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    // Velocity moves the object each frame (Engine.Step); a force changes the velocity.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class Canvas : Behaviour, IRect
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class LineRenderer : Component
    {
        internal List<Vector3> positions = new List<Vector3> { default, default };
        public int sortingOrder;
        public Material material;
        public bool useWorldSpace = true;
        public float startWidth = 1, endWidth = 1;
        public int numCapVertices;
        public Color startColor = Color.white, endColor = Color.white;

        public int numPositions
        {
            get => positions.Count;
            set
            {
                while (positions.Count < value) positions.Add(positions.Last());
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }
}
