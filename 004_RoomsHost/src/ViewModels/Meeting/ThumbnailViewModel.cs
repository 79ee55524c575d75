/*
 * Exposes a thumbnail controller (ViewModelController) to data binding as visibility, position,
 * size and a child viewport view model, and reports which participant the thumbnail shows. OnInit
 * subscribes to controller events, monitor changes and report requests, and OnClean removes the
 * same subscriptions before cleaning the child. Each controller event becomes property-change
 * notifications, usually an OnThumbnailViewChanged event, and a report to
 * VisibleParticipantsService. The ViewPort getter, UpdateParticipant and the handlers share the
 * thumbnailViewPort and viewPort fields.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.VisibleParticipants;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Windows;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.ViewModels.Meeting;

public class ThumbnailViewModel(IThumbnailViewModel viewModel) : ViewModelBase<UIThumbnailViewModel, IThumbnailViewModel>(viewModel), IVideoCellBoundsHandler
{
    /// <summary>
    /// Controller-side viewport, cached here; when it is null the ViewPort getter asks the
    /// controller for it again.
    /// </summary>
    private IViewPortViewModel thumbnailViewPort;
    /// <summary>
    /// Wrapper built from thumbnailViewPort; it is replaced whenever the participant model id of
    /// the two differs.
    /// </summary>
    private ThumbnailViewPortViewModel viewPort;

    /// <summary>
    /// Starts as THUMBNAIL_END, before the controller reports any position.
    /// </summary>
    private string position = EIconPosition.THUMBNAIL_END.ToString();

    public ViewType ViewName { get; set; } = ViewType.Meeting;

    #region 纳入统计的参会者列表

    /// <summary>
    /// Reporting needs both of these and a DeviceId; while any is missing,
    /// ReportToVisibleParticipantsService returns without reporting.
    /// </summary>
    public VisibleSegmentType? VisibleSegmentType {get; set;}
    public DisplayViewType? DisplayViewType {get; set;}
    #endregion


    /// <summary>
    /// Reads the ViewPort getter, so checking visibility can build the wrapper and send a report as
    /// a side effect.
    /// </summary>
    public bool IsVisible => ViewPort != null && ViewModelController != null && ViewModelController.getIsVisible();

    public string Position
    {
        get => position;
        set
        {
            position = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Falls back to "NORMAL" when there is no controller.
    /// </summary>
    public string Size => ViewModelController == null ? "NORMAL" : ViewModelController.getSize().ToString();

    public ThumbnailViewPortViewModel ViewPort
    {
        get
        {
            if (ViewModelController == null)
            {
                LogInfo("ViewModelController is null");
                return null;
            }

            // After UpdateParticipant cleared the field on multiple monitors, this refetches the
            // viewport from the controller instead.
            if (thumbnailViewPort == null)
            {
                thumbnailViewPort = ViewModelController?.getThumbnailViewPort();
            }

            if (thumbnailViewPort == null)
            {
                LogInfo("getThumbnailViewPort fail");
                viewPort = null;
            }
            else
            {
                // Rebuilds only on a model id change. With no wrapper and a participant with id 5,
                // null differs from 5 and a wrapper is created. When neither has a participant,
                // both ids are null, nothing is created and the getter returns null.
                var vpId = viewPort?.ViewModelController?.getViewPortParticiant()?.getModelId();
                var thumId = thumbnailViewPort?.getViewPortParticiant()?.getModelId();
                if (vpId != thumId)
                {
                    var isFirstCreate = viewPort == null;
                    viewPort = CreateThumbnailViewPortViewModel(thumbnailViewPort, ViewName);
                    // The new wrapper takes the stored tile size so it renders like the previous
                    // one.
                    viewPort.UpdateVideoTileStyle(_videoTileSize);
                    LogInfo($"CreateThumbnailViewPortViewModel End");
                    // The wrapper is bound and reported only once a device id is known;
                    // OnBindDisplayInfo covers a wrapper that already exists when the id arrives.
                    if (!string.IsNullOrEmpty(DeviceId))
                    {
                        var logInfo = new LogTransInfo();
                        viewPort.BindDisplayInfo(logInfo, DeviceId);
                        ReportToVisibleParticipantsService(logInfo);
                        LogInfo($"[ViewPort getter] Reported after {(isFirstCreate ? "first create" : "participant change")}", logInfo);
                    }
                }
            }

            if (viewPort == null)
            {
                LogInfo("Create thumbnailViewPort fail");
                return null;
            }

            // Keeps the wrapper's view name in step if ViewName was changed after the wrapper was
            // built.
            if (viewPort.ViewName != ViewName)
            {
                viewPort.UpdateViewName(ViewName);
            }
            return viewPort;
        }
    }

    /// <summary>
    /// Default tile: 400x300 video, DPI 1.0, no border, ratio-fit panel, auto tile config.
    /// </summary>
    private VideoTileSize _videoTileSize = new VideoTileSize(videoTileConfig: VideoTileConfigHelper.GetVideoTileConfigByType(Common.Enums.VideoTileSizeType.Auto), borderThickness: 0,videoWidth: 400,videoHeight: 300,dpiValue: 1.0f,videoTileType:Common.Enums.VideoTileType.Panel,videoTileDisplayType: Common.Enums.VideoTileDisplayType.RatioFit);

    public void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size)
    {
        var logInfo = new LogTransInfo(logTransInfo);
        LogInfo($"size:{size}", logInfo);
        // Passes only the width and height on to the controller.
        ViewModelController?.setActiveCellSize(size.Width, size.Height);
    }

    /// <summary>
    /// Raised after visibility, position, size or viewport updates so listeners can relayout.
    /// </summary>
    public event EventHandler OnThumbnailViewChanged;

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
        // ViewModelController is dereferenced directly, so it must be set before init.
        ViewModelController.OnIsVisibleUpdated += OnIsVisibleUpdated;
        ViewModelController.OnPosition += OnPositionUpdated;
        ViewModelController.OnSize += OnSizeUpdated;
        ViewModelController.OnThumbnailViewPort += OnThumbnailViewPortUpdated;

        WindowManager.Instance.MonitorChanged += OnMonitorChanged;

        VisibleParticipantsService.Instance.OnNotifyReport += OnNotifyReportParticipants;
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Mirrors every subscription made in OnInit; the child wrapper is cleaned after that, and
        // base.OnClean runs last.
        VisibleParticipantsService.Instance.OnNotifyReport -= OnNotifyReportParticipants;

        ViewModelController.OnIsVisibleUpdated -= OnIsVisibleUpdated;
        ViewModelController.OnPosition -= OnPositionUpdated;
        ViewModelController.OnSize -= OnSizeUpdated;
        ViewModelController.OnThumbnailViewPort -= OnThumbnailViewPortUpdated;

        WindowManager.Instance.MonitorChanged -= OnMonitorChanged;
        if (viewPort != null)
        {
            viewPort.Clean(logTransInfo);
            viewPort = null;
        }

        if (thumbnailViewPort != null)
        {
            thumbnailViewPort = null;
        }

        base.OnClean(logTransInfo);
    }

    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        base.OnBindDisplayInfo(logTransInfo, deviceId);

        // Only an existing wrapper is rebound here; one built later gets DeviceId inside the
        // ViewPort getter.
        viewPort?.BindDisplayInfo(logTransInfo, deviceId);
    }


    /// <summary>
    /// Virtual so a derived class can supply its own wrapper type.
    /// </summary>
    protected virtual ThumbnailViewPortViewModel CreateThumbnailViewPortViewModel(
        IViewPortViewModel viewModel, ViewType viewType)
    {
        return new ThumbnailViewPortViewModel(viewModel, viewType);
    }


    public void UpdateParticipant(
        LogTransInfo logTransInfo, 
        IViewPortViewModel viewPort,
        bool needCheckMultipleMonitor=false)
    {
        var logInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", logInfo);

        // On multiple monitors with the check requested, the passed viewport is ignored and the
        // getter refetches from the controller.
        if (needCheckMultipleMonitor && WindowManager.Instance.IsMultipleMonitor)
        {
            thumbnailViewPort = null;
        }
        else
        {
            thumbnailViewPort = viewPort;
        }

        // ViewPort is notified first so a binding can rebuild the wrapper before visibility and
        // size are re-read.
        OnPropertyChanged(nameof(ViewPort));
        Position = ViewModelController?.getPosition().ToString();
        OnPropertyChanged(nameof(IsVisible));
        OnPropertyChanged(nameof(Size));

        // The report reads the viewPort field, so it reflects the wrapper last built by the
        // getter.
        ReportToVisibleParticipantsService(logInfo);

        LogInfo($"End,participant value:{ViewPort}, isvisible:{IsVisible}, position:{Position}", logInfo);
    }

    private void ReportToVisibleParticipantsService(LogTransInfo logTransInfo)
    {
        var logInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", logInfo);

        if (!VisibleSegmentType.HasValue || !DisplayViewType.HasValue || string.IsNullOrEmpty(DeviceId))
        {
            LogInfo("[VisibleParticipantsService] Skipped reporting due to missing configuration", logInfo);
            return;
        }

        // A model id of 0 counts as no participant: a visible thumbnail with id 0 still sends an
        // empty list.
        var modelId = viewPort?.ModelId ?? 0;
        if (viewPort != null && ViewModelController?.getIsVisible() == true && modelId != 0)
        {
            // Reports the single shown participant for this device, view type and segment.
            VisibleParticipantsService.Instance.UpdateVisibleParticipants(DeviceId, DisplayViewType.Value, VisibleSegmentType.Value, new[] { modelId });
            LogInfo($"[VisibleParticipantsService] Reported thumbnail {modelId} for {VisibleSegmentType.Value}", logInfo);
        }
        else
        {
            // An empty array clears this segment's entry rather than leaving a stale participant.
            VisibleParticipantsService.Instance.UpdateVisibleParticipants(DeviceId, DisplayViewType.Value, VisibleSegmentType.Value, Array.Empty<long>());
            LogInfo($"[VisibleParticipantsService] Cleared thumbnail for {VisibleSegmentType.Value}", logInfo);
        }
    }

    /// <summary>
    /// The service requests a fresh report, and this sends the current state again.
    /// </summary>
    private void OnNotifyReportParticipants(object sender, TransEntity<string> e)
    {
        var logInfo = new LogTransInfo(e.LogTransInfo);
        // Reading ViewPort for the log can itself build a wrapper and report.
        LogInfo($"Start,DisplayName={ViewPort?.DisplayName4Log ?? "Unknow"}", logInfo);

        ReportToVisibleParticipantsService(logInfo);

        LogInfo("End", logInfo);
    }

    private void OnIsVisibleUpdated(bool isVisible)
    {
        var logInfo = new LogTransInfo();
        LogInfo($"Start,DisplayName={ViewPort?.DisplayName4Log ?? "Unknow"},isVisible={isVisible}", logInfo);
        OnPropertyChanged(nameof(Size));
        OnPropertyChanged(nameof(IsVisible));

        // A hidden thumbnail gets position NONE, while a visible one takes the controller's
        // current position.
        if (!isVisible)
        {
            Position = EIconPosition.NONE.ToString();
        }
        else
        {
            Position = ViewModelController?.getPosition().ToString();
        }

        ReportToVisibleParticipantsService(logInfo);

        OnThumbnailViewChanged?.Invoke(this, EventArgs.Empty);
        LogInfo($"End,DisplayName={ViewPort?.DisplayName4Log ?? "Unknow"},Sink={isVisible},Source={IsVisible}", logInfo);
    }

    private void OnPositionUpdated(EIconPosition position)
    {
        // Position changes are ignored while hidden, so Position keeps the NONE set by
        // OnIsVisibleUpdated.
        if (!IsVisible)
        {
            LogWarn($"Return,IsVisible:{IsVisible}");
            return;
        }

        var logInfo = new LogTransInfo();
        var info = $"DisplayName={ViewPort?.DisplayName4Log ?? "Unknow"},position={position}";
        LogInfo($"Start,{info}", logInfo);
        Position = position.ToString();
        OnThumbnailViewChanged?.Invoke(this, EventArgs.Empty);
        LogInfo($"End,{info}", logInfo);
    }

    private void OnSizeUpdated(EIconSize size)
    {
        // Size changes are likewise ignored while hidden; Size is re-read when visibility returns.
        if (!IsVisible)
        {
            LogWarn($"Return,IsVisible:{IsVisible}");
            return;
        }

        var logInfo = new LogTransInfo();
        var info = $"DisplayName={ViewPort?.DisplayName4Log ?? "Unknow"},size={size}";
        LogInfo($"Start,{info}", logInfo);
        OnPropertyChanged(nameof(Size));
        OnThumbnailViewChanged?.Invoke(this, EventArgs.Empty);
        LogInfo($"End,{info}", logInfo);
    }

    private void OnThumbnailViewPortUpdated(IViewPortViewModel vewPortViewModel)
    {
        var info = $"Sink={vewPortViewModel.GetLogInfo()},Source={ViewPort?.DisplayName4Log ?? "Unknow"}";
        LogTransInfo logInfo = new LogTransInfo();
        LogInfo($"Start,{info}");
        // Takes the new controller viewport directly, without the multiple-monitor check.
        UpdateParticipant(logInfo,vewPortViewModel);
        OnThumbnailViewChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnMonitorChanged(object sender, EventArgs e)
    {
        LogTransInfo logInfo = new LogTransInfo();
        LogInfo("Start,Update ViewPort",logInfo);
        // After a monitor change, all four bound properties are re-raised so bindings re-read
        // them, including the ViewPort getter.
        OnPropertyChanged(nameof(ViewPort));
        OnPropertyChanged(nameof(Position));
        OnPropertyChanged(nameof(IsVisible));
        OnPropertyChanged(nameof(Size));
        LogInfo("End,Update ViewPort",logInfo);
    }

}
