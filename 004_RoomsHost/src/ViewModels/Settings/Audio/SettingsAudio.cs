/*
 * Builds the Audio settings tab, which holds a microphone entry and a speaker entry both on the
 * home screen and during a meeting. Each init method creates its own new entries through AddItem,
 * so the two screens do not share entry instances.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.ViewModels.Settings.Audio;
using RoomsHost.ViewModels.Settings.General;

namespace RoomsHost.ViewModels.Settings.Audio
{
    public class SettingsAudio : BaseSettingsTabItemEntity
    {
        public override string IconImage => "IconSettingsAudio";

        public override string AutomationKey => "Audio";

        public override I18NKeys I18NKey => I18NKeys.TouchSettingsTabHeaderAudio;

        protected override void InitHomeSettings()
        {
            AddItem(new SettingsMicConfig());
            AddItem(new SettingsSpeakerConfig());
        }

        protected override void InitInMeetingSettings()
        {
            AddItem(new SettingsMicConfig());
            AddItem(new SettingsSpeakerConfig());
        }
    }
}
