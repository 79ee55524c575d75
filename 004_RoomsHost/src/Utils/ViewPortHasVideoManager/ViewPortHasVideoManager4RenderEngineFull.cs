/*
 * Decides whether a render-engine-backed view should show its video, and adds a time limit on
 * waiting for the first video frame. CalcShowVideoView chooses among four cases. When the view is
 * not yet showing, it needs the source to report video and the engine to have rendered it. When it
 * is showing but no first frame has arrived, it keeps showing while a delayed check runs; once
 * that check marks a timeout, it hides the view and switches the engine's video off.
 * HandleOnFirstFrameArrived clears the timeout and re-enables engine video on the main dispatcher.
 */
using System.Threading.Tasks;
using RoomsHost.Common.Data;
using RoomsHost.Common.Managers;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils.ViewPortHasVideoManager;

public class ViewPortHasVideoManager4RenderEngineFull : ViewPortHasVideoManagerBase<IViewPortHasVideoManagerSourceWithRenderEngine>
{
    /// <summary>
    /// 检查FirstVideoFrameArrived超时的flag
    /// </summary>
    public bool IsCheckingFirstVideoFrameArrived
    {
        get;
        private set;
    } = false;

    /// <summary>
    /// FirstVideoFrameArrived超时flag
    /// </summary>
    public bool IsFirstVideoFrameArrivedTimeout { get; private set; } = false;

    /// <summary>
    /// True here, whereas the simple and whiteboard variants report false.
    /// </summary>
    public override bool IsSupportDelay => true;

    public ViewPortHasVideoManager4RenderEngineFull(IViewPortHasVideoManagerSourceWithRenderEngine viewModelBase) : base(viewModelBase)
    {
        var logTransInfo = new LogTransInfo();
        
        LogInfo("Start", logTransInfo);

        // Starts with true, where the simple variant passes false.
        ChangeShowVideoViewState(logTransInfo, true);
        
        LogInfo("End", logTransInfo);
    }

    async Task CheckFirstVideoFrameTimeout(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);

        LogInfo("Start", transToken);

        // Only one timeout check runs at a time; a call made during the delay returns at once
        // instead of starting a second delay.
        if (this.IsCheckingFirstVideoFrameArrived)
        {
            LogInfo($"Return,IsCheckingFirstVideoFrameArrived={IsCheckingFirstVideoFrameArrived}.", transToken);
            return;
        }

        this.IsCheckingFirstVideoFrameArrived = true;

        var flag = D2DRenderConfig.GetFirstVideoFrameArrivedTimeout();

        LogInfo($"Start,first video frame timeout interval:{flag}", transToken);

        // CalcShowVideoView does not await this task, so its result is returned before the delay
        // ends.
        await Task.Delay(flag);

        // After the delay the manager may no longer be alive, in which case no state is updated.
        if (IsAlive)
        {
            if (!IsFirstVideoFrameArrived)
            {
                IsFirstVideoFrameArrivedTimeout = true;
                LogInfo($"timeout:{IsFirstVideoFrameArrivedTimeout}", transToken);

                // Re-evaluation with the timeout flag set sends CalcShowVideoView to case C if the
                // view is still showing and no first frame has arrived.
                UpdateShowVideoViewState(transToken);
            }
            else
            {
                LogInfo($"it's not timeout.", transToken);
            }
        }
        else
        {
            LogInfo($"IsAlive={IsAlive}", transToken);
        }

        // Reached on both the alive and not-alive paths, so a later call can start a new check.
        this.IsCheckingFirstVideoFrameArrived = false;

        LogInfo("End", transToken);
    }

    protected override void HandleOnVideoStateUpdated(LogTransInfo logTransInfo, bool isVideoOn)
    {
        ViewModel.RenderEngine?.SetVideoState(logTransInfo, isVideoOn);
    }

    protected override void HandleOnFirstFrameArrived(LogTransInfo logTransInfo)
    {
        LogTransInfo transToken = new(logTransInfo);

        LogInfo("Start", transToken);

        // Clearing the timeout lets the next CalcShowVideoView go back to case B instead of
        // hiding.
        IsFirstVideoFrameArrivedTimeout = false;

        // Both conditions are checked again inside the dispatched action, since they may change
        // before it runs on the main dispatcher.
        RoomsDispatcherManager.MainDispatcher.DispatchToInvoke(() =>
        {
            if (ViewModel.GetHasVideoBySource() && IsFirstVideoFrameArrived)
            {
                ViewModel.RenderEngine?.SetVideoState(transToken, true);
                LogInfo($"SetVideoState true");
            }
        });
    }

    protected override bool CalcShowVideoView(LogTransInfo logTransInfo, bool hasVideoBySource)
    {
        LogTransInfo transToken = new(logTransInfo);

        bool result = false;

        LogInfo("Start," + NowAllFlagString, transToken);

        // Case A: not showing yet, but the source has video.
        if (!NowShowVideoView && (hasVideoBySource == true))
        {
            //就算是要显示 如果视频没有绘制 也不应该“给出”显示权力
            bool videoRendered = this.IsVideoRendered;
            // The engine's VideoRendered overrides the cached flag, and any mismatch is pushed to
            // the base through UpdateVideoRenderedState.
            if (ViewModel.RenderEngine != null)
            {
                videoRendered = ViewModel.RenderEngine.VideoRendered;
                if (videoRendered != this.IsVideoRendered)
                {
                    UpdateVideoRenderedState(transToken, videoRendered);
                }
            }
            // Example: the source has video but the engine has not drawn yet, so true && false
            // gives false and the view stays hidden.
            result = hasVideoBySource && videoRendered;
            LogInfo($"End,Line A,result={result}");
        }
        else if (NowShowVideoView && (hasVideoBySource == true) && !IsFirstVideoFrameArrived)
        {
            //第一次等待第一帧显示有一个默认的时间限制
            //如果超过了限制时间,则直接不显示
            //否则就显示之前的帧。
            if (!IsFirstVideoFrameArrivedTimeout)
            {
                // Not awaited, so result is true for now while the check waits in the background.
                CheckFirstVideoFrameTimeout(transToken);
                result = hasVideoBySource;
                LogInfo($"End,Line B,result={result}", transToken);
            }
            else
            {
                result = false;
                // Besides returning false, switches the engine's video off.
                ViewModel.RenderEngine?.SetVideoState(transToken, false);
                LogInfo($"End,Line C,result={result}", transToken);

            }
        }
        else
        {
            // Case D covers a view that is showing with a first frame, and a source with no video;
            // the result follows the source.
            result = hasVideoBySource;
            LogInfo($"End,Line D,result={result}", transToken);
        }

        return result;
    }

    protected override void HandleReset(LogTransInfo logTransInfo)
    {
    }

    protected override void HandleChangeShowVideoViewState(LogTransInfo logTransInfo, bool showVideoView)
    {
        LogTransInfo transToken = new(logTransInfo);

        LogInfo($"Start,showVideoView={showVideoView}", transToken);

        if (!showVideoView)
        {
            // Only hiding needs engine work here: the screen is cleared so no stale frame stays
            // visible.
            ViewModel.RenderEngine?.ClearScreen(transToken);
        }
    }

    protected override void HandleOnFrameSizeChanged(LogTransInfo logTransInfo, int width, int height)
    {
    }
}
