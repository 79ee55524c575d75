namespace RoomsHost.Common.Enums;

public enum ScreenMirrorStatus
{
    /// <summary>
    /// Paused is 0 and so the default.
    /// </summary>
    Paused,
    Running,
    Stoped
}
