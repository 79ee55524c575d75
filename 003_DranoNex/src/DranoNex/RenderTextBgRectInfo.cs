/*
 * Background box behind text: ARGB color, horizontal and vertical padding and corner radius.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderTextBgRectInfo
    {
        public int argbBgColor { get; set; }
        public int horiPadding { get; set; }
        public int vertPadding { get; set; }
        public int cornerRadius { get; set; }
    }
}
