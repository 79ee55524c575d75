/*
 * Exposes bindable style values for a video tile view and recomputes them from a VideoTileSize.
 * UpdateStyle stores the size and applies the brushes for the tile type. It then sets fixed
 * indicator values and turns the highlight border and corner radius on or off for the display
 * type. The private helpers read their numbers from CurrentVideoTileSize.VideoTileConfig, so that
 * property must be set before they run. Every setter passes its field and name to the base
 * OnPropertyChanged.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Extension;
using RoomsHost.ViewModels;
using System.Windows;
using System.Windows.Media;
 

namespace RoomsHost.Common.Models
{
    public class VideoTileViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as VideoTileSize.Empty() and is changed only by UpdateStyle. It is the source of
        /// the config, tile type and display type used by every helper below.
        /// </summary>
        public VideoTileSize CurrentVideoTileSize { get; private set; } = VideoTileSize.Empty();

        private double _fontSize = 16;
        public double FontSize
        {
            get => _fontSize;
            set => OnPropertyChanged(ref _fontSize, value, nameof(FontSize));
        }
        private Thickness _indicatorPadding = new Thickness(0);
        public Thickness IndicatorPadding
        {
            get => _indicatorPadding;
            set => OnPropertyChanged(ref _indicatorPadding, value, nameof(IndicatorPadding));
        }

        private Thickness _highlightBorderThicknessInner = new Thickness(0);
        public Thickness HighlightBorderThicknessInner
        {
            get => _highlightBorderThicknessInner;
            set => OnPropertyChanged(ref _highlightBorderThicknessInner, value, nameof(HighlightBorderThicknessInner));
        }
        private Thickness _highlightBorderThicknessOutter = new Thickness(0);
        public Thickness HighlightBorderThicknessOutter
        {
            get => _highlightBorderThicknessOutter;
            set => OnPropertyChanged(ref _highlightBorderThicknessOutter, value, nameof(HighlightBorderThicknessOutter));
        }
        private CornerRadius _borderRadius = new CornerRadius(0);
        public CornerRadius BorderRadius
        {
            get => _borderRadius;
            set => OnPropertyChanged(ref _borderRadius, value, nameof(BorderRadius));
        }

        private Thickness _highlightBorderInnerMargin = new Thickness(0);

        public Thickness HighlightBorderInnerMargin
        {
            get => _highlightBorderInnerMargin;
            set => OnPropertyChanged(ref _highlightBorderInnerMargin, value, nameof(HighlightBorderInnerMargin));
        }

        private Thickness _indicatorMargin = new Thickness(0);

        public Thickness IndicatorMargin
        {
            get => _indicatorMargin;
            set => OnPropertyChanged(ref _indicatorMargin, value, nameof(IndicatorMargin));
        }

        private CornerRadius _indicatorBorderRadius = new CornerRadius(0);
        public CornerRadius IndicatorBorderRadius
        {
            get => _indicatorBorderRadius;
            set => OnPropertyChanged(ref _indicatorBorderRadius, value, nameof(IndicatorBorderRadius));
        }
        private SolidColorBrush _avatarBackground = new SolidColorBrush(Colors.Transparent);

        public SolidColorBrush AvatarBackground
        {
            get => _avatarBackground;
            set => OnPropertyChanged(ref _avatarBackground, value, nameof(AvatarBackground));
        }

        private Thickness _viewPortOutlineThickness = new Thickness(0);
        private SolidColorBrush _viewPortOutlineBorderBrush = new SolidColorBrush(Colors.Transparent);

        public SolidColorBrush ViewPortOutlineBorderBrush
        {
            get => _viewPortOutlineBorderBrush;
            set => OnPropertyChanged(ref _viewPortOutlineBorderBrush, value, nameof(ViewPortOutlineBorderBrush));
        }

        private Thickness _highlightSpacingThickness = new Thickness(0);
        public Thickness HighlightSpacingThickness
        {
            get => _highlightSpacingThickness;
            set => OnPropertyChanged(ref _highlightSpacingThickness, value, nameof(HighlightSpacingThickness));
        }

        private CornerRadius _highlightSpacingRadius = new CornerRadius(0);

        public CornerRadius HighlightSpacingRadius
        {
            get => _highlightSpacingRadius;
            set => OnPropertyChanged(ref _highlightSpacingRadius, value, nameof(HighlightSpacingRadius));
        }



        public Thickness ViewPortOutlineThickness
        {
            get => _viewPortOutlineThickness;
            set => OnPropertyChanged(ref _viewPortOutlineThickness, value, nameof(ViewPortOutlineThickness));
        }

        public void UpdateStyle(VideoTileSize videoTileSize)
        {
            // This must come first, because UpdateType, EnableHiglightBorder and
            // EnableBorderRadius all read CurrentVideoTileSize rather than the parameter.
            CurrentVideoTileSize = videoTileSize;
            UpdateType(CurrentVideoTileSize.VideoTileType);
             
            // These four values are the same for every tile type and display type.
            IndicatorBorderRadius = new CornerRadius(0);
            FontSize = 18;
            IndicatorPadding = new Thickness(2);
            IndicatorMargin = new Thickness(2); 

            // Any display type not listed falls to default. The highlight and radius properties
            // then keep whatever values an earlier call set.
            switch (CurrentVideoTileSize.VideoTileDisplayType)
            {
                case VideoTileDisplayType.RoundedHighlight:
                    {
                        EnableHiglightBorder();
                        EnableBorderRadius();
                        break;
                    }
                 
                case VideoTileDisplayType.FullScreen:
                    {
                        DisableHiglightBorder();
                        DisableBorderRadius();
                        break;
                    }
                case VideoTileDisplayType.OnlyRounded:
                    {
                        DisableHiglightBorder();
                        EnableBorderRadius();
                        break;
                    }

                default:
                    break;
            }

        }

        /// <summary>
        /// Sets the avatar and outline brushes for Normal and Thumbnail tiles. Any other type
        /// leaves the earlier values in place.
        /// </summary>
        private void UpdateType(VideoTileType videoTileType)
        {
            switch (videoTileType)
            {
                case VideoTileType.Normal:
                    {
                        UseNormalVideoTileConfig();
                        break;
                    }
                case VideoTileType.Thumbnail:
                    {
                        UseThumbnailVideoTileConfig();
                        break;
                    }
            }
        }


        /// <summary>
        /// Worked example with config inner 2, outer 3, radius 8: inner thickness 3, inner margin
        /// -3, outer thickness 5, spacing thickness 5, spacing radius 10. The negative margin
        /// equals the inner thickness, so the inner border grows outward by its own width.
        /// </summary>
        private void EnableHiglightBorder()
        { 
            var config = CurrentVideoTileSize.VideoTileConfig;
            var inner_thinkness = config.HighlightBorderThicknessInner + 1;
            HighlightBorderThicknessInner = new Thickness(inner_thinkness);
            HighlightBorderInnerMargin = new Thickness(-inner_thinkness);

            HighlightBorderThicknessOutter = new Thickness(config.HighlightBorderThicknessOutter + config.HighlightBorderThicknessInner);
            HighlightSpacingThickness = new Thickness(config.HighlightBorderThicknessOutter + 2); 
            HighlightSpacingRadius = new CornerRadius(config.BorderRadius + 2);
        }

        /// <summary>
        /// Zeroes all five highlight values, so nothing from an earlier RoundedHighlight call
        /// remains.
        /// </summary>
        private void DisableHiglightBorder()
        {
            HighlightBorderThicknessInner = new Thickness(0);
            HighlightBorderInnerMargin = new Thickness(0);
            HighlightBorderThicknessOutter = new Thickness(0);
            HighlightSpacingThickness = new Thickness(0);
            HighlightSpacingRadius = new CornerRadius(0);
        }

        /// <summary>
        /// Normal tiles get the config radius plus 1 and thumbnails get it minus 1. For example,
        /// radius 8 becomes 9 or 7. Other tile types leave BorderRadius unchanged.
        /// </summary>
        private void EnableBorderRadius()
        {
            var config = CurrentVideoTileSize.VideoTileConfig;
            switch (CurrentVideoTileSize.VideoTileType)
            {
                case VideoTileType.Normal:
                    {
                        BorderRadius = new CornerRadius(config.BorderRadius + 1);
                        break;
                    }
                case VideoTileType.Thumbnail:
                    {
                        BorderRadius = new CornerRadius(config.BorderRadius - 1);
                        break;
                    }
            }
            
        }
        private void DisableBorderRadius()
        {
            BorderRadius = new CornerRadius(0);
        }

        /// <summary>
        /// Normal tiles use the avatar brush from the resources and have no outline, with a
        /// transparent brush and zero thickness.
        /// </summary>
        private void UseNormalVideoTileConfig()
        {
            AvatarBackground = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.VideoTileAvatarBackgroundColor);
            ViewPortOutlineBorderBrush = new SolidColorBrush(Colors.Transparent);
            ViewPortOutlineThickness = new Thickness(0);
        }
        /// <summary>
        /// Thumbnails use their own avatar brush and a 2-unit outline in the thumbnail border
        /// color.
        /// </summary>
        private void UseThumbnailVideoTileConfig()
        {
            AvatarBackground = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.ThumbnailAvatarBackgroundColor);
            ViewPortOutlineBorderBrush = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.ThumbnailAvatarBorderColor);
            ViewPortOutlineThickness = new Thickness(2);
        }
    }
}
