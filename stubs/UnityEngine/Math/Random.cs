// Stand-in for UnityEngine.Random: Range (float: max inclusive, int: max exclusive) and value, seedable with InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static float value => rng.Next(16777217) / 16777216f;

        public static float Range(float min, float max) => min + (max - min) * value;

        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
    }
}
