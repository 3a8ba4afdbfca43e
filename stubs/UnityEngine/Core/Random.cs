// Stand-in for Unity's Random: on a System.Random.
namespace UnityEngine
{
    public class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        /// <summary>
        /// Unity's value can be 1; NextDouble here never returns 1.
        /// </summary>
        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min + (int)System.Math.Floor((max - min) * s_Random.NextDouble());
        }

        public static float Range(float min, float max) { return min + (max - min) * (float)s_Random.NextDouble(); }
    }
}
