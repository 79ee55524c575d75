/*
 * Plain toggle entry, without a description line, for hiding the host name in private meetings. It
 * declares the NetworkAndPasscode verify mode and adds no init or default steps.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;

namespace RoomsHost.ViewModels.Settings.General
{
    public class SettingsPrivateMeetingsHideHostName : RoomsSettingsToggleEntity
    {
        public override I18NKeys TipsI18NKey => I18NKeys.TouchSettingsTabGeneralItemHideHostName;

        public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.NetworkAndPasscode;

        public override string AutomationKey => "PrivateMeetingsHideHostName";

        protected override void OnUserChangedState(bool isChecked)
        {

        }
    }
}
