namespace RoomsHost.Common.Enums;

public enum NqiStatus
{
    /// <summary>
    /// Not sorted by quality; DISCONNECTED is 0 and the default.
    /// </summary>
    DISCONNECTED,

    POOR,

    MEDIUM,

    GOOD,

    UNKNOWN,

    STABLE,

    POOR_WARNING,

    CONNECTING,
}
