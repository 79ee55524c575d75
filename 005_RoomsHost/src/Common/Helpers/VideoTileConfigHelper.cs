using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;

namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Picks the tile style (corner radius, font, indicator spacing, highlight border) by the
    /// tile's width in WPF units.
    /// </summary>
    public static class VideoTileConfigHelper
    {
        /// <summary>
        /// These instances are shared by every caller. Changing one changes it for every tile of
        /// that size.
        /// </summary>
        private static readonly VideoTileConfig Small = new VideoTileConfig
        {
            SizeType = VideoTileSizeType.Small, BorderRadius = 4, FontSize = 12,
            IndicatorPadding = new Thickness(4, 2, 4, 2), IndicatorMargin = new Thickness(4),
            HighlightBorderThicknessInner = 2, HighlightBorderThicknessOutter = 1,
        };

        private static readonly VideoTileConfig Medium = new VideoTileConfig
        {
            SizeType = VideoTileSizeType.Medium, BorderRadius = 8, FontSize = 14,
            IndicatorPadding = new Thickness(6, 3, 6, 3), IndicatorMargin = new Thickness(6),
            HighlightBorderThicknessInner = 2, HighlightBorderThicknessOutter = 2,
        };

        private static readonly VideoTileConfig Large = new VideoTileConfig
        {
            SizeType = VideoTileSizeType.Large, BorderRadius = 8, FontSize = 16,
            IndicatorPadding = new Thickness(8, 4, 8, 4), IndicatorMargin = new Thickness(8),
            HighlightBorderThicknessInner = 3, HighlightBorderThicknessOutter = 2,
        };

        private static readonly VideoTileConfig XLarge = new VideoTileConfig
        {
            SizeType = VideoTileSizeType.XLarge, BorderRadius = 12, FontSize = 20,
            IndicatorPadding = new Thickness(10, 5, 10, 5), IndicatorMargin = new Thickness(10),
            HighlightBorderThicknessInner = 4, HighlightBorderThicknessOutter = 3,
        };

        public static VideoTileConfig DefaultVideoTileConfig => Medium;

        /// <summary>
        /// Upper bounds are exclusive: 319.9 is Small, 320 is Medium, and 1280 and above is XLarge.
        /// NaN matches no comparison and gets XLarge.
        /// </summary>
        public static VideoTileConfig GetVideoTileConfigByWidth(double width) => width switch
        {
            < 320 => Small,
            < 640 => Medium,
            < 1280 => Large,
            _ => XLarge,
        };

        /// <summary>
        /// Any other value, including Medium and values outside the enum, gets Medium.
        /// </summary>
        public static VideoTileConfig GetVideoTileConfigByType(VideoTileSizeType sizeType) => sizeType switch
        {
            VideoTileSizeType.Small => Small,
            VideoTileSizeType.Large => Large,
            VideoTileSizeType.XLarge => XLarge,
            _ => Medium,
        };
    }
}
