// Stand-in for Standard Assets' CrossPlatformInputManager: virtual buttons and axes that the host's touch UI sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> downAt = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string name) => downAt.TryGetValue(name, out int f) && f == UnityEngine.Engine.frameCount;
        public static bool GetButton(string name) => held.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;

        public static void SetButtonDown(string name) { held.Add(name); downAt[name] = UnityEngine.Engine.frameCount + 1; }
        public static void SetButtonUp(string name) => held.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Clear() { held.Clear(); downAt.Clear(); axes.Clear(); }
    }
}
