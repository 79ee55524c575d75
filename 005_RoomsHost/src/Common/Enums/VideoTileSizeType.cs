namespace RoomsHost.Common.Enums;

/// <summary>
/// VideoTile的大小类型
/// </summary>
public enum VideoTileSizeType
{
    /// <summary>
    /// Sizes rise from Small at 0 to XLarge at 3.
    /// </summary>
    Small, 
    Medium, 
    Large,
    XLarge,
    // Names used by 004 (new members first, then names for existing values).
    Auto,
}
