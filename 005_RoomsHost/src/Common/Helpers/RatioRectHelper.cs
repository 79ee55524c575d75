/*
 * Fits a 16:9 rectangle inside the given bounds and centres it along the axis that has spare room.
 */
namespace RoomsHost.Common.Helpers
{
    using RoomsHost.Common.Models;
    using System;
    using System.Windows;

    public static class RatioRectHelper
    {
        /// <summary>
        /// Finds the largest 16:9 size inside the area: the width follows the height unless that
        /// would be too wide, in which case the height follows the width. For 1920 by 1200, a width
        /// of 2133.3 is too wide, so the result is 1920 by 1080.
        /// </summary>
        private static BoundsSize GetRatioSize(double actualWidth, double actualHeight)
        {
            double height;
            double width;
            // Default 16:9, limited by actual height
            height = actualHeight;
            width = actualHeight / 9 * 16;
            if (width > actualWidth)
            {
                height = actualWidth / 16 * 9;
                width = actualWidth;
            }
            return new BoundsSize(width, height);
        }

        public static WinformsBounds GetRatioRect(WinformsBounds bounds)
        {
            var width = bounds.Width;
            var height = bounds.Height;
            var x = bounds.X;
            var y = bounds.Y;
            var size = bounds.Size;
            // Bounds already within one unit of 16:9 pass through unchanged; otherwise, in the
            // 1200-high example, y moves down by 60.
            if (!IsRatioRect(bounds.Size))
            {
                size = GetRatioSize(width, height);
                if (width > size.Width)
                {
                    x += (width - size.Width) / 2;
                }
                else if (height > size.Height)
                {
                    y += (height - size.Height) / 2;
                }
            }

            return new WinformsBounds(x, y, size.Width, size.Height);
        }

        public static bool IsRatioRect(BoundsSize size)
        {
            return Math.Abs(size.Width * 9.0 / 16 - size.Height) <= 1.0;
        }
    }
}
