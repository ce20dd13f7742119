// Stand-in for Unity's Random: int ranges exclude the top, float ranges include it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // A reset engine draws the same numbers each time, so a run from a reset is repeatable.
        internal static void Reset() { rng = new System.Random(0); }

        public static int Range(int min, int max) { return max == min ? min : max < min ? rng.Next(max, min) : rng.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

        public static float value { get { return (float)rng.NextDouble(); } }
    }
}
