/*
 * Shows the paired controller's app version in the About tab, but only while the partner is
 * connected. The constructor fills VersionInfo once. OnInit subscribes to the controller's version
 * and connection events, each of which reruns the same refresh, and OnClean detaches them again.
 */
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Settings.About;

public class SettingsVersionController : BaseSettingVersionEntity
{
    /// <summary>
    /// AppName国际化key
    /// </summary>
    public override I18NKeys AppNameI18NKey => I18NKeys.TouchSettingsTabAboutItemControllerVersion;

    /// <summary>
    /// AutomationKey
    /// </summary>
    public override string AutomationKey => "ControllerVersion";

    /// <summary>
    /// 设置项内容类型
    /// </summary>
    public override SettingsTabItemContentType Type => SettingsTabItemContentType.AppVersionInfo;

    /// <summary>
    /// 验证模式
    /// </summary>
    public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.None;

    public SettingsVersionController()
    {
        // Filled at construction so a value is ready before OnInit subscribes to updates.
        UpdateControllerVersion();
    }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
        CommonServiceCenter.ApplicationService.Controller.OnAppVersionUpdated += OnAppVersionUpdated;
        CommonServiceCenter.ApplicationService.Controller.OnPartnerConnectStatusUpdated +=
            OnPartnerConnectStatusUpdated;
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Removing the same handlers stops the controller service from holding this item and
        // calling it after cleanup.
        CommonServiceCenter.ApplicationService.Controller.OnAppVersionUpdated -= OnAppVersionUpdated;
        CommonServiceCenter.ApplicationService.Controller.OnPartnerConnectStatusUpdated -=
            OnPartnerConnectStatusUpdated;
        base.OnClean(logTransInfo);
    }

    private void OnPartnerConnectStatusUpdated(bool connected)
    {
        UpdateControllerVersion();
    }

    private void OnAppVersionUpdated()
    {
        UpdateControllerVersion();
    }

    private void UpdateControllerVersion()
    {
        LogInfo("Start");
        var controllerVersion = CommonServiceCenter.ApplicationService.GetControllerAppVersion();
        var connectStatus = CommonServiceCenter.ApplicationService.GetPartnerConnectStatus();
        // Example: while connected, the reported version is shown. When the partner disconnects,
        // the status is false and VersionInfo becomes an empty string, even though a version was
        // read.
        if (connectStatus)
        {
            VersionInfo = controllerVersion;
        }
        else
        {
            VersionInfo = string.Empty;
        }

        LogInfo($"End,controllerVersion={controllerVersion},connectStatus={connectStatus},VersionInfo={VersionInfo}");
    }
}
