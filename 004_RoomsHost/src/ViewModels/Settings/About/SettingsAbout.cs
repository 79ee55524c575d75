/*
 * Builds the About tab of settings. The home and in-meeting variants add the same items in the
 * same order: host version, controller version, privacy policy, then feedback.
 */
using RoomsHost.I18N;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls.Settings.Entity;

namespace RoomsHost.ViewModels.Settings.About;

public class SettingsAbout : BaseSettingsTabItemEntity
{
    public override string IconImage => "IconSettingsAbout";

    public override string AutomationKey => "About";

    public override I18NKeys I18NKey => I18NKeys.TouchSettingsTabHeaderAbout;

    protected override void InitHomeSettings()
    {
        AddItem(new SettingsVersionHost());
        AddItem(new SettingsVersionController());
        AddItem(new SettingsPrivacyPolicy());
        AddSettingsSeedFeedback();
    }

    protected override void InitInMeetingSettings()
    {
        AddItem(new SettingsVersionHost());
        AddItem(new SettingsVersionController());
        AddItem(new SettingsPrivacyPolicy());
        AddSettingsSeedFeedback();
    }

    protected void AddSettingsSeedFeedback()
    {
        // The feedback entry is added only when the brand service reports support; otherwise
        // nothing is added and a warning is logged.
        if (DynamicBrandService.IsSupportFeedback())
        {
            AddItem(new SettingsSeedFeedback());
            return;
        }
        LogWarn("Not Support Feedback");
    }
}
