// Stand-in for the Unity engine: UnityEngine.Random, System.Random behind Unity's ranges.
namespace UnityEngine
{
    public static class Random
    {
        static int s_Seed = System.Environment.TickCount;
        static System.Random s_Random = new System.Random(s_Seed);

        public static int seed
        {
            get { return s_Seed; }
            set
            {
                s_Seed = value;
                s_Random = new System.Random(value);
            }
        }

        // min included, max excluded; min when they are equal; (max, min] when max is below min.
        public static int Range(int min, int max)
        {
            if (min < max)
                return s_Random.Next(min, max);
            if (min > max)
                return min - s_Random.Next(min - max);
            return min;
        }

        // min and max both included.
        public static float Range(float min, float max)
        {
            float t = (float)(s_Random.Next() / (double)(int.MaxValue - 1));
            return min + (max - min) * t;
        }
    }
}
