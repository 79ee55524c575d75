/*
 * Top-level list of settings tabs. On the home screen it shows General and then About, while
 * during a meeting only About is added. The constructor just passes the in-meeting flag and the
 * panel on to the base list.
 */
using RoomsHost.UserControls;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.ViewModels.Settings.About;
using RoomsHost.ViewModels.Settings.Audio;
using RoomsHost.ViewModels.Settings.General;
using RoomsHost.ViewModels.Settings.Video;

namespace RoomsHost.ViewModels.Settings
{
    public class SettingsList : BaseSettingsList
    {
        public SettingsList(bool isInMeeting, TouchContainerPanel touchContainerPanel) : base(isInMeeting, touchContainerPanel)
        {

        }

        protected override void InitHomeSettings()
        {
            AddSettingsItem(new SettingsGeneral());
            AddSettingsItem(new SettingsAbout());
        }

        protected override void InitInMeetingSettings()
        {
            AddSettingsItem(new SettingsAbout());
        }
    }
}
