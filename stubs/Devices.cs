// Stand-in for the Unity engine's devices and stored state: Input (mouse and keyboard set by the
// host), Camera (orthographic, fixed 1920x1080 screen), PlayerPrefs (kept in PlayerPrefs.txt), and
// the state-only AudioSource, AudioClip, ParticleSystem and SpriteRenderer. Not Unity: nothing is
// drawn or heard.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly bool[] downSoon = new bool[3], upSoon = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysSoon = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        // Host side: what the device does now is seen by the scripts in the next frame.
        public static void SetMousePosition(float x, float y) => mousePosition = new Vector3(x, y, 0);
        public static void PressMouse(int button) => downSoon[button] = true;
        public static void ReleaseMouse(int button) => upSoon[button] = true;
        public static void PressKey(KeyCode key) => keysSoon.Add(key);

        internal static void BeginFrame()
        {
            for (int b = 0; b < 3; b++)
            {
                down[b] = downSoon[b]; up[b] = upSoon[b];
                downSoon[b] = upSoon[b] = false;
            }
            keys.Clear();
            keys.UnionWith(keysSoon);
            keysSoon.Clear();
        }

        internal static void Reset()
        {
            BeginFrame();
            BeginFrame();
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        public const float ScreenWidth = 1920, ScreenHeight = 1080;
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>The screen centre is the camera position; half the screen height is orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize / (ScreenHeight / 2);
            var c = transform.position;
            return new Vector3(c.x + (position.x - ScreenWidth / 2) * unitsPerPixel, c.y + (position.y - ScreenHeight / 2) * unitsPerPixel, c.z + position.z);
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, one key=value a line; missing keys give 0.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FileName))
                    foreach (var line in File.ReadAllLines(FileName).Where(l => l.Contains('=')))
                        values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(FileName);
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        MinMaxGradient startColor, trailColorOverLifetime, trailColorOverTrail;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public MainModule main => new MainModule(this);
        public TrailModule trails => new TrailModule(this);

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }

        public struct TrailModule
        {
            readonly ParticleSystem system;
            internal TrailModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient colorOverLifetime { get => system.trailColorOverLifetime; set => system.trailColorOverLifetime = value; }
            public MinMaxGradient colorOverTrail { get => system.trailColorOverTrail; set => system.trailColorOverTrail = value; }
        }
    }
}
