namespace RoomsHost.Common.Enums;

/// <summary>
/// VideoTile的类型
/// </summary>
public enum VideoTileType
{
    /// <summary>
    /// Normal is 0 and so the default.
    /// </summary>
    Normal,
    Thumbnail,
    // Names used by 004 (new members first, then names for existing values).
    LowChromeCanvas,
    Main,
    Panel,
    Remote,
    ShareContent,
    Unknown,
}
