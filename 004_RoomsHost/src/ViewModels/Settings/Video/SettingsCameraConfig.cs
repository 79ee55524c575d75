/*
 * Camera choice entry for the Video tab. OnInit fills SourceList with four devices, with the
 * second one disabled, and then sets a preferred-device error naming that disabled device. When
 * defaults load, the first list entry becomes the selected value.
 */
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Settings.Video
{
    public class SettingsCameraConfig : RoomsSettingsDeviceConfigEntity<MediaDeviceEntity>
    {
        public override I18NKeys TipsI18NKey => I18NKeys.TouchSettingsTabVideoItemCameraDeviceTitle;

        public override I18NKeys PopupI18NKey => I18NKeys.TouchSettingsTabVideoItemCameraDevicePopup;

        public override I18NKeys? DisableItemDescI18NKey => I18NKeys.TouchSettingsTabDeviceUnavailable;

        /// <summary>
        /// nameof yields the string "SettingsCameraConfig" and follows any rename of the class.
        /// </summary>
        public override string AutomationKey => nameof(SettingsCameraConfig);

        public override SettingsTabItemContentType Type => SettingsTabItemContentType.BasicDeviceConfig;

        public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.NetworkAndPasscode;

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);

            this.SourceList.Add(new MediaDeviceEntity() { DisplayName = "TestDevice1" });
            this.SourceList.Add(new MediaDeviceEntity() { DisplayName = "TestDevice2", IsEnabled = false });
            this.SourceList.Add(new MediaDeviceEntity() { DisplayName = "TestDevice3" });
            this.SourceList.Add(new MediaDeviceEntity() { DisplayName = "TestDevice4" });
            // Called after the list is filled, which is the reverse of the microphone entry, where
            // the error is set first.
            this.SetErrorMessage(I18NKeys.TouchSettingsTabVideoItemCameraDevicePreferredNotAvailable, "TestDevice2");
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            base.OnClean(logTransInfo);
        }

        protected override void OnLoadDefaultValues(LogTransInfo logTransInfo)
        {
            base.OnLoadDefaultValues(logTransInfo);
            // Taking index 0 depends on OnInit having filled SourceList first. Here that selects
            // TestDevice1, which is the first entry and is enabled.
            var deviceEntity = this.SourceList[0];
            this.SetDefaultValue(deviceEntity);
        }

        protected override void OnUserChangedState(MediaDeviceEntity deviceEntity)
        {
          
        }
    }
}
