namespace RoomsHost.Common.Enums;

public enum ScreenMirrorStatus
{
    /// <summary>
    /// Paused is 0 and so the default.
    /// </summary>
    Paused,
    Running,
    Stoped,
    // Names used by 004 (new members first, then names for existing values).
    Connected = Running,
    Mirroring = Running,
    Started = Running,
    Stopped = Stoped,
}
