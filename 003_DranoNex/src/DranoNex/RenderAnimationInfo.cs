/*
 * Describes one animation as a type, a duration and start delay in milliseconds, and float from
 * and to values.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderAnimationInfo
    {

        public EAnimationType type { get; set; }
        public int durationMs { get; set; }
        public float from { get; set; }
        public float to { get; set; }
        public int delayStartMs { get; set; }
    }
}
