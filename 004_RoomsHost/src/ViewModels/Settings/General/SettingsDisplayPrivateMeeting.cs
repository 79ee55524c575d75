/*
 * Toggle entry with a description, whose texts come from the display-private-meeting tips and
 * description keys. It declares the NetworkAndPasscode verify mode and adds no init, default or
 * cleanup steps of its own, so the base entity's handling applies.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;

namespace RoomsHost.ViewModels.Settings.General
{
    public class SettingsDisplayPrivateMeeting : RoomsSettingsToggleWithDescEntity
    {
        public override I18NKeys TipsI18NKey => I18NKeys.TouchSettingsTabGeneralItemDisplayPrivateMeetingTips;

        public override I18NKeys DescI18NKey => I18NKeys.TouchSettingsTabGeneralItemDisplayPrivateMeetingDesc;

        public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.NetworkAndPasscode;

        public override string AutomationKey => "DisplayPrivateMeeting";

        protected override void OnUserChangedState(bool isChecked)
        {

        }
    }
}
