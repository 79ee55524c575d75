/*
 * Single-tile locator for shared content: it reports ShareContent display and tile types and does
 * not use a view-port view.
 */
namespace RoomsHost.Utils.Render.RenderElements
{
    public class VideoRenderShareContentLocator : VideoRenderSingleLocator
    {
        public override Common.Enums.VideoTileDisplayType VideoTileDisplayType => Common.Enums.VideoTileDisplayType.ShareContent;

        public override Common.Enums.VideoTileType VideoTileType => Common.Enums.VideoTileType.ShareContent;
        protected override bool UseViewPortView => false;
    }
}
