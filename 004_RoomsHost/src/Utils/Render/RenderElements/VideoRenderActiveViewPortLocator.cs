/*
 * A single locator whose display type, tile type and viewport-view flag change at runtime through
 * UpdateViewType. CoViewer selects gallery display with the viewport view. Polling selects gallery
 * display without it. ActiveSpeaker selects active-speaker display without it. Any other view type
 * leaves these three settings as they were but still updates ViewName and the automation id.
 */
using System.Windows.Automation;
using RoomsHost.Common.Enums;

namespace RoomsHost.Utils.Render.RenderElements;

/// <summary>
/// it renders any view port and also supports transforming from one viewPort to another
/// </summary>
public class VideoRenderActiveViewPortLocator : VideoRenderSingleLocator
{
    private VideoTileDisplayType _videoTileDisplayType = VideoTileDisplayType.Gallery;
    private VideoTileType _videoTileType;

    public override VideoTileDisplayType VideoTileDisplayType => _videoTileDisplayType;

    public override VideoTileType VideoTileType => _videoTileType;

    /// <summary>
    /// Starts true, matching the CoViewer settings, until UpdateViewType picks another case.
    /// </summary>
    private bool _useViewPortView = true;

    protected override bool UseViewPortView => _useViewPortView;

    public void UpdateViewType(ViewType viewType)
    {
        switch (viewType)
        {
            case ViewType.CoViewer:
                _videoTileDisplayType = VideoTileDisplayType.Gallery;
                _videoTileType = VideoTileType.Unknown;
                _useViewPortView = true;
                break;
            case ViewType.Polling:
                _videoTileDisplayType = VideoTileDisplayType.Gallery;
                _videoTileType = VideoTileType.Unknown;
                _useViewPortView = false;
                break;
            case ViewType.ActiveSpeaker:
                _videoTileDisplayType = VideoTileDisplayType.ActiveSpeaker;
                _videoTileType = VideoTileType.Unknown;
                _useViewPortView = false;
                break;
        }

        // Set for every view type, including those that match no case above.
        ViewName = viewType;
        // Gives UI automation an id that follows the view, for example SingleLocator_Polling.
        AutomationProperties.SetAutomationId(this, $"SingleLocator_{ViewName}");
    }
}
