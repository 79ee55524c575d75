using DranoNex;
using RoomsHost.Common.Enums;

namespace RoomsHost.Common.Extensions;

/// <summary>
/// The native network quality as the indicators show it.
/// </summary>
public static class NqiStatusExtensions
{
    /// <summary>
    /// Each quality keeps its name; None and Unset (no quality reported) show no indicator.
    /// </summary>
    public static NqiStatus ConvertNqi(this ENqiStatus status)
    {
        return status switch
        {
            ENqiStatus.DISCONNECTED => NqiStatus.DISCONNECTED,
            ENqiStatus.POOR => NqiStatus.POOR,
            ENqiStatus.MEDIUM => NqiStatus.MEDIUM,
            ENqiStatus.GOOD => NqiStatus.GOOD,
            ENqiStatus.STABLE => NqiStatus.STABLE,
            ENqiStatus.UNKNOWN => NqiStatus.UNKNOWN,
            _ => NqiStatus.None,
        };
    }
}
