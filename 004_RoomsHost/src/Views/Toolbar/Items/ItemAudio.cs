/*
 * Drives the audio mute button, where IsChecked means muted and shows the Unmute caption and icon.
 * The checked state is not bound by name. It is pushed in by the view model's OnAudioMuteStatus
 * event or by ChangeStatus. OnClick publishes a mute command and sends the view model the opposite
 * of the current state.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Toolbar;
using System.Linq.Expressions;
using System.Windows;

namespace RoomsHost.Views.Toolbar.Items
{
    public class ItemAudio : ItemAbstractIconTextToggleable<TemplateItemIconTextToggleButton, ToolbarViewModel>
    {
        public override I18NKeys I18NKey => I18NKeys.ToolbarItemTextMute;

        public override DrawingImageResourceKey IconImageSource => DrawingImageResourceKey.MuteDrawingImage;

        public override I18NKeys I18NKeyChecked => I18NKeys.ToolbarItemTextUnmute;

        public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.UnmuteDrawingImage;

        /// <summary>
        /// Empty, so the base class clears any IsChecked binding and the state comes only from the
        /// event handler and ChangeStatus.
        /// </summary>
        public override string IsCheckedBindingName => "";

        public override string IsEnabledBindingName => "MicDeviceConnectStatus";

        public override string IsLockedBindingName => "AudioDisableMuteStatus";

        public ItemAudio(int index) : base(index)
        {
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();

            if (ViewModel != null)
            {
                // Removing before adding keeps a single subscription when the same view model is
                // assigned again.
                ViewModel.OnAudioMuteStatus -= ViewModel_OnAudioMuteStatus;
                ViewModel.OnAudioMuteStatus += ViewModel_OnAudioMuteStatus;
            }
        }

        public override void Dispose()
        {
            // Detaches the mute-status handler so the view model no longer updates this item after
            // disposal.
            base.Dispose();

            if (ViewModel != null)
            {
                ViewModel.OnAudioMuteStatus -= ViewModel_OnAudioMuteStatus;
            }
        }

        private void ViewModel_OnAudioMuteStatus(bool audioMuteStatus)
        {
            IsChecked = audioMuteStatus;
        }

        public override void OnClick()
        {
            Log.Instance.Debug("[Toolbar] Tap audio button.");
            base.OnClick();

            // Checked means currently muted, so a click requests unmute (false) and unchecked
            // requests mute (true). IsChecked itself is left unchanged here.
            if (IsChecked)
            {
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.CmdInMeetingItemAudioMute, false));
                ViewModel?.setAudioMuteStatus(false);

                //埋点
                DataTracking.Toolbar.Unmute();
            }
            else
            {
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.CmdInMeetingItemAudioMute, true));
                ViewModel?.setAudioMuteStatus(true);

                //埋点
                DataTracking.Toolbar.Mute();
            }

            Log.Instance.Debug("[Toolbar] Change audio status command sended.");
        }

        public void ChangeStatus(bool isMute)
        {
            IsChecked = isMute;
        }
    }
}
