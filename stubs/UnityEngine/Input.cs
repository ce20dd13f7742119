// Stand-in for Unity's Input: keys, mouse and touches as the host hands them in; a "down" lasts one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> wanted = new HashSet<KeyCode>(), taps = new HashSet<KeyCode>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>(), release = new HashSet<KeyCode>();
        static Touch[] nextTouches = new Touch[0], touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }

        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }

        static KeyCode Parse(string name)
        {
            if (Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        // Host: a key (or mouse button) goes down or up from the next frame on.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) wanted.Add(key);
            else wanted.Remove(key);
        }

        // Host: a key press: down in the next frame, released in the one after.
        public static void SetKeyDown(KeyCode key)
        {
            wanted.Add(key);
            taps.Add(key);
        }

        // Host: a mouse button (0 left) goes down or up from the next frame on.
        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }

        // Host: where the mouse is, in screen pixels from the bottom left.
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        // Host: the touches of the next frame only.
        public static void SetTouches(params Touch[] next) { nextTouches = next; }

        internal static void BeginFrame()
        {
            wanted.ExceptWith(release);
            release = new HashSet<KeyCode>(taps);
            taps.Clear();
            before = held;
            held = new HashSet<KeyCode>(wanted);
            touches = nextTouches;
            nextTouches = new Touch[0];
        }

        internal static void Reset()
        {
            wanted.Clear();
            taps.Clear();
            held.Clear();
            before.Clear();
            release.Clear();
            touches = nextTouches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
