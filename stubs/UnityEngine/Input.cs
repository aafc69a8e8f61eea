// Stands in for UnityEngine.Input, KeyCode, Touch and TouchPhase; keys and touches are set by the host or tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only a small subset of Unity's key codes exists here; function keys, modifiers, keypad keys
    /// and the rest are absent.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324
    }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    /// <summary>
    /// Only six of Unity's Touch properties exist in this stub; pressure, radius and the others are
    /// absent.
    /// </summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> down = new Dictionary<KeyCode, int>();   // key -> frame it counts as pressed
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        /// Stand-in: a key goes down (GetKeyDown true in the next frame) or up.
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown) { if (!down.ContainsKey(key)) down[key] = Time.frameCount + 1; }
            else if (down.Remove(key)) released.Add(key);
        }
        /// Stand-in: the touches seen from now on (until set again).
        public static void SetTouches(params Touch[] touches) => current = touches ?? new Touch[0];
        internal static void EndFrame() => released.Clear();
        internal static void Reset() { down.Clear(); released.Clear(); current = new Touch[0]; }

        public static bool GetKey(KeyCode key) => down.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => down.TryGetValue(key, out int f) && f == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);
        /// <summary>
        /// Settable here so the host can place the pointer, unlike Unity, where mousePosition is
        /// read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        /// Unity's key names: "a".."z", "0".."9", "left", "right", "up", "down", "escape", "space"...
        public static KeyCode Parse(string name)
        {
            switch (name)
            {
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "enter": case "return": return KeyCode.Return;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (Enum.TryParse(name, true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static bool multiTouchEnabled { get; set; } = true;
    }
}
