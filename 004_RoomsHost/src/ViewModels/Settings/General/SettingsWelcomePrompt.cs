/*
 * Welcome-prompt toggle kept in step with SettingsContoller.SettingsViewModel in both directions.
 * Defaults are read from the view model. User changes are written back to it and reported to
 * tracking. Updates raised by the view model reach the toggle through OnUpdateWelcomePrompt. The
 * subscription made in OnInit is removed in OnClean, so those two calls must come in pairs.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.Utils;
using DranoNex.ViewModels;

namespace RoomsHost.ViewModels.Settings.General
{
    public class SettingsWelcomePrompt : RoomsSettingsToggleWithDescEntity
    {
        public override I18NKeys TipsI18NKey => I18NKeys.TouchSettingsTabGeneralItemWelcomePromptTips;

        public override I18NKeys DescI18NKey => I18NKeys.TouchSettingsTabGeneralItemWelcomePromptDesc;

        public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.NetworkAndPasscode;

        public override string AutomationKey => "WelcomePrompt";

        protected override void OnUserChangedState(bool isChecked)
        {
            SettingsContoller.SettingsViewModel.setWelcomePrompt(isChecked);
            SettingsTracking.ToggleWelcomeMessage(isChecked);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // Without the matching removal in OnClean, the view model's event would keep a
            // reference to this entry and keep pushing updates into it.
            SettingsContoller.SettingsViewModel.OnUpdateWelcomePrompt += this.OnUpdateWelcomePrompt;
        }

        protected override void OnLoadDefaultValues(LogTransInfo logTransInfo)
        {
            base.OnLoadDefaultValues(logTransInfo);
            bool isOn = SettingsContoller.SettingsViewModel.getWelcomePrompt();
            this.SetDefaultValue(isOn);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            SettingsContoller.SettingsViewModel.OnUpdateWelcomePrompt -= this.OnUpdateWelcomePrompt;
            base.OnClean(logTransInfo);
        }

        private void OnUpdateWelcomePrompt(bool isOn)
        {
            this.UpdateCheckedState(isOn);
        }

    }
}
