namespace RoomsHost.Common.Enums;

/// <summary>
/// 视图模式枚举
/// </summary>
public enum LayoutModeEnum
{
    /// <summary>
    /// ActiveSpeaker is 0 and so the default.
    /// </summary>
    ActiveSpeaker,
    Gallery,
    Filmstrip,
    ContentOnly,
    /// <summary>
    /// OVC专用
    /// </summary>
    ContentWithSpeaker,
    /// <summary>
    /// OVC专用
    /// </summary>
    ContentWithFilmstrip,
    // Names used by 004 (new members first, then names for existing values).
    Automatic,
    Hybrid,
    Spotlight,
    SharingContent = ContentOnly,
    SharingFilmstrip = ContentWithFilmstrip,
    SharingSpeaker = ContentWithSpeaker,
    Sidebar = Filmstrip,
    Speaker = ActiveSpeaker,
}
