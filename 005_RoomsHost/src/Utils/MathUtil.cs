namespace RoomsHost.Utils
{
    using System;

    public static class MathUtil
    {
        public static bool EqualZero(double value, ushort precision = 2)
        {
            // Scales and rounds, so with precision 2 any value below 0.005 counts as zero; a
            // negative value beyond that range throws OverflowException.
            return Convert.ToUInt64(value * Math.Pow(10, precision)) == 0;
        }

        public static bool EqualZero(float value, ushort precision = 2)
        {
            // Same rule for float: the scaled value is rounded to the nearest whole number and
            // compared with 0.
            return Convert.ToUInt32(value * Math.Pow(10, precision)) == 0;
        }
    }
}
