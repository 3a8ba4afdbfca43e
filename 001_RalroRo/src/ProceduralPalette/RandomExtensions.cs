/*
 * Adds extension methods on System.Random that draw one NextDouble value and return it as a float
 * or pass it through ProceduralPalette.FloatToByte.
 */
using System;

namespace ProceduralPalette
{
    public static class RandomExtensions
    {
        public static int NextByte(this Random random)
        {
            return ProceduralPalette.FloatToByte(random.NextDouble());
        }

        public static float NextFloat(this Random random)
        {
            return (float)random.NextDouble();
        }
    }
}
