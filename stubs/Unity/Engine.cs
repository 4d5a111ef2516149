// Stand-in for UnityEngine's services and assets (Time, Input, Debug, Resources placeholders, Camera, GUI, attributes…); no rendering, no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine.Headless;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Player.now; } }
        public static float deltaTime { get { return Player.Step; } }
        public static float unscaledDeltaTime { get { return Player.Step; } }
        /// <summary>
        /// Game time, not wall-clock time as in Unity: it moves on only with the player's steps.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Player.now; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Player.PointerPosition; } }
        public static bool multiTouchEnabled { get; set; }
        /// <summary>
        /// Only button 0 ever reads as pressed here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Player.PointerDown; }
        public static bool GetMouseButton(int button) { return button == 0 && (Player.PointerDown || Player.PointerHeld); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Player.PointerUp; }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }
    // Set by the player while it calls OnGUI; mousePosition is in GUI space (y down).
    public sealed class Event
    {
        public static Event current { get; set; }
        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }

    public static class Debug
    {
        static void Write(string prefix, object message)
        {
            Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace('\n', ' '));
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception e)
        {
            string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
            Write("Exception: ", e.GetType().Name + ": " + e.Message + at);
        }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        // DOG_TRIBE_DATA, else <LocalApplicationData>/dog-tribe; created on first use.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("DOG_TRIBE_DATA");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dog-tribe");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920, unlike Unity, which gives the real screen or window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; }
    }

    // Public fields only, as Unity's JsonUtility writes them.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        /// <summary>
        /// Public properties are written too, and private [SerializeField] fields are not, unlike
        /// Unity's JsonUtility, which writes public and [SerializeField] fields only.
        /// </summary>
        public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    // Assets are not in the repository: a prefab is a blank GameObject named after the path's last part (kept out of the
    // scene until instantiated), other assets are blank ones of that name, a TextAsset is the real file under Resources/.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        // Host hook: adds to a new prefab placeholder the components the prefab would hold (path, prefab).
        public static Action<string, GameObject> prefabLoaded;

        public static Object Load(string path) { return Load<GameObject>(path); }
        /// <summary>
        /// Apart from a TextAsset, any path gives an object, and the same one on later calls; Unity
        /// returns null when no asset is at the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string f = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                string file = File.Exists(f + ".json") ? f + ".json" : File.Exists(f + ".txt") ? f + ".txt" : null;
                return file == null ? null : (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            string key = typeof(T).FullName + ":" + path;
            Object o;
            if (!cache.TryGetValue(key, out o))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (typeof(T) == typeof(GameObject)) { o = new GameObject(name, null) { asset = true }; prefabLoaded?.Invoke(path, (GameObject)o); }
                else { o = (Object)Activator.CreateInstance(typeof(T), true); o.name = name; }
                cache[key] = o;
            }
            return (T)o;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; } = "";
    }
    public sealed class Sprite : Object { }
    public class Texture : Object { }
    /// <summary>
    /// Gives an empty array, not the texture's PNG bytes as Unity does.
    /// </summary>
    public sealed class Texture2D : Texture { public byte[] EncodeToPNG() { return new byte[0]; } }
    public sealed class AudioClip : Object { }
    public class Material : Object
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public Material() { }
        public Material(string name) { this.name = name; }
        public void SetInt(string name, int value) { ints[name] = value; }
        public int GetInt(string name) { int v; ints.TryGetValue(name, out v); return v; }
    }
    public class ScriptableObject : Object { }

    // World and screen are one to one.
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                List<Camera> all = Player.All<Camera>();
                Camera c = all.Find(x => x.enabled && x.tag == "MainCamera");
                // With no enabled MainCamera-tagged camera, this falls back to the first camera
                // found, where Unity gives null.
                return c != null ? c : all.Count > 0 ? all[0] : null;
            }
        }
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(new Vector3(pos.x, pos.y, transform.position.z), Vector3.forward); }
        /// <summary>
        /// Returns the point unchanged, unlike Unity, which projects it through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }
    public sealed class Canvas : Behaviour { }
    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        // Built-in layers as Unity has them; any other name gets the next user layer (8 on).
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            // Unity returns -1 for a name not set up as a layer; here the name gets a layer until
            // 32 are used, and an empty name gives -1.
            if (i < 0 && layerName.Length > 0 && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
    }

    public abstract class Renderer : Component { }
    public sealed class SpriteRenderer : Renderer { public Sprite sprite { get; set; } }
    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }
    public sealed class ParticleSystem : Component { public float startSize { get; set; } = 1f; }
    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUI { public static void Label(Rect position, string text, GUIStyle style) { } }
    public sealed class GUIStyleState { public Color textColor { get; set; } }
    public sealed class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
