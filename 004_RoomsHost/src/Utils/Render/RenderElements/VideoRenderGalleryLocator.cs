/*
 * Arranges remote video tiles as a centred gallery of rows, taking the number of tiles in each row
 * from a fixed table keyed by viewport count. CalcVideoTileConfig and CalcGalleryItemSize pick a
 * 16:9 cell that fits the widest row across and all rows down. UpdateVideosRenderLayout centres
 * the block vertically and each row horizontally on its own. It then writes every viewport's
 * bounds in order and covers the gaps above, beside and below the tiles with mask grids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.Utils.Render.RenderElements
{
    public class VideoRenderGalleryLocator : VideoRenderMultiLocator
    {
        public override VideoTileDisplayType VideoTileDisplayType => VideoTileDisplayType.All;

        public override VideoTileType VideoTileType => VideoTileType.Remote;

        protected override int MaxVideoCount => RoomsApplication.Instance.GalleryMaxParticipantCount;

        protected override ViewType ViewType => ViewType.ViewGallery;

        /// <summary>
        /// The locator itself serves as the video panel.
        /// </summary>
        protected override Panel VideoPanel => this;

        protected override void UpdateVideosRenderLayout(LogTransInfo logTransInfo, IViewPortViewModelBase[] viewPortsEnumerable, WinformsBounds videoArea)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);

            // Precondition: the viewport count must be 1 to 25, the keys of videoLayoutRules. Any
            // other count has no entry, and the indexer throws KeyNotFoundException.
            var videoRowCountList = videoLayoutRules[viewPortsEnumerable.Length];
            // rowCount takes the first entry, which is the widest row, and is passed as the
            // horizontal count. columnCount is the number of rows and is passed as the vertical
            // count. For example, 5 viewports give [3, 2], so 3 across and 2 down.
            var rowCount = videoRowCountList[0];
            var columnCount = videoRowCountList.Length;

            var renderAreaWidth = videoArea.Width;
            var renderAreaHeight = videoArea.Height;

            double columnY;

            var itemSize = CalcGalleryItemSize(rowCount, columnCount, videoArea.Width, videoArea.Height);
            if (itemSize.IsEmpty())
            {
                LogInfo("Return,itemsize is empty.", newLogTransInfo);
                return;
            }

            var border = itemSize.BorderThickness;
            var spacing = itemSize.VideoTileConfig.VideoTileSpacing * DpiValue;
            // The block height is all rows plus one border-and-spacing gap above, between and
            // below them.
            var totalBorderHeight = (border + spacing) * (columnCount + 1);
            var columnHeight = itemSize.VideoHeight * columnCount + totalBorderHeight;

            var itemWidthWithBorder = border + spacing + itemSize.VideoWidth;
            var itemHeightWithBorder = border + spacing + itemSize.VideoHeight;

            var maskSpacing = border + spacing;
            // The block is centred vertically, and Floor keeps its top on a whole pixel.
            columnY = videoArea.Y + Math.Floor((renderAreaHeight - columnHeight) / 2);

            SetVideoCellBounds(newLogTransInfo, true, new BoundsSize(itemSize.VideoWidth, itemSize.VideoHeight));

            ClearMaskGrids(newLogTransInfo);

            // The top mask height columnY + maskSpacing ends exactly at the first row's picture
            // top, which is columnY + spacing + border.
            AddMaskGrids(newLogTransInfo, new WinformsBounds(0, 0, videoArea.Width, columnY + maskSpacing));

            // videoIndex walks the viewports across all rows. Every table entry sums to its key,
            // so it stops exactly at the viewport count.
            var videoIndex = 0;
            for (var i = 0; i < videoRowCountList.Length; i++)
            {
                //视频的行数
                var videoRowCount = videoRowCountList[i];

                var totalBorderWidth = (border + spacing) * (videoRowCount + 1);
                var totalVideoWidth = itemSize.VideoWidth * videoRowCount + totalBorderWidth;

                // Each row is centred on its own, so a short last row, such as the single tile in
                // [2, 1], sits in the middle rather than at the left.
                var columnStartX = (renderAreaWidth - totalVideoWidth) / 2;
                var columnEndX = columnStartX + totalVideoWidth;

                var rowY = columnY + spacing + itemHeightWithBorder * i;

                LogInfo($"RowInfo,rowIndex={i},videoRowCount={videoRowCount}," +
                        $"borderTotalWidth={totalBorderWidth},totalVideoWidth={totalVideoWidth}," +
                        $"columnStartX={columnStartX},columnY={rowY}", newLogTransInfo);

                // The left mask reaches columnStartX + border + spacing, which is the first tile's
                // videoX plus its border, i.e. where its picture begins.
                AddMaskGrids(newLogTransInfo, new WinformsBounds(0, rowY, columnStartX + maskSpacing, itemHeightWithBorder));

                for (var j = 0; j < videoRowCount; j++)
                {
                    var videoX = columnStartX + spacing + itemWidthWithBorder * j;
                    var videoY = rowY;
                    var modelId = viewPortsEnumerable[videoIndex].ModelId;
                    var locationInfo = $"ItemInfo,rowIndex={i},columnIndex={j},modelId={modelId}";
                    var position = new VideoTileLocation(locationInfo, videoX, videoY, itemSize);
                    LogInfo($"{position}", newLogTransInfo);

                    UpdateBoundsValue(newLogTransInfo, modelId.ToString(), position);

                    videoIndex++;
                }

                // columnEndX - maskSpacing works out to the last tile's picture right edge, so
                // this mask starts exactly where that picture ends.
                AddMaskGrids(newLogTransInfo, new WinformsBounds(columnEndX - maskSpacing, rowY, videoArea.Width - (columnEndX - maskSpacing), itemHeightWithBorder));
            }

            // columnY + columnHeight - maskSpacing equals the bottom of the last row's picture, so
            // the bottom mask starts right under it.
            AddMaskGrids(newLogTransInfo, new WinformsBounds(0, columnY + columnHeight - maskSpacing, videoArea.Width, videoArea.Height - columnHeight + maskSpacing));

            LogInfo("End", newLogTransInfo);
        }

        #region Private method

        /// <summary>
        /// 按照最大宽计算最小的宽高比，作为所有item单元格大小
        /// </summary>
        /// <param name="horizontalCount">水平方向数量</param>
        /// <param name="verticalCount">垂直方向数量</param>
        /// <param name="videoViewLayerWidth">视频区域宽度，非dpi缩放后的宽度</param>
        /// <param name="videoViewLayerHeight">视频区域高度，非dpi缩放后的高度</param>
        /// <returns></returns>
        private VideoTileSize CalcGalleryItemSize(double horizontalCount, double verticalCount, double videoViewLayerWidth, double videoViewLayerHeight)
        {
            // The config is chosen from the DPI-independent size. Its border and spacing are then
            // scaled back to device pixels for the fit below.
            var videoTileConfig = CalcVideoTileConfig(horizontalCount, verticalCount, videoViewLayerWidth / DpiValue, videoViewLayerHeight / DpiValue);
            var border = videoTileConfig.HighlightBorderThicknessOutter * DpiValue;
            var space = videoTileConfig.VideoTileSpacing * DpiValue;

            var totalBorderWidth = (border + space) * (horizontalCount + 1);
            var totalBorderHeight = (border + space) * (verticalCount + 1);

            // Fit by width first, then by height if the rows overflow. For 1920 × 1080, DpiValue
            // 1, 2 × 2 tiles and gap 10: width (1920 - 30) / 2 = 945, height 531.56. Since 2 ×
            // 531.56 + 30 > 1080, height becomes (1080 - 30) / 2 = 525 and width ≈ 933.3, floored
            // later to 933.
            var videoSizeWidth = (videoViewLayerWidth - totalBorderWidth) / horizontalCount;
            var videoSizeHight = videoSizeWidth / 16 * 9;

            //高度不足以按照宽度，则按照高度扩展
            if (videoSizeHight * verticalCount + totalBorderHeight > videoViewLayerHeight)
            {
                videoSizeHight = (videoViewLayerHeight - totalBorderHeight) / verticalCount;
                videoSizeWidth = videoSizeHight / 9 * 16;
            }

            // When the gaps exceed the area, a side turns non-positive, and both sides are then
            // zeroed together.
            if (videoSizeHight <= 0 || videoSizeWidth <= 0)
            {
                videoSizeHight = 0;
                videoSizeWidth = 0;
            }

            return CreateVideoTileSize(videoTileConfig, border, videoSizeWidth, videoSizeHight);
        }


        /// <summary>
        /// Picks the config from a rough cell width using the same width-then-height 16:9 fit, but
        /// without borders or spacing, because those come from the config being chosen.
        /// </summary>
        private VideoTileConfig CalcVideoTileConfig(double horizontalCount, double verticalCount, double videoViewLayerWidth, double videoViewLayerHeight)
        {
            var videoWidth = videoViewLayerWidth / horizontalCount;
            if (videoWidth / 16 * 9 * verticalCount > videoViewLayerHeight)
            {
                videoWidth = videoViewLayerHeight / verticalCount / 9 * 16;
            }

            return VideoTileConfigHelper.GetVideoTileConfigByWidth(videoWidth);
        }

        /// <summary>
        /// Maps viewport count to each row's tile count, from top to bottom. Entries never increase
        /// down a list, so the first one is always the widest row.
        /// </summary>
        private Dictionary<int, int[]> videoLayoutRules = new Dictionary<int, int[]>()
        {
            { 1, new[] { 1, } },
            { 2, new[] { 2, } },
            { 3, new[] { 2, 1, } },
            { 4, new[] { 2, 2, } },
            { 5, new[] { 3, 2, } },
            { 6, new[] { 3, 3, } },
            { 7, new[] { 3, 3, 1 } },
            { 8, new[] { 3, 3, 2 } },
            { 9, new[] { 3, 3, 3 } },
            { 10, new[] { 4, 3, 3 } },
            { 11, new[] { 4, 4, 3 } },
            { 12, new[] { 4, 4, 4 } },
            { 13, new[] { 4, 4, 4, 1 } },
            { 14, new[] { 4, 4, 4, 2 } },
            { 15, new[] { 4, 4, 4, 3 } },
            { 16, new[] { 4, 4, 4, 4 } },
            { 17, new[] { 5, 4, 4, 4 } },
            { 18, new[] { 5, 5, 4, 4 } },
            { 19, new[] { 5, 5, 5, 4 } },
            { 20, new[] { 5, 5, 5, 5 } },
            { 21, new[] { 5, 5, 5, 5, 1 } },
            { 22, new[] { 5, 5, 5, 5, 2 } },
            { 23, new[] { 5, 5, 5, 5, 3 } },
            { 24, new[] { 5, 5, 5, 5, 4 } },
            { 25, new[] { 5, 5, 5, 5, 5 } },
        };

        #endregion
    }
}
