// Stand-in for the Unity engine's Input: no device; the host presses keys with Input.SimulateKeyDown.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        // A simulated press: GetKeyDown during the next frame, GetKeyUp during the frame after.
        public static void SimulateKeyDown(KeyCode key) => queued.Add(key);

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
        }

        internal static void Clear() { queued.Clear(); down.Clear(); up.Clear(); }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(name.Length == 1 && char.IsDigit(name[0]) ? KeyCode.Alpha0 + (name[0] - '0')
            : System.Enum.TryParse<KeyCode>(name, true, out var k) ? k : KeyCode.None);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => 0;
    }
}
