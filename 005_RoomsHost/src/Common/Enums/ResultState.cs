namespace RoomsHost.Common.Enums;

public enum ResultState
{
    /// <summary>
    /// Fail is 0 and so the default.
    /// </summary>
    Fail,
    Return,
    Success,
    // Names used by 004 (new members first, then names for existing values).
    None,
    Failure = Fail,
};
