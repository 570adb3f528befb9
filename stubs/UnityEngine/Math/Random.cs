// Stand-in for Unity's Random: static random numbers over System.Random, reseeded by InitState.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        /// <summary>max is excluded; gives min when max is not above it.</summary>
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
    }
}
