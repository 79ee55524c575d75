/*
 * Locator for SIP share content: a Presenter-type Main tile that skips sizing the viewport view
 * and only places the native render control.
 */
using RoomsHost.Common.Enums;

namespace RoomsHost.Utils.Render.RenderElements
{
    public class VideoRenderSipShareLocator : VideoRenderSingleLocator
    {
        public override VideoTileDisplayType VideoTileDisplayType => VideoTileDisplayType.Presenter;

        public override VideoTileType VideoTileType => VideoTileType.Main;
        protected override bool UseViewPortView => false;
    }
}
