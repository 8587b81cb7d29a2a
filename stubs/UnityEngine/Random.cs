// Stand-in for Unity's Random (engine not available here): seedable pseudo-random numbers; the player loop seeds it per launch,
// as Unity does, and Random.InitState gives a known draw.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(0);

        // Restarts the sequence from the given seed.
        public static void InitState(int seed) { generator = new System.Random(seed); }

        // 0..1, both ends included.
        public static float value { get { return (float)generator.NextDouble(); } }

        // min..max, both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min..max-1; min when max <= min.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }
}
