/*
 * Describes an image by type and pixel size, with three data and stride pairs, a nullable uri and
 * a long texture value.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderImageInfo
    {
        public EImageType type { get; set; }

        /// <summary>
        /// Declared as sbyte, one signed byte, though the comment names u_char.
        /// </summary>
        public /* u_char */sbyte data { get; set; }

        public /* u_char */sbyte data1 { get; set; }

        public /* u_char */sbyte data2 { get; set; }

        public int pxWidth { get; set; }

        public int pxHeight { get; set; }

        public int stride { get; set; }

        public int stride1 { get; set; }

        public int stride2 { get; set; }

        public string? uri { get; set; }

        public long texture { get; set; }
    };
}
