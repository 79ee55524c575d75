/*
 * Holds immutable style numbers for a video tile: size type, corner radius, font size, indicator
 * spacing and highlight border widths. The private-backed values are set through init accessors in
 * an object initializer and read by VideoTileViewModel to build tile styles.
 */
using RoomsHost.Common.Enums;
using System.Windows;

namespace RoomsHost.Common.Models
{

    public struct   VideoTileConfig
    { 
        private readonly VideoTileSizeType _sizeType = VideoTileSizeType.Small;
        private readonly double _borderRadius = 0;
        private readonly double _fontSize =  0;
        private readonly Thickness _indicatorPadding = default;
        private readonly Thickness _indicatorMargin = default;
        /// <summary>
        /// Public readonly fields have no init accessor, so an object initializer cannot set them.
        /// Instances made through the constructor keep 20 and 0.
        /// </summary>
        public readonly double IndicatorBorderRadius = 20;
        private readonly double _highlightBorderThicknessInner = 0;
        private readonly double _highlightBorderThicknessOutter = 0;
        public readonly  double VideoTileSpacing = 0;
        /// <summary>
        /// The explicit constructor makes the field initializers run for new VideoTileConfig().
        /// default(VideoTileConfig) skips them, so IndicatorBorderRadius is 0 instead of 20.
        /// </summary>
        public VideoTileConfig()
        {

        }
        public readonly VideoTileSizeType  SizeType
        {
            get => _sizeType;
            init => _sizeType = value;
        }
        public readonly double BorderRadius
        {
            get => _borderRadius;
            init => _borderRadius = value;
        }
        public readonly double FontSize
        {
            get => _fontSize;
            init => _fontSize = value;
        }
        public readonly Thickness IndicatorPadding
        {
            get => _indicatorPadding;
            init => _indicatorPadding = value;
        }
        public readonly Thickness IndicatorMargin
        {
            get => _indicatorMargin;
            init => _indicatorMargin = value;
        }
        public readonly double HighlightBorderThicknessInner
        {
            get => _highlightBorderThicknessInner;
            init => _highlightBorderThicknessInner = value;
        }
        public readonly double HighlightBorderThicknessOutter
        {
            get => _highlightBorderThicknessOutter; 
            init => _highlightBorderThicknessOutter = value;
        }
    }
}
