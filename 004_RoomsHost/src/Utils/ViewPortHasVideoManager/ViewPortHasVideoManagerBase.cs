/*
 * Tracks whether a viewport should show its video view by combining callbacks about video
 * availability, video state, first frame, frame size and rendering into one NowShowVideoView flag.
 * Each callback updates flags, calls an abstract Handle hook and raises an event. Visibility
 * changes pass through UpdateShowVideoViewState and ChangeShowVideoViewState. These ask the
 * subclass via CalcShowVideoView, push the result to the view model and notify subscribers. A hide
 * also resets the first-frame and rendered flags. Clean marks the instance dead so that a queued
 * render update is dropped.
 */
using RoomsHost.Common.Data;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.ViewPortHasVideoManager;
using System;
using System.Windows.Threading;
using DranoNex;
using JetBrains.Annotations;

namespace RoomsHost.Utils.ViewPortHasVideoManager
{
    public abstract class ViewPortHasVideoManagerBase<T> : Base.RoomsBaseClass, IViewPortHasVideoManager, IViewPortViewModelSink where T : IViewPortHasVideoManagerSourceBase
    {
        [NotNull]
        public readonly T ViewModel;

        #region common property

        public bool IsAlive { get; private set; } = true;

        public bool NowShowVideoView { get; private set; } = true;

        /// <summary>
        /// Holds the UTC time of the last actual visibility change; UpdateShowVideoViewState
        /// measures the delay of a false-to-true switch against it.
        /// </summary>
        public DateTime TimestampShowVideoViewViewChanged { get; private set; } = DateTime.UtcNow;

        public string LastFrameSizeChangedTime { get; private set; } = string.Empty;

        public ViewPortHasVideoManagerBase(T viewModelBase)
        {
            ViewModel = viewModelBase;

            // This replaces the initializer's true so the starting flag matches the view model,
            // and LastShowVideoView starts equal to it.
            NowShowVideoView = ViewModel.HasVideo;
            LastShowVideoView = NowShowVideoView;
        }

        #endregion common property
        public bool IsFirstVideoFrameArrived { get; private set; }

        public bool IsVideoRendered { get; private set; }

        public bool LastShowVideoView { get; private set; }

        public int FrameWidth { get; private set; }

        public int FrameHeight { get; private set; }

        /// <summary>
        /// Schedules delayed false-to-true switches and is created with ApplicationIdle dispatcher
        /// priority; Clean cleans it.
        /// </summary>
        private readonly RateLimiter _rateLimiter = new RateLimiter(DispatcherPriority.ApplicationIdle);

        public override string KeyWord => $"{TypeName}<{HashCode}>,TransToken={ViewModel?.TransToken}";

        public bool HasVideoBySource
        {
            get
            {
                // Until the view model is initialized, the source counts as having no video.
                if (ViewModel.IsInited)
                {
                    return ViewModel.GetHasVideoBySource();
                }

                return false;
            }
        }

        public string NowAllFlagString
        {
            get
            {
                return $"hasVideoBySource={HasVideoBySource},NowShowVideoView={NowShowVideoView},LastShowVideoView={LastShowVideoView},IsVideoRendered={IsVideoRendered},IsFirstVideoFrameArrived={IsFirstVideoFrameArrived}";
            }
        }
        public event EventHandler<TransEntity<bool>>? OnShowVideoViewChanged;

        public event EventHandler<LogTransInfo>? OnFirstVideoFrameRendered;

        public event EventHandler<TransEntity<bool>>? OnVideoStateChanged;

        public Action<LogTransInfo, uint, uint>? OnVideoFrameSizeChanged { get; set; }

        /// <summary>
        /// Clean only marks the instance dead, drops the frame-size callback and cleans the rate
        /// limiter; subscribers of the events stay attached.
        /// </summary>
        public void Clean(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);

            LogInfo("Start", transToken);

            // clean value
            IsAlive = false;

            // Normal
            OnVideoFrameSizeChanged = null;
            _rateLimiter.Clean();
            LogInfo("End", transToken);
        }

        #region 1.UpdateState - HasVideo

        public void onVideoUpdated(bool hasVideo)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start,hasVideo={hasVideo}", logTransInfo);
            // A loss of video clears the first-frame and rendered flags before visibility is
            // recomputed, so CalcShowVideoView sees them already reset.
            if (hasVideo == false)
            {
                Reset(logTransInfo);
            }

            // The passed hasVideo is used directly instead of reading HasVideoBySource from the
            // view model.
            UpdateShowVideoViewState(logTransInfo, hasVideo);

            LogInfo("End", logTransInfo);
        }

        #endregion

        #region 2.PcFrameTimer - VideoState Callback
        public void onVideoStateUpdated(bool isVideoOn)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start,isVideoOn={isVideoOn}", logTransInfo);
            PrintVideoStatusChanged(logTransInfo, $"isVideoOn:{isVideoOn}");
            // The subclass hook runs before subscribers of OnVideoStateChanged are told.
            HandleOnVideoStateUpdated(logTransInfo, isVideoOn);
            OnVideoStateChanged?.Invoke(this, new TransEntity<bool>(logTransInfo, isVideoOn));

            LogInfo("End", logTransInfo);
        }
        #endregion

        #region 3.PcFrameTimer - FirstFrameArrived Callback

        public void onFirstFrameUpdated()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);

            // The flag is set before the status line and the hook run, so both already see the new
            // value.
            IsFirstVideoFrameArrived = true;
            PrintVideoStatusChanged(logTransInfo, "IsFirstVideoFrameArrived:false=>true");

            HandleOnFirstFrameArrived(logTransInfo);

            LogInfo("End", logTransInfo);
        }
        #endregion

        private void PrintVideoStatusChanged(LogTransInfo logTransInfo, string log)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Name={ViewModel?.DisplayName4Log},View={ViewModel?.ViewName},{log},[AllValue],{NowAllFlagString}", transToken);
        }

        #region 4.PcFrameTimer - FrameSizeChanged Callback
        public void onFrameSizeChanged(int width, int height)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start,width={width}, height={height}", logTransInfo);
            // Negative sizes are rejected and leave the stored size unchanged, while zero is
            // accepted; the check also keeps the later casts to uint from wrapping.
            if (width < 0 || height < 0)
            {
                // Invalid Param
                LogInfo("Return", logTransInfo);
                return;
            }

            FrameWidth = width;
            FrameHeight = height;
            LastFrameSizeChangedTime = DateTimeUtil.GetNowLocalTimeStamp();

            HandleOnFrameSizeChanged(logTransInfo, width, height);
            OnVideoFrameSizeChanged?.Invoke(logTransInfo, (uint)width, (uint)height);

            LogInfo("End", logTransInfo);
        }

        #endregion

        #region 3-1.PcFrameTimer - VideoRendered Callback
        public void OnVideoRendered(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            // The flag is checked here on the calling thread but set inside work dispatched at
            // Send priority on the main dispatcher.
            if (IsVideoRendered == false)
            {
                RoomsDispatcherManager.MainDispatcher.DispatchToInvokeAsync(() =>
                {
                    // Clean may have run between queuing and execution, and a dead instance must
                    // not change state or raise events.
                    if (IsAlive == false)
                    {
                        return;
                    }

                    // Normal
                    IsVideoRendered = true;
                    PrintVideoStatusChanged(transToken, "IsVideoRendered:false=>true");

                    // With IsVideoRendered now true, visibility is recomputed from
                    // HasVideoBySource before OnFirstVideoFrameRendered fires.
                    UpdateShowVideoViewState(transToken);

                    OnFirstVideoFrameRendered?.Invoke(this, transToken);

                    LogInfo($"End,IsVideoRendered={IsVideoRendered}");
                }, DispatcherPriority.Send);
            }
            else
            {
                LogInfo("End,already got VideoRendered", transToken);
            }
        }
        #endregion

        #region private Method
        public void UpdateShowVideoViewState(LogTransInfo logTransInfo)
        {
            UpdateShowVideoViewState(logTransInfo, HasVideoBySource);
        }

        public void UpdateShowVideoViewState(LogTransInfo logTransInfo, bool hasVideoBySource)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,hasVideoBySource={hasVideoBySource}", transToken);

            var showVideoView = CalcShowVideoView(transToken, hasVideoBySource);
            // Only a switch from hidden to shown can be delayed, and only when the subclass
            // supports it. Hides and unchanged results go straight to ChangeShowVideoViewState.
            if (NowShowVideoView == false && showVideoView == true &&IsSupportDelay)
            {
                // false=>true
                int delayTime = D2DRenderConfig.GetHasVideoChangedMinimumInterval();

                // The remaining wait is the minimum interval minus the time since the last change.
                // With an interval of 500 ms and a change 200 ms ago, 300 > 10, so the switch is
                // throttled; a change 495 ms ago gives 5, so it happens now. Math.Abs makes a
                // negative elapsed time count as positive.
                if (delayTime - (int)Math.Abs((DateTime.UtcNow - TimestampShowVideoViewViewChanged).TotalMilliseconds) > 10)
                {
                    _rateLimiter.Throttle(delayTime, () =>
                    {
                        // The decision is recomputed when the throttled action runs, so flags
                        // changed in the meantime are taken into account; hasVideoBySource is
                        // still the value captured when it was scheduled.
                        var showVideoViewAgain = CalcShowVideoView(transToken, hasVideoBySource);
                        ChangeShowVideoViewState(transToken, showVideoViewAgain);
                    });

                    LogInfo("End,Line A", transToken);
                }
                else
                {
                    ChangeShowVideoViewState(transToken, showVideoView);

                    LogInfo("End,Line B", transToken);
                }
            }
            else
            {
                // --Other
                ChangeShowVideoViewState(transToken, showVideoView);

                LogInfo("End,Line C", transToken);
            }
        }

        public void Reset(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            //変更Flag
            IsFirstVideoFrameArrived = false;
            IsVideoRendered = false;
            // Both visibility flags are re-read from the view model, overwriting the values a
            // caller such as ChangeShowVideoViewState has just recorded.
            NowShowVideoView = ViewModel.HasVideo;
            LastShowVideoView = NowShowVideoView;

            PrintVideoStatusChanged(transToken, "Reset(IsFirstVideoFrameArrived,IsVideoRendered)");

            HandleReset(transToken);

            LogInfo("End", transToken);
        }
        #endregion

        #region Protected Method
        protected void ChangeShowVideoViewState(LogTransInfo logTransInfo, bool showVideoView)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,showVideoView={showVideoView}", transToken);
            // Repeating the current value does nothing: no timestamp update, view model update,
            // reset or event.
            if (NowShowVideoView == showVideoView)
            {
                LogInfo("Return", transToken);
                return;
            }

            // 変更のみ
            LastShowVideoView = NowShowVideoView;
            NowShowVideoView = showVideoView;
            // The timestamp is updated only on real changes, so the delay in
            // UpdateShowVideoViewState is measured from the last actual switch.
            TimestampShowVideoViewViewChanged = DateTime.UtcNow;
            ViewModel.SetHasVideo(transToken, NowShowVideoView);
            // The reset runs after SetHasVideo and re-reads ViewModel.HasVideo into both
            // visibility flags.
            if (showVideoView == false)
            {
                // Hide
                Reset(transToken);
            }

            HandleChangeShowVideoViewState(transToken, showVideoView);

            ViewModel.UpdateControlAutomationId();
            OnShowVideoViewChanged?.Invoke(this, new TransEntity<bool>(transToken, showVideoView));

            LogInfo("End", transToken);
        }

        /// <summary>
        /// Lets subclasses set the rendered flag directly without recomputing visibility or raising
        /// events; the log line shows the old and new values.
        /// </summary>
        protected void UpdateVideoRenderedState(LogTransInfo logTransInfo, bool isVideoRendered)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            PrintVideoStatusChanged(transToken, $"IsVideoRendered:{IsVideoRendered}={isVideoRendered})");

            IsVideoRendered = isVideoRendered;
        }

        /// <summary>
        /// When this is false, UpdateShowVideoViewState applies every change at once.
        /// </summary>
        public abstract bool IsSupportDelay { get; }
        #endregion

        #region ᐋ

        /// <summary>
        /// OnVideoStateChange
        /// </summary>
        /// <param name="isVideoOn"></param>
        protected abstract void HandleOnVideoStateUpdated(LogTransInfo logTransInfo, bool isVideoOn);
        
        /// <summary>
        /// Called after IsFirstVideoFrameArrived has been set to true.
        /// </summary>
        protected abstract void HandleOnFirstFrameArrived(LogTransInfo transToken);

        /// <summary>
        /// Called after FrameWidth and FrameHeight are stored and before OnVideoFrameSizeChanged is
        /// invoked.
        /// </summary>
        protected abstract void HandleOnFrameSizeChanged(LogTransInfo logTransInfo, int width, int height);
        /// <summary>
        /// Reset,NowShowVideoView,LastShowVideoView
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="showVideoView"></param>
        protected abstract void HandleChangeShowVideoViewState(LogTransInfo logTransInfo, bool showVideoView);

        /// <summary>
        /// 判断是否显示VideoSource
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="hasVideoBySource"></param>
        /// <returns></returns>
        protected abstract bool CalcShowVideoView(LogTransInfo logTransInfo, bool hasVideoBySource);
        
        /// <summary>
        /// Called at the end of every Reset, including resets triggered by a hide inside
        /// ChangeShowVideoViewState.
        /// </summary>
        protected abstract void HandleReset(LogTransInfo transToken);
        #endregion
    }
}
