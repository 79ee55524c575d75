namespace RoomsHost.Utils
{
    using System;

    public static class MathUtil
    {
        public static bool EqualZero(double value, ushort precision = 2)
        {
            // Scales and rounds, so with precision 2 any value whose magnitude is below 0.005
            // counts as zero.
            return Convert.ToUInt64(Math.Abs(value) * Math.Pow(10, precision)) == 0;
        }

        public static bool EqualZero(float value, ushort precision = 2)
        {
            // Same rule for float: the scaled value is rounded to the nearest whole number and
            // compared with 0.
            return Convert.ToUInt32(Math.Abs(value) * Math.Pow(10, precision)) == 0;
        }
    }
}
