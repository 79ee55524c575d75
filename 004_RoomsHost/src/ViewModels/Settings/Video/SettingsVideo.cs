/*
 * Builds the Video tab, which holds one camera device entry both on the home screen and during a
 * meeting. Each init method creates its own SettingsCameraConfig instance.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;

namespace RoomsHost.ViewModels.Settings.Video
{
    public class SettingsVideo : BaseSettingsTabItemEntity
    {
        public override string IconImage => "IconSettingsVideo";

        public override string AutomationKey => "Video";

        public override I18NKeys I18NKey => I18NKeys.TouchSettingsTabHeaderVideo;

        protected override void InitHomeSettings()
        {
            AddItem(new SettingsCameraConfig());
        }

        protected override void InitInMeetingSettings()
        {
            AddItem(new SettingsCameraConfig());
        }
    }
}
