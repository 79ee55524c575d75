/*
 * Visibility manager for whiteboard views: the view is always to be shown, whatever the source
 * reports. Every hook is empty and no delay is supported, so no render engine is involved.
 */
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils.ViewPortHasVideoManager;

public class ViewPortHasVideoManager4WhiteBoard : ViewPortHasVideoManagerBase<IViewPortHasVideoManagerSourceBase>
{
    public ViewPortHasVideoManager4WhiteBoard(IViewPortHasVideoManagerSourceBase viewModelBase) : base(viewModelBase)
    {
    }

    public override bool IsSupportDelay => false;

    protected override bool CalcShowVideoView(LogTransInfo logTransInfo, bool hasVideoBySource)
    {
        // hasVideoBySource is ignored.
        return true;
    }

    protected override void HandleChangeShowVideoViewState(LogTransInfo logTransInfo, bool showVideoView)
    {
    }

    protected override void HandleOnFirstFrameArrived(LogTransInfo logTransInfo)
    {
    }

    protected override void HandleOnVideoStateUpdated(LogTransInfo logTransInfo, bool isVideoOn)
    {
    }

    protected override void HandleReset(LogTransInfo logTransInfo)
    {
    }

    protected override void HandleOnFrameSizeChanged(LogTransInfo logTransInfo, int width, int height)
    {
    }
}
