// Stand-in for the Unity engine (UnityEngine): renderers, text, audio, particles, animators, cameras, input, time,
// screen, logging, resources and preferences. Nothing is drawn or sounded; each part keeps the state the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute { }

    public class ScriptableObject : Object { }

    public sealed class Material : Object { }

    public sealed class Sprite : Object
    {
        public Rect rect;
        public Sprite(string name, float width, float height) { this.name = name; rect = new Rect(0, 0, width, height); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material instance;
        public Material sharedMaterial;
        // Reading material gives this renderer its own copy, as in Unity.
        public Material material
        {
            get
            {
                // The instance here is a new, empty Material, while Unity's is a copy of the
                // shared material.
                if (instance == null) sharedMaterial = instance = new Material();
                return instance;
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        // A sprite is 100 pixels to the unit.
        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : new Vector3(sprite.rect.width / 100f, sprite.rect.height / 100f, 0);
                Vector3 scale = transform.lossyScale;
                return new Bounds(new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
            }
        }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        internal bool playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }

        // A one-shot source on an object of its own, gone a second later.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) return;
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            // Removed after one second whatever the clip's length, while Unity keeps it until the
            // clip has played.
            Host.Destroy(go, 1f);
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; } = true;
        public void Stop() { isPlaying = false; }
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.CompareTag("MainCamera") && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float nx = pixel.x / Screen.width * 2 - 1, ny = pixel.y / Screen.height * 2 - 1;
            Transform t = transform;
            if (orthographic)
                return new Ray(t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize), t.forward);
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Ray(t.position, t.rotation * new Vector3(nx * tan * aspect, ny * tan, 1));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w, h;
            if (orthographic) { h = orthographicSize; w = h * aspect; }
            else
            {
                h = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                w = h * aspect;
            }
            return new Vector3(p.x / w / 2 + 0.5f, p.y / h / 2 + 0.5f, p.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 2560 by 1440 here, while Unity reports the real screen; a touch at the right
        /// edge reads as x = 2560 / 1440 ≈ 1.78 in InputAbstract.
        /// </summary>
        public static int width { get { return 2560; } }
        public static int height { get { return 1440; } }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Always 0.02 and read-only here; in Unity, 0.02 is only the default and scripts may set
        /// it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale = 1;
        /// <summary>
        /// Internal here, so scripts cannot read it as they can Unity's public Time.time.
        /// </summary>
        internal static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static float unscaledDeltaTime;

        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
            realtimeSinceStartup += frame;
        }
        internal static void Reset()
        {
            timeScale = 1;
            time = realtimeSinceStartup = deltaTime = 0;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static Dictionary<string, bool> buttons = new Dictionary<string, bool>(), lastButtons = new Dictionary<string, bool>();
        internal static Dictionary<KeyCode, bool> keys = new Dictionary<KeyCode, bool>(), lastKeys = new Dictionary<KeyCode, bool>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseHeld, lastMouseHeld;
        public static Vector3 mousePosition { get; internal set; }

        static bool Held<T>(Dictionary<T, bool> state, T name) { bool v; return state.TryGetValue(name, out v) && v; }
        public static bool GetButton(string name) { return Held(buttons, name); }
        public static bool GetButtonDown(string name) { return Held(buttons, name) && !Held(lastButtons, name); }
        public static bool GetKey(KeyCode key) { return Held(keys, key); }
        public static bool GetKeyDown(KeyCode key) { return Held(keys, key) && !Held(lastKeys, key); }
        public static bool GetKeyUp(KeyCode key) { return !Held(keys, key) && Held(lastKeys, key); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        /// <summary>
        /// Only button 0 is modelled; Unity also answers for the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !lastMouseHeld; }

        internal static void EndFrame()
        {
            lastButtons = new Dictionary<string, bool>(buttons);
            lastKeys = new Dictionary<KeyCode, bool>(keys);
            lastMouseHeld = mouseHeld;
        }
        internal static void Reset()
        {
            buttons.Clear(); lastButtons.Clear(); keys.Clear(); lastKeys.Clear(); axes.Clear();
            mouseHeld = lastMouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here, so BuildInfo.IsDevelopment always holds; Unity gives false in a
        /// release player.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        static void Write(string line) { Host.Log.Add(line); Console.WriteLine(line); }
        public static void Log(object message) { Write("" + message); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum RuntimePlatform { LinuxPlayer, WP8Player }

    public static class Application
    {
        /// <summary>
        /// Fixed at LinuxPlayer, while Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { Host.levelDue = name; }
    }

    public static class Resources
    {
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> found = new List<Object>();
            if (Host.resources.ContainsKey(path))
                foreach (Object o in Host.resources[path]) if (systemTypeInstance.IsInstanceOfType(o)) found.Add(o);
            return found.ToArray();
        }
    }

    // The device's stored preferences, kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key) { int v; return prefs.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemy", "GUI", "Pickup", "3DOverlay" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
    }
}
