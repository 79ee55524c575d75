/*
 * A single-tile locator marked as local preview. This is the only display type for which the base
 * ApplyRenderControl requests RenderControlSizeType.Normal rather than Preview.
 */
using System.Windows;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Pool;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.Utils.Render.RenderElements
{
    public class VideoRenderLocalPreviewLocator : VideoRenderSingleLocator
    {
        #region Override method

        public override VideoTileDisplayType VideoTileDisplayType => VideoTileDisplayType.LocalPreview;

        public override VideoTileType VideoTileType => VideoTileType.Remote;

        #endregion
    }
}
