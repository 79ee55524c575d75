namespace RoomsHost.Common.Enums;

/// <summary>
/// 所使用的render控件尺寸类型
/// </summary>
public enum RenderControlSizeType
{
    /// <summary>
    /// 全屏状态 1920 * 1080 一个边与0不中垂直
    /// </summary>
    FullScreen,
    /// <summary>
    /// 上半屏下半屏状态 1920 * 1080 两个边都与0不中垂直
    /// </summary>
    HalfScreen,
    // Names used by 004 (new members first, then names for existing values).
    Normal,
    Preview,
}
