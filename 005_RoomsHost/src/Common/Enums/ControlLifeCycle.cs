namespace RoomsHost.Common.Enums;

/// <summary>
/// 控件的生命周期类型
/// </summary>
public enum ControlLifeCycle
{
    /// <summary>
    /// 为临时类型，也是通常意义上的默认类型
    /// </summary>
    Temporary = 0,

    /// <summary>
    /// 该类型不会被回收利用，一直存在,一直就位状态
    /// 加载一次后，每次都是显示隐藏，状态不会更变
    ///
    /// 例如  BELDAVO.App.Common.RoomsHost.UIController.Controls.Avatars.SharingAvatarControl
    /// </summary>
    Persistent,
}
