/*
 * Camera toggle where checked means video is muted. Unchecked shows the On icon with "stop video",
 * and checked shows the Off icon with "start video". Enablement and locking bind to the view
 * model's device-connection and disable-mute properties. Mute-status events from the view model
 * and calls to ChangeStatus set IsChecked directly. A tap publishes an OnVideoMuteAction event and
 * asks the view model for the opposite state.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Toolbar;
using System.Windows;

namespace RoomsHost.Views.Toolbar.Items;

/// <summary>
/// 视频按钮
/// </summary>
public class ItemVideo : ItemAbstractIconTextToggleable<TemplateItemIconTextToggleButton, ToolbarViewModel>
{
    public override DrawingImageResourceKey IconImageSource => DrawingImageResourceKey.On;
    public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.Off;

    public override I18NKeys I18NKey => I18NKeys.ToolbarItemTextStopVideo;
    public override I18NKeys I18NKeyChecked => I18NKeys.ToolbarItemTextStartVideo;

    public override string IsCheckedBindingName => "";

    /// <summary>
    /// The button is enabled only while the view model reports a connected video device.
    /// </summary>
    public override string IsEnabledBindingName => nameof(ViewModel.VideoDeviceConnectStatus);
    /// <summary>
    /// Binds the locked state to the view model's disable-mute status.
    /// </summary>
    public override string IsLockedBindingName => nameof(ViewModel.VideoDisableMuteStatus);

    public ItemVideo(int index) : base(index)
    {
    }

    protected override void OnViewModelChanged()
    {
        base.OnViewModelChanged();

        if (ViewModel != null)
        {
            // Unsubscribing first keeps repeated view-model changes from attaching the handler
            // twice.
            ViewModel.OnVideoMuteStatus -= ViewModel_OnVideoMuteStatus;
            ViewModel.OnVideoMuteStatus += ViewModel_OnVideoMuteStatus;
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        if (ViewModel != null)
        {
            ViewModel.OnVideoMuteStatus -= ViewModel_OnVideoMuteStatus;
        }
    }

    // 静音接口监听状态变化
    private void ViewModel_OnVideoMuteStatus(bool videoMuteStatus)
    {
        // The reported status is the source of truth for the checked look.
        IsChecked = videoMuteStatus;
    }

    public override void OnClick()
    {
        Utils.Logger.Log.Instance.Debug("[Toolbar] Tap video button.");

        base.OnClick();
        // OnClick does not change IsChecked itself; checked means the video is muted, so a tap
        // while checked turns video on.
        if (IsChecked)
        {
            // The event is published before the view model is told, both with false, meaning
            // unmute.
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnVideoMuteAction, false), nameof(OnClick));
            ViewModel?.setVideoMuteStatus(false);

            DataTracking.Toolbar.VideoOn();
        }
        else
        {
            // Same order as above, with true to mute.
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnVideoMuteAction, true), nameof(OnClick));
            ViewModel?.setVideoMuteStatus(true);

            DataTracking.Toolbar.VideoOff();
        }
        Utils.Logger.Log.Instance.Debug("[Toolbar] Change video status command sended.");

    }

    /// <summary>
    /// 修改视频状态
    /// </summary>
    /// <param name="isMute"></param>
    public void ChangeStatus(bool isMute)
    {
        // Sets the visual state only; unlike OnClick, it publishes no event and does not call the
        // view model.
        IsChecked = isMute;
    }
}
