/*
 * Builds the General settings tab. On the home screen the tab holds a single welcome-prompt
 * toggle, and InitInMeetingSettings adds no entries, so the tab has nothing of its own during a
 * meeting.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.ViewModels.Settings.General;

namespace RoomsHost.ViewModels.Settings.General
{
    public class SettingsGeneral : BaseSettingsTabItemEntity
    {
        public override string IconImage => "IconSettingsGeneral";

        public override I18NKeys I18NKey => I18NKeys.TouchSettingsTabHeaderGeneral;

        public override string AutomationKey => "General";

        protected override void InitHomeSettings()
        {
            AddItem(new SettingsWelcomePrompt());
        }

        protected override void InitInMeetingSettings()
        {
        }
    }
}
