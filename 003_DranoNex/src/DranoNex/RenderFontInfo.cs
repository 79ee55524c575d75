/*
 * Text style as integer size, weight and ARGB color values.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderFontInfo
    {
        public int fontSize { get; set; }
        public int argbFontColor { get; set; }
        public int fontWeight { get; set; }
    }
}
