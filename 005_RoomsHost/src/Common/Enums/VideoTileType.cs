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
    Thumbnail
}
