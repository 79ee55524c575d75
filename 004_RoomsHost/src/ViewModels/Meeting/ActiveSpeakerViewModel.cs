/*
 * Keeps an active-speaker layout in step with the view model controller: a main video viewport
 * plus a thumbnail created on first use. OnInit subscribes to the controller's active-viewport
 * event, to feedback-status room events and to the visible-participants service, and OnClean
 * removes those subscriptions and cleans the thumbnail. On each active-viewport change,
 * UpdateActiveViewPort picks the main viewport and fills the thumbnail. It then moves the main
 * reactions margin clear of the thumbnail and reports the main participant's model id to the
 * visible-participants service under this DeviceId.
 */
using System;
using System.Linq;

using RoomsHost.Utils;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.Common.UIControllers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Extensions;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Utils.Logger;
using RoomsHost.Service.VisibleParticipants;

namespace RoomsHost.ViewModels.Meeting;

public class ActiveSpeakerViewModel : ViewModelBase<UIActiveSpeakerViewModel> , IVideoCellBoundsHandler
{
    /// <summary>
    /// Wrapper around the controller's active viewport; null until the first UpdateActiveViewPort
    /// call, and replaced only when the wrapped source changes.
    /// </summary>
    private VideoViewPortViewModel activeViewPort;
    private ThumbnailViewModel thumbnail;
    /// <summary>
    /// Viewport handed to the thumbnail: the local viewport when someone else is in the main view,
    /// otherwise null.
    /// </summary>
    private IViewPortViewModel? thumbnailViewPortViewModel;

    public VideoViewPortViewModel ActiveViewPort
    {
        get
        {
            return activeViewPort;
        }
    }   

    public ThumbnailViewModel Thumbnail
    {
        get
        {
            // If the controller returns no thumbnail, the field stays null and this getter returns
            // null, so the next read tries again.
            if(thumbnail == null)
            {
                LogTransInfo logTransInfo = new LogTransInfo();
                LogInfo("Start", logTransInfo, "Thumbnail");
                var iThumbnail = ViewModelController.getThumbnail();
                if (iThumbnail != null)
                {
                    thumbnail = new ThumbnailViewModel(iThumbnail);
                    thumbnail.ViewName = ViewType.Meeting_ActiveSpeaker_Thumbnail;
                    thumbnail.VisibleSegmentType = VisibleSegmentType.Thumbnail;
                    thumbnail.DisplayViewType = DisplayViewType.ActiveSpeaker;
                    // Removing before adding keeps exactly one subscription for this handler.
                    thumbnail.OnThumbnailViewChanged -= Thumbnail_OnThumbnailViewChanged;
                    thumbnail.OnThumbnailViewChanged += Thumbnail_OnThumbnailViewChanged;
                    Log.Instance.Info("ResetRaiseHandLocaltion from Thumbnail", "Thumbnail");
                    // Runs after the field is assigned, so ResetRaiseHandLocaltion sees the new
                    // thumbnail; it still does nothing while activeViewPort is null.
                    ResetRaiseHandLocaltion(logTransInfo);
                }
                LogInfo("End", logTransInfo, "Thumbnail");
            }
            return thumbnail;
        }
    }

    /// <summary>
    /// Only the size is forwarded to the controller as the active cell size; isMultiple is logged
    /// and otherwise unused.
    /// </summary>
    public void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size)
    {
        LogTransInfo logTransInfo2 = new LogTransInfo(logTransInfo);

        if (ViewModelController == null)
        {
            LogInfo("Return,ViewModelController is null", logTransInfo2, "SetVideoCellBounds");
            return;
        }
        ViewModelController.setActiveCellSize(size.Width, size.Height);
        LogInfo($"isMultiple={isMultiple},size={size}", logTransInfo2, "SetVideoCellBounds");
    }

    private void ViewModeHandler(object sender, Event.RoomsEvent e)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo, "ViewModeHandler");

        // Handled only when there are exactly three arguments: viewport type (int), feedback type
        // and feeling (string). The direct casts throw if an argument has another type.
        if (e.EventType == Event.RoomsEventType.OnFeedbackStatus && e.Arguments != null && e.Arguments.Count() == 3)
        {
            int viewportType = (int)e.Arguments[0];
            EFeedbackType feedbackType = (EFeedbackType)e.Arguments[1];
            string feelingType = (string)e.Arguments[2];

            // Zero targets the main viewport; any other value, such as 1, targets the thumbnail's
            // viewport.
            if (viewportType == 0)
            {
                // Main
                activeViewPort?.ViewPortParticipant?.ReactionsViewModel.UpdateReactionFeedback(logTransInfo, feedbackType);
                activeViewPort?.ViewPortParticipant?.ReactionsViewModel.UpdateReactionFeeling(logTransInfo, feelingType);
            }
            else
            {
                // Thumbnail
                thumbnail?.ViewPort?.ViewPortParticipant?.ReactionsViewModel.UpdateReactionFeedback(logTransInfo, feedbackType);
                thumbnail?.ViewPort?.ViewPortParticipant?.ReactionsViewModel.UpdateReactionFeeling(logTransInfo, feelingType);
            }
        }
        LogInfo("End", logTransInfo, "ViewModeHandler");
    }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
        ViewModelController.OnActiveViewPort += OnActiveViewPortUpdated;
        Event.RoomsEventManager.AddHandler(this, Event.RoomsEventType.OnFeedbackStatus, ViewModeHandler);
        VisibleParticipantsService.Instance.OnNotifyReport += OnNotifyReportParticipants;
        // Resets this device's display in the service when the view starts.
        VisibleParticipantsService.Instance.ResetDisplay(logTransInfo, DeviceId);
    }

    private void OnNotifyReportParticipants(object sender, RoomsHost.Common.Models.TransEntity<string> e)
    {
        // Reports the current wrapper's model id; with no active viewport this is 0, which clears
        // the main list.
        ReportVisibleParticipantsToService(e.LogTransInfo, activeViewPort?.ModelId ?? 0);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        VisibleParticipantsService.Instance.OnNotifyReport -= OnNotifyReportParticipants;
        // Removes every room-event handler registered for this instance, including
        // ViewModeHandler.
        Event.RoomsEventManager.RemoveHandler(this);
        ViewModelController.OnActiveViewPort -= OnActiveViewPortUpdated;
        // After cleanup the field is null, so a later read of Thumbnail would build a new one.
        if (thumbnail != null)
        {
            thumbnail.OnThumbnailViewChanged -= Thumbnail_OnThumbnailViewChanged;
            thumbnail.Clean(logTransInfo);
            thumbnail = null;
        }
        base.OnClean(logTransInfo);
    }

    private void Thumbnail_OnThumbnailViewChanged(object sender, EventArgs e)
    {
        var logTransInfo = new LogTransInfo();
        LogInfo("Start,ResetRaiseHandLocaltion from Thumbnail_OnThumbnailViewChanged\"", logTransInfo, "Thumbnail_OnThumbnailViewChanged");
        ResetRaiseHandLocaltion(logTransInfo);
        LogInfo("End", logTransInfo, "Thumbnail_OnThumbnailViewChanged");
    }

    private void ResetRaiseHandLocaltion(LogTransInfo logTransInfo)
    {
        LogTransInfo logTransInfo2 = new LogTransInfo(logTransInfo);
        LogInfo("Start", logTransInfo2, "ResetRaiseHandLocaltion");
        var thumbnailViewModel = thumbnail;
        // Both the thumbnail and the main wrapper must exist; before the first viewport update
        // this logs and returns.
        if (thumbnailViewModel != null && activeViewPort != null)
        {
            activeViewPort.UpdateViewName(ViewType.Meeting_ActiveSpeaker_Main);
            LogInfo($"ResetRaiseHandLocaltion thumbnailViewModel.IsVisible:{thumbnailViewModel.IsVisible} thumbnailViewModel.Position:{thumbnailViewModel.Position} thumbnailViewModel.Size:{thumbnailViewModel.Size}", logTransInfo2, "ResetRaiseHandLocaltion");
            // The main participant's reactions use the thumbnail's size, visibility and position
            // to set a top margin that avoids the thumbnail.
            activeViewPort?.ViewPortParticipant?.ReactionsViewModel.UpdateSpeakerSpecialMarginTop(logTransInfo2, thumbnail.Size, thumbnailViewModel.IsVisible, thumbnailViewModel.Position);
            LogInfo("End", logTransInfo2, "ResetRaiseHandLocaltion");
        }
        else
        {
            LogInfo("Return", logTransInfo2, "ResetRaiseHandLocaltion");
        }
    }

    private void UpdateActiveViewPort(LogTransInfo logTransInfo, IViewPortViewModel viewport)
    {
        var logTransInfo1 = new LogTransInfo(logTransInfo);
        LogInfo("Start", logTransInfo1, "UpdateActiveViewPort");
        // This local shadows the field; the field is reached through this.activeViewPort below.
        var activeViewPort = ViewModelController.getActiveViewPort();
        LogInfo("Sink ViewPortViewModel:" + viewport?.GetLogInfo() + ", getActiveViewPort:" + activeViewPort?.GetLogInfo(), logTransInfo1, "UpdateActiveViewPort");
        if (activeViewPort == null)
        {
            activeViewPort = ViewModelController.getLocalViewPortViewModel();
            LogInfo("ActiveViewPort is null, use localViewPortViewModel instead.", logTransInfo1, "UpdateActiveViewPort");
        }
        // A missing viewport or participant counts as the local user (?? true), so the thumbnail
        // is then emptied.
        if (activeViewPort?.getViewPortParticiant()?.isMe() ?? true)
        {
            thumbnailViewPortViewModel = null;
            LogInfo("ActiveViewPort is Me, thumbnailViewPortViewModel is null.", logTransInfo1, "UpdateActiveViewPort");
        }
        else
        {
            thumbnailViewPortViewModel = ViewModelController.getLocalViewPortViewModel();
            LogInfo($"ActiveViewPort is not Me, thumbnailViewPortViewModel is localViewPortViewModel:{thumbnailViewPortViewModel?.GetHashCode()}.", logTransInfo1, "UpdateActiveViewPort");
        }
        // Reading Thumbnail here creates it on first use, so the thumbnail exists before the main
        // viewport is swapped whenever the controller provides one.
        Thumbnail?.UpdateParticipant(logTransInfo1, thumbnailViewPortViewModel, false);

        // A new wrapper is made only when the source differs; if the controller reports the same
        // viewport again, the existing wrapper and its state are kept.
        if (this.activeViewPort == null || !this.activeViewPort.CompareViewModelSouce(activeViewPort))
        {
            this.activeViewPort = new VideoViewPortViewModel(activeViewPort, ViewType.Meeting_ActiveSpeaker);
            LogInfo($"{this.activeViewPort?.KeyWord} new VideoViewPortViewModel. Target ViewName:{this.activeViewPort?.ViewName}", logTransInfo1, "UpdateActiveViewPort");
        }
        LogInfo("ResetRaiseHandLocaltion from ActiveSpeaker", logTransInfo1, "UpdateActiveViewPort");
        ResetRaiseHandLocaltion(logTransInfo1);
        // Raised even when the wrapper was kept, so bindings always refresh.
        this.OnPropertyChanged("ActiveViewPort");
        // Uses the controller viewport's participant id, which may be 0 when there is no
        // participant.
        ReportVisibleParticipantsToService(logTransInfo1, activeViewPort?.getViewPortParticiant()?.getModelId() ?? 0);
        LogInfo("End", logTransInfo1, "UpdateActiveViewPort");
    }

    private void ReportVisibleParticipantsToService(LogTransInfo logTransInfo, long mainModelId)
    {
        LogTransInfo logTransInfo1 = new LogTransInfo(logTransInfo);
        // Zero means no main participant, so an empty array is sent to clear the Main segment
        // instead of reporting id 0.
        if (mainModelId != 0)
        {
            VisibleParticipantsService.Instance.UpdateVisibleParticipants(
                DeviceId,
                DisplayViewType.ActiveSpeaker,
                VisibleSegmentType.Main,
                new long[] { mainModelId });
            LogInfo($"[VisibleParticipantsService] Reported main participant {mainModelId} for Main", logTransInfo1, "ReportVisibleParticipantsToService");
        }
        else
        {
            VisibleParticipantsService.Instance.UpdateVisibleParticipants(
                DeviceId,
                DisplayViewType.ActiveSpeaker,
                VisibleSegmentType.Main,
                Array.Empty<long>());
        }
    }

    /// <summary>
    /// The viewport argument is only logged here; UpdateActiveViewPort asks the controller again
    /// for the current active viewport.
    /// </summary>
    private void OnActiveViewPortUpdated(IViewPortViewModel viewport)
    {
        var logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo, "OnActiveViewPortUpdated");
        UpdateActiveViewPort(logTransInfo, viewport);
        LogInfo("End,Sink=" + viewport.GetLogInfo() + ",Source=" + (this.ActiveViewPort?.DisplayName4Log ?? "Unknow"), logTransInfo, "OnActiveViewPortUpdated");
    }
}
