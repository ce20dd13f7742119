// Stand-in for Unity's Time: the clock the host loop advances one frame at a time.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            // This moves by the frame step passed in, not by the wall clock as in Unity.
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
