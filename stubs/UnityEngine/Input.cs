// Stand-in for Unity's Input: keys and buttons are pressed by the example's commands and stay
// down for that one frame; axes keep the value that the example sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304, LeftControl = 306, AltGr = 313,
        Mouse0 = 323, Mouse1, Mouse2, JoystickButton0 = 330, JoystickButton1
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Presses a key for the next frame (the example's `key` command).</summary>
        public static void Press(KeyCode key) => down.Add(key);
        public static void PressButton(string name) => buttons.Add(name);
        public static void SetAxis(string name, float value) => axes[name] = value;
        internal static void EndFrame() { down.Clear(); buttons.Clear(); }

        public static bool anyKeyDown => down.Count > 0 || buttons.Count > 0;
        public static bool anyKey => anyKeyDown;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => GetMouseButtonDown(button);
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => 0;
    }
}
