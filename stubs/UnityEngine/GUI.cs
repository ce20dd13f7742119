// Stand-in for Unity's immediate-mode GUI: a Button is true when the host has clicked its label.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static readonly HashSet<string> clicks = new HashSet<string>();
        static List<string> drawing = new List<string>();

        // What the last OnGUI pass drew, e.g. "Button: load" or "Label: 50%" (for the host to show).
        public static List<string> Drawn { get; private set; } = new List<string>();

        // Host: clicks the button with this label in the next OnGUI pass.
        public static void Click(string label) { clicks.Add(label); }

        public static bool Button(Rect position, string text)
        {
            drawing.Add("Button: " + text);
            return clicks.Contains(text);
        }

        public static void Label(Rect position, string text) { drawing.Add("Label: " + text); }

        public static string TextField(Rect position, string text, int maxLength)
        {
            drawing.Add("TextField: " + text);
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        internal static void EndFrame()
        {
            clicks.Clear();
            Drawn = drawing;
            drawing = new List<string>();
        }
    }
}
