using System;

namespace ProceduralPalette
{
    public static class ProceduralPalette
    {
        /// <summary>
        /// A channel value in [0, 1] as a byte value 0..255; values outside are clamped.
        /// </summary>
        public static int FloatToByte(double value)
        {
            return Math.Min(255, (int)(Math.Max(0.0, value) * 256.0));
        }
    }
}
