/*
 * Pins the single-locator display to the active-speaker type, with the tile type Unknown.
 */
using RoomsHost.Common.Enums;

namespace RoomsHost.Utils.Render.RenderElements;

public class VideoRenderActiveSpeakerLocator : VideoRenderSingleLocator
{
    public override VideoTileDisplayType VideoTileDisplayType => VideoTileDisplayType.ActiveSpeaker;

    public override VideoTileType VideoTileType => VideoTileType.Unknown;
}
