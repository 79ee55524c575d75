/*
 * Locator for a SIP active speaker: a Presenter-type Main tile, so its native render control gets
 * no corner radius.
 */
using RoomsHost.Common.Enums;

namespace RoomsHost.Utils.Render.RenderElements
{
    public class VideoRenderSipActiveSpeakerLocator : VideoRenderSingleLocator
    {
        public override VideoTileDisplayType VideoTileDisplayType => VideoTileDisplayType.Presenter;

        public override VideoTileType VideoTileType => VideoTileType.Main;
    }
}
