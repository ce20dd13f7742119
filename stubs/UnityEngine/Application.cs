// Stand-in for Unity's Application: level loading, quitting, the platform and the save folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static readonly List<string> levels = new List<string>();
        static string dataPath;

        public static bool isPlaying { get { return true; } }

        /// <summary>
        /// Fixed here; Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string loadedLevelName { get; private set; } = "";

        public static int loadedLevel { get; private set; }

        // The save folder: GAME_SAVE_DIR, else "save" under the current directory; tests may set it.
        public static string persistentDataPath
        {
            get
            {
                string p = dataPath ?? Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(p);
                return p;
            }
            set { dataPath = value; }
        }

        public static void LoadLevel(string name) { Queue(name, false, null); }

        public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, false, new AsyncOperation()); }

        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Queue(name, true, new AsyncOperation()); }

        static AsyncOperation Queue(string name, bool additive, AsyncOperation op)
        {
            Engine.levelQueue.Add(new Engine.LevelLoad { name = name, additive = additive, frame = Time.frameCount, op = op });
            return op;
        }

        /// <summary>
        /// Only raises a flag that Engine.Run checks before each frame; unlike Unity, nothing
        /// exits.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }

        // Levels get their index in the order they are first loaded.
        internal static int LevelIndex(string name)
        {
            // Unity instead takes the index from the build settings.
            if (!levels.Contains(name)) levels.Add(name);
            loadedLevelName = name;
            return loadedLevel = levels.IndexOf(name);
        }

        internal static void Reset()
        {
            loadedLevelName = "";
            loadedLevel = 0;
        }
    }

    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }
}
