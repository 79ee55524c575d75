/*
 * Opens the privacy notice in a settings web view when the button is clicked, reading the link
 * from the brand service on each click.
 */
using RoomsHost.I18N;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.UserControls.Settings.Manager;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Settings.About;

public class SettingsPrivacyPolicy : RoomsSettingsLinkButtonEntity
{
    private SettingsWebViewManager _settingsWebViewManager = new();

    public override I18NKeys ButtonTextI18NKey => I18NKeys.TouchSettingsTabAboutItemPrivacyPolicy;

    public override string AutomationKey => "PrivacyPolicy";

    public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.None;

    protected override void OnClicked()
    {
        var logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        var privacesLink = DynamicBrandService.GetPrivacyNoticeLink();
        // The controller's show and clear toast methods are passed in so the web view manager can
        // place and remove its own view; the same LogTransInfo goes to both log calls and to Show.
        _settingsWebViewManager.Show(logTransInfo, SettingsContoller, SettingsContoller.ShowMainToast, SettingsContoller.ClearMainToast, I18NKeys.TouchSettingsTabAboutItemPrivacyTitle, privacesLink);
        LogInfo("End", logTransInfo);
    }
}
