/*
 * Places a VideoTileSize at an x,y position and works out two rectangles once in the constructor:
 * the outer viewport including the border, and the inner video area.
 */
using RoomsHost.Common.Helpers;

namespace RoomsHost.Common.Models
{
    public readonly struct VideoTileLocation
    {
        public VideoTileLocation(string name, double x, double y, VideoTileSize videoTileSize)
        {
            Name = name;
            VideoTileSize = videoTileSize;
            X = x;
            Y = y;

            // The outer rectangle starts at the given position and uses the size that already
            // includes the border on both sides.
            ViewPortRect = new WinformsBounds(x,
                                              y, 
                                              videoTileSize.ViewPortWidth,
                                              videoTileSize.ViewPortHeight);

            // The video area is inset by the border on the left and top. Example: x=100, border 4,
            // video 320x180 gives ViewPortRect (100, y, 328, 188) and VideoRect (104, y+4, 320,
            // 180).
            VideoRect =    new WinformsBounds(x + videoTileSize.BorderThickness,
                                              y + videoTileSize.BorderThickness,
                                              videoTileSize.VideoWidth,
                                              videoTileSize.VideoHeight);
        }
        public string Name { get; }
        public VideoTileSize VideoTileSize { get; }
        public double X { get; }
        public double Y { get; }
        public WinformsBounds ViewPortRect { get; }
        public WinformsBounds VideoRect { get; }

        public override string ToString()
        {
            return $"Name={Name},VideoRect=({VideoRect}), ViewPortRect=({ViewPortRect})";
        }

        /// <summary>
        /// A zero-sized placeholder at the origin, named "unset".
        /// </summary>
        public static VideoTileLocation Empty()
        {
            return new VideoTileLocation("unset", 0, 0, VideoTileSize.Empty());
        }
    }
}
