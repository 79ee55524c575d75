namespace RoomsHost.Common.Enums;

/// <summary>
/// 缩略图的位置
/// </summary>
public enum ThumbnailPosition
{
    /// <summary>
    /// Hide is 0 and so the default.
    /// </summary>
    Hide,
    LeftTop,
    LeftBottom,
    RightTop,
    RightBottom,
    // Names used by 004 (new members first, then names for existing values).
    BottomLeft = LeftBottom,
    BottomRight = RightBottom,
    None = Hide,
    TopLeft = LeftTop,
    TopRight = RightTop,
}
