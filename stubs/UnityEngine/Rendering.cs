// Stand-in for the Unity engine's rendering types (Camera, Renderer, SpriteRenderer, Material, RenderTexture, ParticleSystem, Screen): they hold values; nothing draws.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public Color backgroundColor { get; set; } = Color.black;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        // Orthographic: the screen spans 2 * orthographicSize world units vertically around the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            var local = new Vector3((p.x / pixelWidth * 2 - 1) * w, (p.y / pixelHeight * 2 - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetTexture(string name, Texture value) => values[name] = value;
        public void SetTextureScale(string name, Vector2 value) => values[name + "_Scale"] = value;
        public void SetTextureOffset(string name, Vector2 value) => values[name + "_Offset"] = value;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Play and Stop have empty bodies here, so nothing is emitted or halted, unlike Unity,
        /// which starts and stops the particle emission.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public static class Screen
    {
        /// <summary>
        /// Width, height and dpi start at fixed values and can be set here, whereas in Unity they
        /// are read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420;
    }

    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) => throw new System.Exception("No Java VM off Android: " + className);
        public void CallStatic(string methodName, params object[] args) { }
    }
}
