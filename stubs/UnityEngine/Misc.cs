// Stand-in for the Unity engine's small services: Debug (console), Application, Random (seeded xorshift), attributes, events and art placeholders.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, which gives false in release player builds.
        /// </summary>
        public static bool isDebugBuild => true;
        static void Write(string prefix, object message) => Console.WriteLine(prefix + message);
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string identifier => "com.example.tilepuzzle";
        /// <summary>
        /// Only prints the URL here, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public static class Random
    {
        static uint x, y, z, w;
        /// <summary>
        /// Seeded with 0, so every run yields the same sequence, unlike Unity, which seeds its
        /// generator from an arbitrary value such as the clock at startup.
        /// </summary>
        static Random() { InitState(0); }

        public static void InitState(int seed)
        {
            x = (uint)seed;
            y = x * 1812433253u + 1;
            z = y * 1812433253u + 1;
            w = z * 1812433253u + 1;
        }

        static uint Next()
        {
            uint t = x ^ (x << 11);
            x = y; y = z; z = w;
            return w = w ^ (w >> 19) ^ t ^ (t >> 8);
        }

        public static float value => (Next() & 0x7FFFFF) / (float)0x7FFFFF;
        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (max < min) return max + 1 + (int)(Next() % (uint)(min - max));
            return min + (int)(Next() % (uint)((long)max - min));
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;
        public SpaceAttribute() { height = 8; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        /// <summary>
        /// The texture and pivot are ignored and only the rect is kept, unlike Unity, which builds
        /// the sprite from the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // Takes the size from a PNG header; no pixels are decoded, as nothing is drawn.
        public bool LoadImage(byte[] data)
        {
            // Only PNG is accepted here and JPEG data gives false, unlike Unity's LoadImage, which
            // also reads JPG.
            if (data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public string oldName { get; }
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
    }
}
