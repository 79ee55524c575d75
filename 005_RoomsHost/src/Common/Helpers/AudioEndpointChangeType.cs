namespace RoomsHost.Common.Helpers;

/// <summary>
/// Audio endpoint change type.
/// </summary>
public enum AudioEndpointChangeType
{
    /// <summary>
    /// Device added.
    /// </summary>
    Added,

    /// <summary>
    /// Device removed.
    /// </summary>
    Removed,

    /// <summary>
    /// Device changed (e.g. active/deactivated)
    /// </summary>
    StateChanged,

    /// <summary>
    /// Windows default device changed (e.g. speakers)
    /// </summary>
    DefaultRenderDeviceChanged
}
