// Stand-in for Unity's Input (engine not available here): keys and axes fed by EngineLoop (KeyDown, SetAxis).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        internal static void PressKey(KeyCode key) => pending.Add(key);
        internal static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // Keys pressed since the last frame are down during this one.
        internal static void BeginFrame() { (down, pending) = (pending, down); pending.Clear(); }
        internal static void EndFrame() => down.Clear();

        internal static void Reset() { pending.Clear(); down.Clear(); axes.Clear(); }
    }
}
