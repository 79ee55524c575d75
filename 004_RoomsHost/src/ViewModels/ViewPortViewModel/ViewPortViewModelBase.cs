/*
 * Wraps a platform viewport controller, reached through ViewModelController, as a bindable view
 * model for one video tile: the participant shown, whether it has video, an automation id string
 * and optional media-info text. The constructor builds the has-video manager through the abstract
 * factory, a trans token and the participant wrapper. OnInit registers the manager as a sink,
 * starts the participant, subscribes to the ShowMediaInfo event and an auto-test command, and
 * OnClean undoes those registrations. While media info is shown, a scheduled action repeatedly
 * raises change notifications for DebugText and MediaInfoText. The frame-sink subclass adds a
 * nested sink that pushes YUV planes or a texture handle from the controller into a VideoFrame.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using DranoNex.ViewModels;
using ParticipantViewModel = RoomsHost.ViewModels.Meeting.ParticipantViewModel;
using Render.Core;
using RoomsHost.Common.Base;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.Render.VideoFrameSinks;
using RoomsHost.Utils.ViewPortHasVideoManager;
using RoomsHost.ViewModels.Meeting;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using RoomsHost.Event;
using System.Windows.Controls;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;

namespace RoomsHost.ViewModels.ViewPortViewModel;

/// <summary>
/// ViewPort对应ViewModel抽象
/// 支持帧数据渲染和JS引擎渲染两种渲染模式
/// </summary>
public abstract class ViewPortViewModelBase : ViewModelBase<UIViewPortViewModel, IViewPortViewModel>,
    IViewPortHasVideoManagerSourceBase
{
    /// <summary>
    /// viewPort数据源类型抽象
    /// </summary>
    public abstract ViewPortType ViewPortType { get; }

    /// <summary>
    /// 视窗类型，用于确定当前控制类型。
    /// 部分老旧逻辑需依赖当前操作类型判断，查找常用点：<see cref="RoomsActionManager.ChangeViewName(RoomsHost.Utils.Render.RenderElements.ViewType, bool, RoomsHost.Utils.Logger.LogTransInfo)"/> 
    /// 以及<see cref="RoomsActionManager.ChangeMeetingViewType(RoomsHost.Utils.Render.RenderElements.ViewType, object, RoomsHost.Utils.Logger.LogTransInfo)"/>
    /// </summary>
    public ViewType ViewName { get; private set; } = ViewType.Normal;

    /// <summary>
    ///     called when automation id is changed, used for debug
    /// </summary>
    public event EventHandler<string?>? OnAutomationIdUpdated;

    /// <summary>
    /// Rebuilt by UpdateControlAutomationId, which then raises OnAutomationIdUpdated; assigning it
    /// directly raises nothing.
    /// </summary>
    public string AutomationId { get; set; } = string.Empty;

    /// <summary>
    /// Assigned once in the constructor; added to the controller as a sink in OnInit, then removed
    /// and cleaned in OnClean.
    /// </summary>
    public IViewPortHasVideoManager? ViewPortHasVideoManager { get; private set; }

    /// <summary>
    /// 用于画中画模式下的Index 说明
    /// 1. Index的值为-1为无效值，为0时表示当前是画中画主讲人
    ///      渲染零层为OnlyShowCenter
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Called from the base constructor, so an override runs before the derived constructor body
    /// and cannot use fields that body assigns.
    /// </summary>
    protected abstract IViewPortHasVideoManager CreateViewPortHasVideoManager();

    /// <summary>
    /// Starts true, so a tile counts as having video until SetHasVideo or Reset sets it false.
    /// </summary>
    private bool _hasVideo = true;

    /// <summary>
    /// These three fall back to false, -1 and an empty string when no participant is attached.
    /// </summary>
    public bool IsMe => ViewPortParticipant?.IsMe ?? false;

    public long ModelId => ViewPortParticipant?.ModelId ?? -1;

    public string DisplayName => ViewPortParticipant?.DisplayName ?? "";

    public string DisplayName4Log => DisplayName.SensitiveDesensitization();

    public string DebugText
    {
        get
        {
            // With no controller this is null and its slot in the text is empty.
            var viewPortVmDebugInfo = ViewModelController?.getDebugText();
            var timeString = DateTimeUtil.GetNowLocalTimeStamp();
            // Missing values show as -1 for width and height and "unset" for the timestamp, e.g.
            // "FrameWidth=-1,FrameHeight=-1".
            return $"UpdateTime:{timeString}\n" +
                   $"FrameWidth={ViewPortHasVideoManager?.FrameWidth ?? -1}," +
                   $"FrameHeight={ViewPortHasVideoManager?.FrameHeight ?? -1}," +
                   $"LastFrameSizeChangedTime={ViewPortHasVideoManager?.LastFrameSizeChangedTime ?? "unset"}\n" +
                   $"{_baseRenderControl?.GetDebugInfo()}\n" +
                   $"{viewPortVmDebugInfo}" + $"\n{_baseRenderControl?.Name}";
        }
    }

    /// <summary>
    /// Evaluated on each read: mode None gives empty text, Simple the controller's short summary,
    /// and any other mode the full DebugText.
    /// </summary>
    public string MediaInfoText =>
        ServiceCenter.RoomsBeldavoMeetingService.MediaInfoDisplayMode switch
        {
            EMediaInfoDisplayMode.None => string.Empty,
            EMediaInfoDisplayMode.Simple => GetSimpleMediaInfoText(),
            _ => DebugText
        };

    public bool ShouldShowMediaInfo => ServiceCenter.RoomsBeldavoMeetingService.MediaInfoDisplayMode !=
                                       EMediaInfoDisplayMode.None;

    /// <summary>
    /// The setter raises a change notification even when the value is unchanged.
    /// </summary>
    public bool HasVideo
    {
        get => _hasVideo;
        private set
        {
            _hasVideo = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Mirrors the flag onto the participant's reactions view model so reactions follow the tile's
    /// video state.
    /// </summary>
    public void SetHasVideo(LogTransInfo logTransInfo, bool hasVideo)
    {
        HasVideo = hasVideo;
        if (ViewPortParticipant?.ReactionsViewModel is not null)
        {
            ViewPortParticipant.ReactionsViewModel.HasVideo = hasVideo;
        }

        LogInfo($"[StatusChanged],HasVideo={hasVideo}", logTransInfo);
    }

    protected BaseRenderControl? _baseRenderControl;

    public ParticipantViewModel? ViewPortParticipant
    {
        get => _viewPortParticipant;
        set => OnPropertyChanged(ref _viewPortParticipant, value);
    }

    public BaseRenderControl? WebViewRenderControl { get; set; }

    /// <summary>
    /// 视频瓦片界面模型
    /// </summary>
    public VideoTileViewModel VideoTileViewModel { get; } = new();

    /// <summary>
    /// measure与callbackForDataArrival的lifeCycle对齐
    /// </summary>
    public string TransToken { get; private set; } = "UnSet";
    
    /// <summary>
    /// Appending the token lets log lines from this instance be matched to its measure and
    /// data-arrival lifecycle.
    /// </summary>
    public override string KeyWord => base.KeyWord + ",TransToken=" + TransToken;

    /// <summary>
    /// 参与者信息参数抵达的原因，用于线上日志分析
    /// </summary>
    protected ParticipantIndicatorEventArgs? participantIndicatorEventArgs;
    
    private ParticipantViewModel? _viewPortParticipant;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="viewModel">视窗模型</param>
    /// <param name="viewType">视窗类型</param>
    public ViewPortViewModelBase(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel)
    {
        LogInfo($"Start,viewType={viewType}");
        ViewName = viewType;
        // The manager is created before the participant wrapper; the wrapper gets ViewName and
        // TransToken at once, and OnInit sets ViewName again.
        ViewPortHasVideoManager = CreateViewPortHasVideoManager();
        TransToken = TokenHelper.GenerateTransToken();
        // If the controller reports no participant, ViewPortParticipant stays null and every later
        // participant step is skipped.
        var participant = ViewModelController?.getViewPortParticiant();
        if (participant is not null)
        {
            ViewPortParticipant = CreateParticipantViewModel(participant);
            ViewPortParticipant.ViewName = ViewName;
            ViewPortParticipant.TransToken = TransToken;
        }

        LogInfo("End");
    }

    /// <summary>
    /// 更新视频瓦片样式
    /// </summary>
    /// <param name="videoTileSize">目标视频瓦片尺寸</param>
    public void UpdateVideoTileStyle(VideoTileSize videoTileSize)
    {
        VideoTileViewModel.UpdateStyle(videoTileSize);
    }

    /// <summary>
    /// 用于动态更新ViewName
    /// </summary>
    /// <param name="viewType">更新后的viewType</param>
    public void UpdateViewName(ViewType viewType)
    {
        ViewName = viewType;
        // Keeps the participant's copy of the view type in step with this one.
        if (ViewPortParticipant is not null)
        {
            ViewPortParticipant.ViewName = ViewName;
        }
    }

    /// <summary>
    /// The automation id embeds participant fields, so any participant-side change rebuilds this
    /// viewport's id.
    /// </summary>
    private void ViewPortParticipant_OnAutomationIdUpdated(object sender, string e)
    {
        UpdateControlAutomationId();
    }

    /// <summary>
    /// Read and written only inside the main-dispatcher callback below.
    /// </summary>
    private BoundsSize lastControlSize;

    public void SetVideoTileStreamingSize(BoundsSize size)
    {
        // Posted at ContextIdle priority; a repeated size is dropped, e.g. two calls with 640x360
        // send updateBounds only once.
        RoomsDispatcherManager.MainDispatcher
            .DispatchToInvokeAsync(() =>
            {
                if (lastControlSize == size)
                {
                    return;
                }

                lastControlSize = size;

                ViewModelController?.updateBounds(0, 0, (int)lastControlSize.Width,
                    (int)lastControlSize.Height);
                LogInfo($"Size:{size}");
            }, DispatcherPriority.ContextIdle);
    }

    /// <summary>
    /// Has the scheduler's action signature; it only forces bindings to re-read both computed
    /// strings.
    /// </summary>
    private void UpdateMeetingDebugInfo(LogTransInfo logTransInfo)
    {
        OnPropertyChanged(nameof(DebugText));
        OnPropertyChanged(nameof(MediaInfoText));
    }

    public void Reset(LogTransInfo logTransInfo)
    {
        // Copies the incoming log info so the Start and End entries of this reset share one
        // record.
        var loggerTransDic = new LogTransInfo(logTransInfo);
        LogInfo($"Start", loggerTransDic);
        // Video is marked off before the manager and controller reset, so bindings stop showing
        // video first.
        SetHasVideo(loggerTransDic, false);
        ViewPortHasVideoManager?.Reset(loggerTransDic);
        ViewModelController.reset();
        LogInfo($"End", loggerTransDic);
    }


    /// <summary>
    /// Called from the base constructor; overrides may wrap the source in a different participant
    /// type.
    /// </summary>
    protected virtual ParticipantViewModel CreateParticipantViewModel(IParticipantViewModel participantViewModelSource)
    {
        return new ParticipantViewModel(participantViewModelSource);
    }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
        // The manager is registered as a sink before the participant starts.
        ViewModelController.addSink(ViewPortHasVideoManager);
        if (ViewPortParticipant is not null)
        {
            ViewPortParticipant.ViewName = ViewName;
            ViewPortParticipant.OnAutomationIdUpdated += ViewPortParticipant_OnAutomationIdUpdated;
            ViewPortParticipant.InitAndStart(logTransInfo);
        }

        RoomsEventManager.AddHandler(
            this,
            RoomsEventType.ShowMediaInfo,
            ViewPortMediaInfoVisibleInvokeHandler);

        // Runs the handler once right away so the current display mode applies without waiting for
        // the first event.
        ViewPortMediaInfoVisibleInvokeHandler(this, new RoomsEvent(RoomsEventType.ShowMediaInfo));

        // 增加显示分辨率的automation日志
        ServiceCenter.MockAutoTestService.AddRegisterAutoTestEvent(logTransInfo, this,
            MockAutoTestCommand.PrintVideoResolution,
            OnMockAutoTestPrintLogAboutVideoResolution);
    }

    /// <summary>
    /// Reverses the OnInit registrations before handing off to the base cleanup.
    /// </summary>
    protected override void OnClean(LogTransInfo logTransInfo)
    {
        RoomsEventManager.RemoveHandler(this);
        // Removes the refresh action whatever the current display mode, since it may still be
        // scheduled.
        CommonServiceCenter.TaskScheduleService.RemoveAction(logTransInfo, UpdateMeetingDebugInfo);
        ViewModelController.removeSink(ViewPortHasVideoManager);
        ViewPortHasVideoManager.Clean(logTransInfo);
        if (ViewPortParticipant is not null)
        {
            ViewPortParticipant.OnAutomationIdUpdated -= ViewPortParticipant_OnAutomationIdUpdated;
            ViewPortParticipant.Clean(logTransInfo);
        }
        
        // 移除自动化日志事件
        ServiceCenter.MockAutoTestService.RemoveRegisterEvent(logTransInfo, this);

        base.OnClean(logTransInfo);
    }
    
    /// <summary>
    /// Answers the PrintVideoResolution auto-test command; tid defaults to "UnSet" when the command
    /// does not carry it.
    /// </summary>
    private void OnMockAutoTestPrintLogAboutVideoResolution(object sender,
        TransEntity<MockAutoTestCommandEntity> e)
    {
        var loggerTransDic = new LogTransInfo(e.LogTransInfo);

        var tid = "UnSet";
        var pid = "UnSet";
        var isMe = false;
        if (e.Data.Values.ContainsKey("tid"))
        {
            tid = e.Data.Values["tid"];
        }

        if (ViewPortParticipant is not null)
        {
            pid = ViewPortParticipant.PId;
            isMe = ViewPortParticipant.IsMe;
        }

        // Skips logging only when the participant's PId is blank; with no participant pid stays
        // "UnSet" and the line is still written.
        if (pid.IsNullOrEmptyOrWhiteSpace()) return;

        var traceLogMsg = $"tid={tid},type=videoRes,pid={pid},isMe={isMe}," +
                          $"resolution={ViewPortHasVideoManager.FrameWidth}x{ViewPortHasVideoManager.FrameHeight}," +
                          $"source=render";
        LogInfo(traceLogMsg, loggerTransDic);
    }


    /// <summary>
    /// Re-reads the display mode: it schedules the periodic debug refresh on the main dispatcher
    /// when info is shown, and removes it otherwise.
    /// </summary>
    private void ViewPortMediaInfoVisibleInvokeHandler(object sender, RoomsEvent e)
    {
        var loggerTransDic = new LogTransInfo();
        OnPropertyChanged(nameof(ShouldShowMediaInfo));
        OnPropertyChanged(nameof(MediaInfoText));

        if (ShouldShowMediaInfo)
        {
            CommonServiceCenter.TaskScheduleService.AddAction(loggerTransDic,
                RoomsDispatcherManager.MainDispatcher, UpdateMeetingDebugInfo, TaskScheduleInterval.Seconds3,
                true);
        }
        else
        {
            CommonServiceCenter.TaskScheduleService.RemoveAction(loggerTransDic, UpdateMeetingDebugInfo);
        }
    }

    private string GetSimpleMediaInfoText()
    {
        var message = ViewModelController?.getSimpleMediaInfo();
        // A null or whitespace-only summary from the controller becomes an empty string.
        if (string.IsNullOrWhiteSpace(message))
        {
            return string.Empty;
        }

        return message;
    }

    /// <summary>
    /// 用于刷新AutomationId
    /// </summary>
    public virtual void UpdateControlAutomationId()
    {
        var loggerTransDic = new LogTransInfo();

        // Without a participant the id keeps its previous value and no update event is raised.
        if (ViewPortParticipant is null)
        {
            LogWarn($"ViewPortParticipant == null", loggerTransDic);
            return;
        }

        // Produces a pipe-separated record such as
        // "Index=0|ViewType=Normal|DisplayName=...|HasVideo=True|...".
        AutomationId =
            $"Index={Index}|ViewType={ViewName}|DisplayName={ViewPortParticipant.DisplayName}|HasVideo={HasVideo}|AudioStatus={ViewPortParticipant.AudioStatus}|NqiStatus={ViewPortParticipant.NqiStatus}|FeedbackType={ViewPortParticipant.ReactionsViewModel?.FeedbackType}|IsMe={ViewPortParticipant.IsMe}|FeelingType={ViewPortParticipant.ReactionsViewModel?.FeelingString}|IsHighlight={ViewPortParticipant.IsHighlight}|IsWebinarSpeaker={ViewPortParticipant.IsWebinarSpeaker}";
        RaiseAutomationIdUpdate();
        // Refreshes debug text so it reflects the new state at once rather than at the next
        // scheduled tick.
        UpdateMeetingDebugInfo(loggerTransDic);
    }

    public void HideReactions(LogTransInfo logTransInfo)
    {
        var loggerTransDic = logTransInfo;
        ViewPortParticipant?.ReactionsViewModel.HideReactions(loggerTransDic);
    }

    #region internal api

    /// <summary>
    /// Exposes the base initialization flag to the has-video manager through the source interface.
    /// </summary>
    bool IViewPortHasVideoManagerSourceBase.IsInited => base.IsInited;

    /// <summary>
    /// The default asks the controller directly; subclasses may answer from another source.
    /// </summary>
    public virtual bool GetHasVideoBySource()
    {
        return ViewModelController.hasVideo();
    }

    public void RaiseAutomationIdUpdate()
    {
        OnAutomationIdUpdated?.Invoke(this, AutomationId);
    }

    #endregion

}

/// <summary>
/// 通过渲染帧数据绘制的VM
/// </summary>
public class ViewPortViewModelFrameSink : ViewPortViewModelBase
{
    /// <summary>
    /// Receives frame callbacks from the controller and forwards them to the owning view model's
    /// VideoFrame.
    /// </summary>
    private class ViewPortViewModelSink : ViewModelSinkBase<ViewPortViewModelFrameSink>, IVideoFrameSink
    {
        public ViewPortViewModelSink(ViewPortViewModelFrameSink viewModel) : base(viewModel)
        {
        }

        /// <summary>
        /// Plane addresses arrive as long values and are wrapped in IntPtr; strides and sizes are
        /// passed on as uint.
        /// </summary>
        public void onVideoframeUpdated(long yptr, int yStride, long uptr, int uStride, long vptr, int vStride,
            int width, int height)
        {
            // Drops the frame when the owning view model is gone.
            if (CheckViewModelIsNull())
            {
                return;
            }

            ViewModel.VideoFrame?.OnFrame(new IntPtr(yptr), (uint)yStride,
                new IntPtr(uptr), (uint)uStride,
                new IntPtr(vptr), (uint)vStride,
                (uint)width, (uint)height);
        }

        /// <summary>
        /// Texture path: one handle plus size instead of three planes.
        /// </summary>
        public void onVideoTextureUpdated(long texture, int width, int height)
        {
            if (CheckViewModelIsNull())
            {
                return;
            }

            ViewModel.VideoFrame?.OnFrame(new IntPtr(texture), (uint)width, (uint)height);
        }
    }

    private ViewPortViewModelSink _viewPortViewModelSink;

    /// <summary>
    /// Created with the object and cleaned in OnClean.
    /// </summary>
    private VideoFrame _videoFrame = new VideoFrame();

    public VideoFrame VideoFrame
    {
        get => _videoFrame;
        set => OnPropertyChanged(ref _videoFrame, value);
    }

    public override ViewPortType ViewPortType => ViewPortType.VideoStream;

    private bool _isHardwareDecoder;

    public bool IsHardwareDecoder
    {
        get => _isHardwareDecoder;
        set
        {
            _isHardwareDecoder = value;
            OnPropertyChanged();
        }
    }

    public ViewPortViewModelFrameSink(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel, viewType)
    {
        // Created after the base constructor has run, so it is not available to
        // CreateViewPortHasVideoManager; it is registered only in OnInit.
        _viewPortViewModelSink = new ViewPortViewModelSink(this);
    }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
        // Frame delivery is hooked up only after the base initialization has finished.
        ViewModelController?.addVideoFrameSink(_viewPortViewModelSink);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // The frame is cleaned before the sink is removed, then the base cleanup runs.
        VideoFrame.Clean();
        ViewModelController?.removeVideoFrameSink(_viewPortViewModelSink);
        base.OnClean(logTransInfo);
    }

    protected override IViewPortHasVideoManager CreateViewPortHasVideoManager()
    {
        // The simple manager gets this view model as its source.
        return new ViewPortHasVideoManagerSimple(this);
    }
}
