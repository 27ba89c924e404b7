// Stand-in for the Unity engine's rendering types (Camera, Renderer, SpriteRenderer, Material, RenderTexture, ParticleSystem, Screen, SystemInfo): they hold values; nothing draws.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.enabled);
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = Color.black;
        public RenderTexture targetTexture { get; set; }
        public int cullingMask { get; set; } = -1;
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            var local = new Vector3((p.x / pixelWidth * 2 - 1) * w, (p.y / pixelHeight * 2 - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((local.x / w + 1) / 2 * pixelWidth, (local.y / h + 1) / 2 * pixelHeight, local.z);
        }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        public Material material
        {
            get { if (mat == null && sharedMaterial != null) mat = new Material(sharedMaterial); return mat ?? sharedMaterial; }
            set => mat = sharedMaterial = value;
        }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { name = source.name; shader = source.shader; foreach (var p in source.values) values[p.Key] = p.Value; }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        T Get<T>(string key) => values.TryGetValue(key, out var v) ? (T)v : default;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name);
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) ? (Color)v : Color.white;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetTextureScale(string name, Vector2 value) => values[name + "_ST.scale"] = value;
        public Vector2 GetTextureScale(string name) => values.TryGetValue(name + "_ST.scale", out var v) ? (Vector2)v : Vector2.one;
        public void SetTextureOffset(string name, Vector2 value) => values[name + "_ST.offset"] = value;
        public Vector2 GetTextureOffset(string name) => Get<Vector2>(name + "_ST.offset");
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
        public void Release() { }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public void Play() => Play(true);
        public void Play(bool withChildren) { isPlaying = true; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = false; }
        public void Clear() { }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420;
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "stand-in-device";
        public static string deviceModel => "Stand-in";
        public static string operatingSystem => System.Environment.OSVersion.ToString();
    }

    public class AndroidJavaObject : System.IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) => throw new System.Exception("AndroidJavaObject: no Java VM outside Android (" + className + ")");
        public T Call<T>(string methodName, params object[] args) => throw new System.Exception("AndroidJavaObject: no Java VM outside Android");
        public void Call(string methodName, params object[] args) => throw new System.Exception("AndroidJavaObject: no Java VM outside Android");
        public T CallStatic<T>(string methodName, params object[] args) => throw new System.Exception("AndroidJavaObject: no Java VM outside Android");
        public void CallStatic(string methodName, params object[] args) => throw new System.Exception("AndroidJavaObject: no Java VM outside Android");
        public T GetStatic<T>(string fieldName) => throw new System.Exception("AndroidJavaObject: no Java VM outside Android");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
