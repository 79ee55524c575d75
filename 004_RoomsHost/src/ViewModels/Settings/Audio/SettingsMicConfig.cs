/*
 * Microphone choice entry for the settings tab. OnInit sets a preferred-device error naming the
 * second device, then fills the SourceList with four devices and marks that second one disabled.
 * Loading defaults selects the first list entry. The slider value and slider text are bindable
 * properties, and both raise change notice through OnPropertyChanged.
 */
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Settings.Audio
{
    public class SettingsMicConfig : RoomsSettingsDeviceConfigEntity<MediaDeviceEntity>
    {
        public override I18NKeys TipsI18NKey => I18NKeys.TouchSettingsTabAudioItemMicDeviceTitle;

        public override I18NKeys PopupI18NKey => I18NKeys.TouchSettingsTabAudioItemMicDevicePopup;

        public override I18NKeys? DisableItemDescI18NKey => I18NKeys.TouchSettingsTabDeviceUnavailable;

        public override string AutomationKey => "SettingsCameraConfig";

        public override SettingsTabItemContentType Type => SettingsTabItemContentType.MicDeviceConfig;

        public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.NetworkAndPasscode;

        private double _sliderValue = 0;
        public double SliderValue
        {
            get => this._sliderValue;
            set => OnPropertyChanged(ref this._sliderValue, value);
        }

        /// <summary>
        /// The setter is private, so only this class can change the label, while SliderValue can be
        /// set from outside.
        /// </summary>
        private string _sliderText = "99%";
        public string SliderText
        {
            get => this._sliderText;
            private set => OnPropertyChanged(ref this._sliderText, value);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // The error is set before the list is filled, and the name it passes matches the
            // disabled entry added below.
            this.SetErrorMessage(I18NKeys.TouchSettingsTabAudioItemMicDevicePreferredNotAvailable, "TestDevice2");

            this.SourceList.Add(new MediaDeviceEntity() { DisplayName = "TestDevice1" });
            this.SourceList.Add(new MediaDeviceEntity() { DisplayName = "TestDevice2", IsEnabled = false });
            this.SourceList.Add(new MediaDeviceEntity() { DisplayName = "TestDevice3" });
            this.SourceList.Add(new MediaDeviceEntity() { DisplayName = "TestDevice4" });
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            base.OnClean(logTransInfo);
        }

        protected override void OnLoadDefaultValues(LogTransInfo logTransInfo)
        {
            base.OnLoadDefaultValues(logTransInfo);
            // Index 0 relies on OnInit having run first, since an empty SourceList has no element
            // 0. Here it picks TestDevice1, which is the first entry and is enabled.
            var deviceEntity = this.SourceList[0];
            this.SetDefaultValue(deviceEntity);
        }

        protected override void OnUserChangedState(MediaDeviceEntity deviceEntity)
        {
                 
        }
    }
}
