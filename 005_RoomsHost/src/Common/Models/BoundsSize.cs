/*
 * Width and height pair with tolerant equality: comparisons use IsCloseTo on each dimension rather
 * than exact double equality, and both operators route through Equals.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Utils.Render.RenderElements;

using System;

namespace RoomsHost.Common.Models
{
    public struct BoundsSize
    {
        public BoundsSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }

        public double Height { get; }

        public override string ToString() => $"({Width}x{Height})";

        public static BoundsSize Empty => new(0, 0);

        /// <summary>
        /// True only when both dimensions pass IsZero; a size such as (0x5) is not empty.
        /// </summary>
        public bool IsEmpty => this.Width.IsZero() && this.Height.IsZero();

        /// <summary>
        /// Any object that is not a BoundsSize, including null, compares unequal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is BoundsSize objValue)
            {
                return Width.IsCloseTo(objValue.Width)
                    && Height.IsCloseTo(objValue.Height);
            }

            return false;
        }

        public override int GetHashCode() => HashCode.Combine(Width, Height);

        public static bool operator ==(BoundsSize left, BoundsSize right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(BoundsSize left, BoundsSize right)
        {
            return !(left == right);
        }
    }
}
