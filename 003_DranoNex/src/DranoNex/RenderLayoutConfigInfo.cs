/*
 * Layout of the indicator area: a draw position plus a right margin.
 */
using System;

namespace DranoNex
{
    // C# Specific Type
    public class RenderLayoutConfigInfo
    {
        public RenderDrawPosition indicatorAreaPos { get; set; }
        public int indicatorAreaRightMargin { get; set; }

    }
}
