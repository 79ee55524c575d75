/*
 * Simpler render-engine variant with no first-frame timeout. The view is shown only when the
 * source reports video and the video has been rendered. Hiding clears the engine's screen, and
 * video state changes go straight to the engine.
 */
using RoomsHost.Common.Managers;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Common.Data;

namespace RoomsHost.Utils.ViewPortHasVideoManager;

public class ViewPortHasVideoManager4RenderEngineSimple : ViewPortHasVideoManagerBase<IViewPortHasVideoManagerSourceWithRenderEngine>
{
    public ViewPortHasVideoManager4RenderEngineSimple(IViewPortHasVideoManagerSourceWithRenderEngine viewModelBase) : base(viewModelBase)
    {
        var logTransInfo = new LogTransInfo();

        LogInfo("Start", logTransInfo);

        // Starts from the hidden state, where the full variant passes true.
        ChangeShowVideoViewState(logTransInfo, false);

        LogInfo("End", logTransInfo);
    }

    public override bool IsSupportDelay => false;

    protected override bool CalcShowVideoView(LogTransInfo logTransInfo, bool hasVideoBySource)
    {
        // Example: the source has video but nothing is rendered yet, so the result is false.
        return hasVideoBySource && IsVideoRendered;
    }

    protected override void HandleChangeShowVideoViewState(LogTransInfo logTransInfo, bool showVideoView)
    {
        if (!showVideoView)
        {
            ViewModel.RenderEngine?.ClearScreen(logTransInfo);
        }
    }

    protected override void HandleOnFirstFrameArrived(LogTransInfo logTransInfo)
    {
    }

    protected override void HandleOnVideoStateUpdated(LogTransInfo logTransInfo, bool isVideoOn)
    {
        ViewModel.RenderEngine?.SetVideoState(logTransInfo, isVideoOn);
    }

    protected override void HandleReset(LogTransInfo logTransInfo)
    {
    }

    protected override void HandleOnFrameSizeChanged(LogTransInfo logTransInfo, int width, int height)
    {
    }
}
