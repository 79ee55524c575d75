namespace RoomsHost.Common.Enums;

public enum RoomsInteractiveMode
{
    /// <summary>
    /// Unknow is 0, so an unset mode reads as Unknow.
    /// </summary>
    Unknow,
    StandardRooms,
    TouchRooms,
    // Names used by 004 (new members first, then names for existing values).
    None = StandardRooms,
    Touch = TouchRooms,
}
