/*
 * Describes an indicator keyed by group and id: SVG path, size, and a color animated from initial
 * to final ARGB over a duration by a chosen algorithm.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderIndicatorInfo
    {
        public int groupId { get; set; }

        public int id { get; set; }

        public int width { get; set; }

        public int height { get; set; }

        public string svgFilePath { get; set; }

        public int animationDuration { get; set; }

        public int initialArgbColor { get; set; }

        public int finalArgbColor { get; set; }

        public EColorAnimationAlgorithm animationAlgorithm { get; set; }
    }

}
