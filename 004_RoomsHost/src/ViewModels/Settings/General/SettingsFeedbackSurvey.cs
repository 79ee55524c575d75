/*
 * Toggle entry with a description for the feedback survey, declared with the NetworkAndPasscode
 * verify mode. Its init and clean overrides only call the base entity. The one step it adds is
 * turning the toggle on when defaults are loaded.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Settings.General
{
    public class SettingsFeedbackSurvey : RoomsSettingsToggleWithDescEntity
    {
        public override I18NKeys TipsI18NKey => I18NKeys.TouchSettingsTabGeneralItemFeedbackSurveyTips;

        public override I18NKeys DescI18NKey => I18NKeys.TouchSettingsTabGeneralItemFeedbackSurveyDesc;

        public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.NetworkAndPasscode;

        public override string AutomationKey => "FeedbackSurvey";

        protected override void OnUserChangedState(bool isChecked)
        {
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
        }

        protected override void OnLoadDefaultValues(LogTransInfo logTransInfo)
        {
            base.OnLoadDefaultValues(logTransInfo);
            // The default is a fixed true and is not read from any stored setting, so every load
            // of defaults shows the toggle on.
            this.SetDefaultValue(true);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            base.OnClean(logTransInfo);
        }
    }
}
