/*
 * Lays out one horizontal strip of remote video tiles, centred in the given area, and covers
 * everything around the tiles with mask grids. CalcVideoRenderItemSize divides the width by the
 * configured maximum participant count, not by the number of viewports, so tiles keep one size as
 * people join or leave. UpdateVideosRenderLayout then reports that cell size, rebuilds the masks
 * and stores each viewport's position under its model id.
 */
using System;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.Utils.Render.RenderElements
{
    public class VideoRenderFilmstripBarLocator : VideoRenderMultiLocator
    {
        #region Override method

        protected override int MaxVideoCount => RoomsApplication.Instance.FilmstripMaxParticipantCount;

        protected override ViewType ViewType => ViewType.FilmstripBar;

        public override VideoTileDisplayType VideoTileDisplayType => VideoTileDisplayType.All;

        public override VideoTileType VideoTileType => VideoTileType.Remote;

        protected override void UpdateVideosRenderLayout(LogTransInfo logTransInfo, IViewPortViewModelBase[] viewPortsEnumerable, WinformsBounds videoArea)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);

            // The size is computed for the maximum count, not for videoCellCount. If it reports
            // empty, layout stops before any masks or bounds are touched.
            var tileSize = CalcVideoRenderItemSize(videoArea.Width, videoArea.Height);
            if (tileSize.IsEmpty())
            {
                LogInfo("Return,locator size is wrong.", newLogTransInfo);
                return;
            }

            var renderArea = videoArea;
            var border = tileSize.BorderThickness;
            var videoCellCount = viewPortsEnumerable.Length;


            // The row is every tile plus one border before, between and after them: 3 tiles of 247
            // with border 2 give 741 + 8 = 749.
            double videoWidthTotal = tileSize.VideoWidth * videoCellCount + border * (videoCellCount + 1);

            // Rounding up puts the strip on whole pixels. With fewer viewports than the maximum,
            // the row is narrower than the area and sits in the middle.
            double startX = Math.Ceiling(renderArea.X + (renderArea.Width - videoWidthTotal) / 2);
            double columnY = Math.Ceiling(renderArea.Y + (renderArea.Height - tileSize.ViewPortHeight) / 2);

            SetVideoCellBounds(newLogTransInfo, true, new BoundsSize(tileSize.VideoWidth, tileSize.VideoHeight));

            // Masks are rebuilt from scratch on each pass. The top strip reaches columnY + border,
            // side strips flank only the first and last tiles, and a bottom strip follows the
            // loop.
            ClearMaskGrids(newLogTransInfo);

            //add mask grid
            AddMaskGrids(newLogTransInfo, new WinformsBounds(renderArea.X, renderArea.Y, renderArea.Width, columnY + border - renderArea.Y));

            for (var i = 0; i < viewPortsEnumerable.Length; i++)
            {
                // Each tile advances by one width plus one border. The side masks end and begin
                // one border past videoX, so the picture starts at videoX + border.
                var videoX = startX + (tileSize.VideoWidth + border) * i;
                var videoY = columnY;
                var modelId = viewPortsEnumerable[i].ModelId;
                var locationInfo = $"Index={i},modelId={modelId}";
                var position = new VideoTileLocation(locationInfo, videoX, videoY, tileSize);
                LogInfo($"{position}", newLogTransInfo);

                UpdateBoundsValue(newLogTransInfo, modelId.ToString(), position);

                if (i == 0)
                {
                    AddMaskGrids(newLogTransInfo, new WinformsBounds(renderArea.X, videoY + border, videoX + border - renderArea.X, tileSize.VideoHeight));
                }

                if (i == viewPortsEnumerable.Length - 1)
                {
                    AddMaskGrids(newLogTransInfo, new WinformsBounds(videoX + tileSize.VideoWidth + border, videoY + border, renderArea.X + renderArea.Width - (videoX + tileSize.VideoWidth + border), tileSize.VideoHeight));
                }
            }

            AddMaskGrids(newLogTransInfo, new WinformsBounds(renderArea.X, columnY + tileSize.VideoHeight + border, renderArea.Width, renderArea.Y + renderArea.Height - (columnY + tileSize.VideoHeight + border)));

            LogInfo("End", newLogTransInfo);
        }

        #endregion

        #region Private method

        private VideoTileSize CalcVideoRenderItemSize(double videoViewLayerWidth, double videoViewLayerHeight)
        {
            Log.Instance.Info($"[AreaChange]LayerSize:{videoViewLayerWidth}-{videoViewLayerHeight}", nameof(CalcVideoRenderItemSize));
            var contentWidth = videoViewLayerWidth - Margin.Left - Margin.Right;
            // The tile config is chosen from the per-slot width in DPI-independent units, and its
            // outer highlight border is scaled back to device pixels.
            var videoTileConfig = RoomsHost.Common.Helpers.VideoTileConfigHelper.GetVideoTileConfigByWidth(contentWidth / DpiValue / MaxVideoCount);
            var border = videoTileConfig.HighlightBorderThicknessOutter * DpiValue;
            // For example, with content 1000, DpiValue 1, maximum 4 and border 2: (1000 - 10) / 4
            // = 247.5 wide and 247.5 / 16 × 9 ≈ 139.2 high. The layer height is only logged, so it
            // never limits the tile height.
            var videoSizeWidth = (contentWidth - border * (MaxVideoCount + 1)) / MaxVideoCount;
            var videoSizeHight = videoSizeWidth / 16 * 9;
            // Margins and borders wider than the layer give a negative width. Both sides are then
            // zeroed and a warning is logged.
            if (videoSizeWidth < 0)
            {
                Log.Instance.Warn($"[AreaChange]LayerSize:{videoViewLayerWidth}-{videoViewLayerHeight}, Margin:{Margin.Left}-{Margin.Right}, MaxVideoCount:{MaxVideoCount}", nameof(CalcVideoRenderItemSize));
                videoSizeWidth = 0;
                videoSizeHight = 0;
            }

            return CreateVideoTileSize(videoTileConfig, border, videoSizeWidth, videoSizeHight);
        }

        #endregion
    }
}
