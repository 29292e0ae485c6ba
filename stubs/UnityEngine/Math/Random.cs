// Stand-in for UnityEngine.Random (Unity engine): the global random numbers the game draws.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_random = new System.Random(1);
        const int k_steps = 1 << 24;

        // The host starts each run from the same seed, so that a run can be replayed.
        internal static void Seed(int seed)
        {
            s_random = new System.Random(seed);
        }

        // 0..1, both ends included.
        static float Unit()
        {
            return s_random.Next(0, k_steps + 1) / (float)k_steps;
        }

        // min..max, both ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * Unit();
        }

        // min..max-1; min when the range is empty.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return s_random.Next(minInclusive, maxExclusive);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (p.x * p.x + p.y * p.y <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }
    }
}
