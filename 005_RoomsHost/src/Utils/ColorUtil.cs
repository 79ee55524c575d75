/*
 * Packs and unpacks WPF colors as 32-bit ARGB integers, with alpha in the top byte and blue in the
 * lowest, so FromInt(c.ToInt()) gives back the same four channels.
 */
namespace RoomsHost.Utils
{
    using System.Windows.Media;

    public static class ColorUtil
    {
        public static Color FromInt(int value)
        {
            // Masking with 255 after the arithmetic shift drops the copied sign bits, so a
            // negative value with alpha 0x80 still gives a = 128.
            int a = (value >> 24) & 255;
            int r = (value >> 16) & 255;
            int g = (value >> 8) & 255;
            int b = value & 255;
            return Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);
        }

        public static int ToInt(this Color color)
        {
            int a = color.A;
            int r = color.R;
            int g = color.G;
            int b = color.B;
            return (a << 24) | (r << 16) | (g << 8) | b;
        }
    }
}
