/* Stand-in for UnityEngine.Random: a shared random source. */
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // Seldom reaches maxInclusive, unlike Unity: NextDouble stays below 1.
            return minInclusive + (float)s_random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive < maxExclusive ? s_random.Next(minInclusive, maxExclusive) : minInclusive;
        }
    }
}
