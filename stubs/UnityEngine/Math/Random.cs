// Stands in for UnityEngine.Random: Range (int: max excluded, float: both ends included) and value, backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>Restarts the sequence from a seed (tests use it for repeatable draws).</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>0..1, both included.</summary>
        public static float value => rng.Next(0, 16777217) / 16777216f;

        /// <summary>min..max-1; min when max == min; for max &lt; min, max+1..min as Unity does.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return (int)(minInclusive + (long)(rng.NextDouble() * ((long)maxExclusive - minInclusive)));
            if (minInclusive > maxExclusive) return (int)(minInclusive - (long)(rng.NextDouble() * ((long)minInclusive - maxExclusive)));
            return minInclusive;
        }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
    }
}
