namespace RoomsHost.Common.Enums;

public enum AudioConnectionState
{
    /// <summary>
    /// Numbers are explicit, so the order can change without changing stored values.
    /// </summary>
    Unknown = 0,
    NoAudio = 1,
    Connecting = 2,
    Connected = 3,
    LostConnection = 4,
    // Names used by 004 (new members first, then names for existing values).
    Reconnected = 5,
    Reconnecting = 6,
    Unstable = 7,
    Disconnected = LostConnection,
    Ok = Connected,
};
