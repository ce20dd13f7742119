// Stand-in for Unity's Debug: each log call prints one line to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Print(string kind, object message) { Console.Out.WriteLine(kind + ": " + (message == null ? "Null" : message.ToString())); }

        public static void Log(object message) { Print("Log", message); }

        public static void LogWarning(object message) { Print("LogWarning", message); }

        public static void LogError(object message) { Print("LogError", message); }

        public static void LogException(Exception e)
        {
            // Only the first stack-trace line is kept, where Unity logs the whole trace.
            string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
            Print("LogException", e.GetType().Name + ": " + e.Message + at);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
