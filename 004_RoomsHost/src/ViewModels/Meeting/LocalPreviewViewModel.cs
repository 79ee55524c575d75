/*
 * Drives the local camera preview for a meeting view. It also provides a layout-type comparison
 * that treats ASSIGNMENT and MIX as equivalent. The view model subscribes to camera-state events
 * from its ViewModelController during init. On start it wraps the controller's local preview
 * viewport in a LocalPreviewViewPortViewModel. Until that happens LocalPreviewViewPort is null, so
 * the public methods check for null before touching it. Start and stop calls toggle the viewport's
 * visibility and video flag before forwarding to the controller. Cleanup unsubscribes from the
 * events and stops rendering.
 */
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.UIControllers;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.ViewModels.Meeting;

public static class EMeetingLayoutTypeExtensions
{
    /// <summary>
    /// MIX compared with ASSIGNMENT returns true, as do the reverse and same-value pairs. A null
    /// layoutType skips the first branch, and the final == is false for any newLayoutType.
    /// </summary>
    public static bool IsEqual(this EHostMeetingLayoutType? layoutType, EHostMeetingLayoutType newLayoutType)
    {
        if (layoutType == EHostMeetingLayoutType.ASSIGNMENT || layoutType == EHostMeetingLayoutType.MIX)
        {
            if (newLayoutType == EHostMeetingLayoutType.ASSIGNMENT || newLayoutType == EHostMeetingLayoutType.MIX)
            {
                return true;
            }
        }
        return layoutType == newLayoutType;
    }
}
public class LocalPreviewViewModel : ViewModelBase<UILocalParticipantViewModel>
{
    private LocalPreviewViewPortViewModel _localPreviewViewPortViewModel;
    private bool _showLoading;

    public LocalPreviewViewPortViewModel LocalPreviewViewPort
    {
        get => _localPreviewViewPortViewModel;
        set => OnPropertyChanged(ref _localPreviewViewPortViewModel, value, nameof(LocalPreviewViewPort));
    }

    public bool ShowLoading
    {
        get => _showLoading;
        set => OnPropertyChanged(ref _showLoading, value, nameof(ShowLoading));
    }

    /// <summary>
    /// LOADING sets ShowLoading and the video flag to true. Every other state clears both. BROKEN
    /// additionally resets the frame-arrived state first.
    /// </summary>
    private void OnCameraState(CameraState state)
    {
        var logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);

        SetShowLoading(state == CameraState.LOADING);
        if (state == CameraState.BROKEN) LocalPreviewViewPort?.ResetFrameArrived(logTransInfo);
        LocalPreviewViewPort?.SetHasVideo(logTransInfo, state == CameraState.LOADING);

        LogInfo("End", logTransInfo);
    }

    /// <summary>
    /// Marks the viewport as having video before asking the controller to start. If the viewport is
    /// not yet created, only the controller call runs.
    /// </summary>
    public void StartLocalCammerPreview(LogTransInfo logTransInfo)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", transInfo);

        if (LocalPreviewViewPort != null)
        {
            LocalPreviewViewPort.SetHasVideo(transInfo, true);
        }

        ViewModelController?.startLocalCameraPreview();

        LogInfo("End", transInfo);
    }
    /// <summary>
    /// Resets frame-arrived, then clears the video flag, then asks the controller to stop the
    /// preview.
    /// </summary>
    public void StopLocalCameraPreview(LogTransInfo logTransInfo)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", transInfo);

        if (LocalPreviewViewPort != null)
        {
            LocalPreviewViewPort.ResetFrameArrived(transInfo);
            LocalPreviewViewPort.SetHasVideo(transInfo, false);
        }

        ViewModelController?.stopLocalCameraPreview();

        LogInfo("End", transInfo);
    }

    /// <summary>
    /// Only makes the viewport visible. Unlike StartLocalRendering, it leaves the video flag alone
    /// and makes no controller call.
    /// </summary>
    public void Show(LogTransInfo logTransInfo)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", transInfo);

        if (LocalPreviewViewPort != null)
        {
            LocalPreviewViewPort.Visibile = true;
        }

        LogInfo("End", transInfo);
    }

    public void StartLocalRendering(LogTransInfo logTransInfo)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", transInfo);

        if (LocalPreviewViewPort != null)
        {
            LocalPreviewViewPort.Visibile = true;
            LocalPreviewViewPort.SetHasVideo(transInfo, true);
        }

        LogInfo("End", transInfo);
    }

    /// <summary>
    /// Clears the video flag and hides the viewport, then calls the controller's rendering stop.
    /// OnClean also runs this.
    /// </summary>
    public void StopLocalRendering(LogTransInfo logTransInfo)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", transInfo);

        if (LocalPreviewViewPort != null)
        {
            LocalPreviewViewPort.SetHasVideo(transInfo, false);
            LocalPreviewViewPort.Visibile = false;
        }

        ViewModelController?.stopLocalCameraRendering();

        LogInfo("End", transInfo);
    }

    public void SetAudioStatus(bool ismute)
    {
        LogInfo($"Start,ismute:{ismute}");
        LocalPreviewViewPort?.SetAudioStatus(ismute);
        LogInfo($"End,ismute:{ismute}");
    }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
        ViewModelController.OnCameraState += OnCameraState;
    }

    protected override void OnStarted(LogTransInfo logTransInfo)
    {
        base.OnStarted(logTransInfo);
        var localPreviewViewPort = ViewModelController.getLocalPreviewViewPort();
        LocalPreviewViewPort = new LocalPreviewViewPortViewModel(localPreviewViewPort, ViewType.LocalPreview);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Unsubscribing before StopLocalRendering means camera-state events no longer reach
        // OnCameraState during teardown. Base cleanup runs last.
        ViewModelController.OnCameraState -= OnCameraState;
        StopLocalRendering(logTransInfo);
        base.OnClean(logTransInfo);
    }

    private void SetShowLoading(bool enable)
    {
        ShowLoading = enable;
    }

    /// <summary>
    /// Defaults to the same ViewType passed when the viewport view model is built in OnStarted.
    /// </summary>
    public ViewType ViewName { get; set; } = ViewType.LocalPreview;
}
