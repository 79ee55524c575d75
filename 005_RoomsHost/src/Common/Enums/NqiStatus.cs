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
    // Names used by 004 (new members first, then names for existing values).
    BEING_SPEAK,
    Bad,
    Destroyed,
    Hidden,
    NANQI,
    None,
    NotReady,
    Off,
    PoorAudio,
    PoorShare,
    PresenterView,
    SendingNoSignal,
    ZHIDING_SPEAK,
    NqiBad = DISCONNECTED,
    NqiPoor = POOR,
    Unknown = UNKNOWN,
}
