/*
 * Holds the WPF-side counterpart of WinformsBounds with the same sanitizing rules: NaN or infinite
 * values become 0, and non-positive width and height become 0. GetWinformsBounds multiplies by the
 * DPI scale factor and rounds every value to a whole number.
 */
using System;
using RoomsHost.Common.Extensions;

namespace RoomsHost.Common.Models
{
    public struct WpfBounds
    {
        private readonly double m_x = 0;
        private readonly double m_y = 0;
        private readonly double m_width = 0;
        private readonly double m_height = 0;
        private readonly BoundsSize m_size;

        public readonly double X
        {
            get => m_x;
        }
        public readonly double Y
        {
            get => m_y;
        }
        public readonly double Width
        {
            get => m_width;
        }
        public readonly double Height
        {
            get => m_height;
        }
        public readonly BoundsSize Size
        {
            get => m_size;
        }

        public WpfBounds()
        {
            m_size = new BoundsSize(0, 0);
        }
        /// <summary>
        /// Maps NaN and both infinities to 0. This is the same rule WinformsBounds uses.
        /// </summary>
        private double GetValue(double value)
        {
            if (Double.IsInfinity(value) == true || Double.IsNaN(value) == true)
            {
                return 0;
            }

            return value;
        }
        public WpfBounds(double x, double y, double width, double height)
        {
            this.m_x = GetValue(x);
            this.m_y = GetValue(y);
            this.m_width = GetValue(width);
            this.m_height = GetValue(height);
            // Reads the sanitized values through the properties. A negative or zero size becomes
            // 0, while negative X and Y are kept.
            if (Width <= 0)
            {
                m_width = 0;
            }
            if (Height <= 0)
            {
                m_height = 0;
            }
            this.m_size = new BoundsSize(Width, Height);
        }

        /// <summary>
        /// Example: (100.2, 50, 33.3, 20) with dpiValue 1.5 gives (150, 75, 50, 30), because 150.3
        /// rounds to 150 and 49.95 rounds to 50. A round trip through WinformsBounds therefore
        /// loses fractions. Exact halves round to the even number.
        /// </summary>
        public WinformsBounds GetWinformsBounds(double dpiValue)
        {
            var x = (int) Math.Round(X * dpiValue);
            var y = (int) Math.Round(Y * dpiValue);
            var width = (int) Math.Round(Width * dpiValue);
            var height = (int) Math.Round(Height * dpiValue);

            return new WinformsBounds(x, y, width, height);
        }
        public static WpfBounds Empty
        {
            get => new WpfBounds(0, 0, 0, 0);
        }
        /// <summary>
        /// Check if width and height == 0.
        /// </summary>
        public bool IsEmpty
        {
            // Zero width with nonzero height is not empty; both must pass IsZero.
            get => Width.IsZero() && Height.IsZero();
        }
        public override string ToString()
        {
            return $"WpfBounds({X},{Y},{Width},{Height})";
        }
        /// <summary>
        /// Compares only X, Y, Width and Height. Any WinformsBounds, even with the same numbers, is
        /// never equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is WpfBounds bounds)
            {
                return X.Equals(bounds.X) &&
                    Y.Equals(bounds.Y) &&
                    Width.Equals(bounds.Width) &&
                    Height.Equals(bounds.Height);
            }

            return false;
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Width, Height);
        }

    }
}
