/*
 * Names the four corners of a rectangle, numbered 0 to 3, visible only inside this assembly.
 */
namespace RoomsHost.Common.Controls;

/// <summary>
/// 角落
/// </summary>
internal enum CornerPosition
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
}
