// Stand-in for Unity's Random: int ranges exclude the top, float ranges include it.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

        public static float value { get { return (float)rng.NextDouble(); } }
    }
}
