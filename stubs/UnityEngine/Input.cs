// Stand-in for UnityEngine.Input (Unity's legacy Input Manager): keys, mouse buttons, mouse position
// and axes, as the host sets them for the next frame through StandIn.Engine's input calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        E = 101,
        Q = 113,
        R = 114,
        Escape = 27,
        F5 = 286,
        F6 = 287
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), queuedKeys = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        static readonly bool[] queuedDown = new bool[3], queuedUp = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static bool GetMouseButton(int button) => mouseHeld[button];

        public static bool GetMouseButtonDown(int button) => mouseDown[button];

        public static bool GetMouseButtonUp(int button) => mouseUp[button];

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        internal static void QueueKey(KeyCode key) => queuedKeys.Add(key);

        internal static void QueueMouse(int button, bool down)
        {
            if (down) queuedDown[button] = true;
            else queuedUp[button] = true;
        }

        internal static void SetAxis(string name, float value) => axes[name] = value;

        internal static void BeginFrame()
        {
            keysDown.UnionWith(queuedKeys);
            queuedKeys.Clear();
            for (int i = 0; i < 3; i++)
            {
                mouseDown[i] = queuedDown[i];
                mouseUp[i] = queuedUp[i];
                if (queuedDown[i]) mouseHeld[i] = true;
                queuedDown[i] = queuedUp[i] = false;
            }
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            for (int i = 0; i < 3; i++)
            {
                if (mouseUp[i]) mouseHeld[i] = false;
                mouseDown[i] = mouseUp[i] = false;
            }
        }

        internal static void Reset()
        {
            EndFrame();
            queuedKeys.Clear();
            axes.Clear();
            for (int i = 0; i < 3; i++) mouseHeld[i] = queuedDown[i] = queuedUp[i] = false;
            mousePosition = Vector3.zero;
        }
    }
}
