/*
 * Places an item by horizontal and vertical alignment enums, each with an integer margin.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderDrawPosition
    {
        public EHorizontalAlignment horiAlign { get; set; }
        public EVerticalAlignment vertAlign { get; set; }
        public int horiMargin { get; set; }
        public int vertMargin { get; set; }
    }
}
