/*
 * Shows the host app's version in the About tab. The value is read once in the constructor, and
 * unlike the controller entry no update events are subscribed, so it stays fixed for the item's
 * lifetime.
 */
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;

namespace RoomsHost.ViewModels.Settings.About;

public class SettingsVersionHost : BaseSettingVersionEntity
{
    /// <summary>
    /// AppName国际化key
    /// </summary>
    public override I18NKeys AppNameI18NKey => I18NKeys.TouchSettingsTabAboutItemHostVersion;

    /// <summary>
    /// AutomationKey
    /// </summary>
    public override string AutomationKey => "HostVersion";

    /// <summary>
    /// 设置项内容类型
    /// </summary>
    public override SettingsTabItemContentType Type => SettingsTabItemContentType.AppVersionInfo;

    /// <summary>
    /// 验证模式
    /// </summary>
    public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.None;

    public SettingsVersionHost()
    {
        VersionInfo = CommonServiceCenter.ApplicationService.GetHostAppVersion();
    }
}
