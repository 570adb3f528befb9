// Stand-in for Unity's Input: keys are pressed by the example's commands and stay down for that
// one frame.
using System;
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

        /// <summary>Presses a key for the next frame (the example's `key` command).</summary>
        public static void Press(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();

        public static bool anyKeyDown => down.Count > 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => down.Contains(key);
        /// <summary>The project's input settings define no buttons, so each name is one that is not set up.</summary>
        public static bool GetButtonDown(string buttonName) => throw new ArgumentException("Input Button " + buttonName + " is not setup.");
    }
}
