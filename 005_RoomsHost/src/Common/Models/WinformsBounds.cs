/*
 * Holds a rectangle as four doubles and turns it into WpfBounds by dividing by a DPI scale factor.
 * The constructor turns NaN or infinite inputs into 0 and clamps non-positive width and height to
 * 0. X and Y may stay negative. ToRectangle rounds to a System.Drawing.Rectangle, and equality
 * compares the four values.
 */
using System;
using System.Drawing;
using RoomsHost.Common.Extensions;

namespace RoomsHost.Common.Models
{
    public readonly struct WinformsBounds
    {
        private readonly double m_x = 0;
        private readonly double m_y = 0;
        private readonly double m_width = 0;
        private readonly double m_height = 0;
        /// <summary>
        /// Mirrors Width and Height after clamping. In default(WinformsBounds) it is also left at
        /// its default.
        /// </summary>
        private readonly BoundsSize m_size;
        public double X
        {
            get => m_x;
        }
        public double Y
        {
            get => m_y;
        }
        public double Width
        {
            get => m_width;
        }
        public double Height
        {
            get => m_height;
        }

        public BoundsSize Size
        {
            get => m_size;
        }
        /// <summary>
        /// The explicit parameterless constructor makes the field initializers run and sets a 0x0
        /// size.
        /// </summary>
        public WinformsBounds()
        {
            m_size = new BoundsSize(0, 0);
        }
        public WinformsBounds(double x, double y, double width , double height)
        {
            this. m_x= GetValue(x);
            this.m_y = GetValue(y);
            this.m_width = GetValue(width);
            this.m_height = GetValue(height);
            // Width already holds the sanitized m_width, so a width of -5 or NaN ends up as 0.
            if(Width <= 0)
            {
                m_width = 0;
            }
            if(Height <= 0)
            {
                m_height = 0;
            }

            this.m_size = new BoundsSize(Width, Height);
        }
        /// <summary>
        /// Maps NaN and both infinities to 0. Other values pass through unchanged.
        /// </summary>
        private double GetValue(double value)
        {
            if( Double.IsInfinity(value) == true || Double.IsNaN(value) == true)
            {
                return 0;
            }

            return value;
        }

        /// <summary>
        /// Example: (150, 300, 1920, 1080) with dpiValue 1.5 gives (100, 200, 1280, 720). With
        /// dpiValue 0 the divisions give infinities or NaN, which the WpfBounds constructor turns
        /// into 0, so the result is all zeros.
        /// </summary>
        public WpfBounds GetWpfBounds(double dpiValue)
        {
            var x = X / dpiValue;
            var y = Y / dpiValue;
            var width = Width / dpiValue;
            var height = Height / dpiValue;

            return new WpfBounds(x, y, width, height);
        }
         
        /// <summary>
        /// The result is placed relative to the offset's top-left corner. Example: X 500, offset X
        /// 200, dpiValue 2 gives x 150. The offset's width and height are not used.
        /// </summary>
        public WpfBounds GetWpfBoundsByOffset(WinformsBounds offset, double dpiValue)
        {
            var width = Width / dpiValue;
            var height = Height / dpiValue;
            var x = (this.X - offset.X) / dpiValue;
            var y = (this.Y - offset.Y) / dpiValue;
            
            return new WpfBounds(x, y, width, height);
        }

        /// <summary>
        /// Math.Round by default rounds halves to the even number, so 2.5 becomes 2 and 3.5 becomes
        /// 4.
        /// </summary>
        public Rectangle ToRectangle()
        {
            var x = RoundDoubleToInt(X);
            var y = RoundDoubleToInt(Y);
            var width = RoundDoubleToInt(Width);
            var height = RoundDoubleToInt(Height);
            return new Rectangle(x, y, width, height);
        }

        private int RoundDoubleToInt(double value)
        {
            return (int) Math.Round(value);
        }

        public static WinformsBounds Empty
        {
            get => new WinformsBounds(0, 0, 0, 0);
        }

        /// <summary>
        /// Check if width and height == 0.
        /// </summary>
        public bool IsEmpty
        {
            // Both sides must be zero per IsZero. A bounds that is 0 wide but 50 tall is not
            // empty.
            get => Width.IsZero() && Height.IsZero();
        }

        public override string ToString()
        {
            return $"WinformsBounds({X},{Y},{Width},{Height})";
        }

        /// <summary>
        /// Only the four values are compared. Size is derived from Width and Height, so it adds
        /// nothing.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is WinformsBounds bounds)
            {
                return X.Equals(bounds.X) && 
                    Y.Equals(bounds.Y) && 
                    Width.Equals(bounds.Width) && 
                    Height.Equals(bounds.Height);
            }

            return false;
        }

        /// <summary>
        /// Uses the same four values as Equals, so equal bounds give equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Width, Height); 
        }
    }
}
