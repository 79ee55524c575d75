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
};
