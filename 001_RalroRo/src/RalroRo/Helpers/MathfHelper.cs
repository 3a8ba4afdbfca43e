/*
 * Interpolation helpers: Lerp clamps t to 0..1, LerpUnClamped does not; Herp eases in and
 * springs a little past the end before settling there.
 */
using System;
using UnityEngine;

namespace RalroRo.Helpers
{
    public static class MathfHelper
    {
        /// <summary>
        /// Hermite ease from `from` to `to`, starting at rest; overshoot bends the end so the value
        /// passes `to` and comes back (0.2 goes about 5% past it). t is clamped to 0..1.
        /// </summary>
        public static float Herp(float from, float to, float t, float overshoot)
        {
            t = Mathf.Clamp01(t);
            float t2 = t * t;
            float t3 = t2 * t;
            float endTangent = -overshoot * 5f;
            float f = (-2f * t3 + 3f * t2) + endTangent * (t3 - t2);
            return from + (to - from) * f;
        }

        public static int Lerp(int from, int to, float t)
        {
            return LerpUnClamped(from, to, Mathf.Clamp01(t));
        }

        public static int LerpUnClamped(int from, int to, float t)
        {
            return (int)Math.Round(from + (to - from) * (double)t);
        }

        public static long LerpUnClamped(long from, long to, float t)
        {
            return (long)Math.Round(from + (to - from) * (double)t);
        }

        /// <summary>
        /// value kept between the bounds a and b, given in either order (a bow's negative force
        /// turns ArrowSpawner's bounds around).
        /// </summary>
        public static float MinMax(float value, float a, float b)
        {
            return Mathf.Clamp(value, Mathf.Min(a, b), Mathf.Max(a, b));
        }

        /// <summary>
        /// Where value lies between min (0) and max (1), clamped to 0..1.
        /// </summary>
        public static float Percentage(float value, float min, float max)
        {
            if (max == min)
            {
                return 0f;
            }
            return Mathf.Clamp01((value - min) / (max - min));
        }

        public static float RoundToPrecision(float value, int digits)
        {
            return (float)Math.Round(value, digits);
        }
    }
}
