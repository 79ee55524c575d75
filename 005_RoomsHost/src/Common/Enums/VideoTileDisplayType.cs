namespace RoomsHost.Common.Enums;

/// <summary>
/// 视频卡片类型
/// </summary>
public enum VideoTileDisplayType
{
    /// <summary>
    /// 全屏
    /// </summary>
    FullScreen, 
    /// <summary>
    /// 只有圆角
    /// </summary>
    OnlyRounded,
    /// <summary>
    /// 带圆角边框
    /// </summary>
    RoundedHighlight,
    // Names used by 004 (new members first, then names for existing values).
    ActiveSpeaker,
    All,
    Gallery,
    LocalPreview,
    Normal,
    Presenter,
    RatioFit,
    ShareContent,
}
