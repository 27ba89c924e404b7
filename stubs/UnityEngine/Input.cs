// Stand-in for the Unity engine's Input: no device; the host presses keys with Input.SimulateKeyDown.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape }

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
        public static bool GetKeyDown(string name) => System.Enum.TryParse<KeyCode>(name, true, out var k) && GetKeyDown(k);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => 0;
    }
}
