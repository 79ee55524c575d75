using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Utils;

namespace RoomsHost.Common.Models
{
    /// <summary>
    /// A structure to record video tile size; It contains border thickness and video view size.
    /// </summary>
    public readonly struct VideoTileSize
    {
        /// <summary>
        /// Create instance.
        /// </summary> 
        /// <param name="borderThickness">Border thickness.</param>
        /// <param name="videoWidth">Video tile's size. No include any border thinkness.</param>
        /// <param name="videoHeight">Video tile's size. No include any border thinkness.</param>
        public VideoTileSize(VideoTileConfig videoTileConfig, double borderThickness, double videoWidth, double videoHeight, double dpiValue, VideoTileType videoTileType, VideoTileDisplayType videoTileDisplayType)
        {
            // The viewport adds the border on both sides. For example, video 320x180 with border 2
            // gives a viewport of 324x184.
            BorderThickness = borderThickness;
            ViewPortWidth = videoWidth + (borderThickness * 2);
            ViewPortHeight = videoHeight + (borderThickness * 2);
            VideoWidth = videoWidth;
            VideoHeight = videoHeight;
            DpiValue = dpiValue;
            VideoTileDisplayType = videoTileDisplayType;
            VideoTileType = videoTileType;
            VideoTileConfig = videoTileConfig;
        }

        public double BorderThickness { get; }
        public double ViewPortWidth { get; }
        /// <summary>
        /// Video tile's full size. It contains border thickness and
        /// show unit's size.
        /// </summary>
        public double ViewPortHeight { get; }

        /// <summary>
        /// Video tile's size. No include any border thinkness.
        /// </summary>
        public double VideoWidth { get; }
        /// <summary>
        /// Video tile's size. No include any border thinkness.
        /// </summary>
        public double VideoHeight { get; }

        /// <summary>
        /// Scale factor passed into the bounds conversions, where pixel values are divided by it to
        /// get WPF units.
        /// </summary>
        public double DpiValue { get; }

        public VideoTileDisplayType VideoTileDisplayType { get; }

        public VideoTileType VideoTileType { get; }

        /// <summary>
        /// Copied by value, since VideoTileConfig is a struct.
        /// </summary>
        public VideoTileConfig VideoTileConfig { get; }

        /// <summary>
        /// Check if video width or height is less than 1.
        /// </summary>
        public bool IsEmpty()
        {
            // Sizes under one unit count as empty, so fractional sizes such as 0.5 are empty too.
            return VideoWidth < 1 || VideoHeight < 1;
        }
        public override string ToString()
        {
            return $"VideoSize({VideoWidth}x{VideoHeight}), ViewPortSize({ViewPortWidth}x{ViewPortHeight}), BorderThickness={BorderThickness}";
        }

        /// <summary>
        /// All sizes are zero and it uses the default config, the Normal type and the
        /// RoundedHighlight display.
        /// </summary>
        public static VideoTileSize Empty()
        {
            return new VideoTileSize(VideoTileConfigHelper.DefaultVideoTileConfig, 0, 0, 0, 0, VideoTileType.Normal, VideoTileDisplayType.RoundedHighlight);
        }
    }
}
