/*
 * Render settings as settable properties: five flags for video-only rendering, GPU choice, texture
 * reuse and dirty-rect presents, plus an integer avatar delay.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderConfigInfo
    {
        public bool renderVideoIfOnlyArrived { get; set; }
        public int renderAvatarDelayWhenVideoArriveLate { get; set; }
        public bool preferSpecificGPU { get; set; }
        public bool avgAssignGpu { get; set; }
        public bool reuseTexture { get; set; }
        public bool supportPresentDirtyRectOnVideo { get; set; }
    }

}
