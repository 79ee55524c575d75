namespace RoomsHost.Common.Enums;

public enum ResultState
{
    /// <summary>
    /// Fail is 0 and so the default.
    /// </summary>
    Fail,
    Return,
    Success
};
