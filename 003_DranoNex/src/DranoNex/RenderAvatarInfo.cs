/*
 * Holds avatar render inputs: type, data string, two sizes and an ARGB background color packed in
 * an int.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderAvatarInfo
    {
        public EAvatarType avatarType { get; set; }
        public string data { get; set; }
        public int maxRenderSize { get; set; }
        public int svgSize { get; set; }
        public int argbBgColor { get; set; }
    }

}
