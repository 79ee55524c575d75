using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Interfaces;

/// <summary>
/// 控件动画操作
/// </summary>
public interface IAnimationAction
{
    /// <summary>
    /// 显示动画执行前调用
    /// </summary>
    void BeforeShowAnimationAction(LogTransInfo logTransInfo);

    /// <summary>
    /// 显示动画执行后调用
    /// </summary>
    void AfterShowAAnimationAction(LogTransInfo logTransInfo);

    /// <summary>
    /// 隐藏动画执行前调用
    /// </summary>
    void BeforeHideAnimationAction(LogTransInfo logTransInfo);

    /// <summary>
    /// 隐藏动画执行后调用
    /// </summary>
    void AfterHideAnimationAction(LogTransInfo logTransInfo);
}
