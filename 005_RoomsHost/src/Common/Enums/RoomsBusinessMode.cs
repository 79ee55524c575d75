namespace RoomsHost.Common.Enums;

public enum RoomsBusinessMode
{
    /// <summary>
    /// Unknow is 0, so an unset mode reads as Unknow.
    /// </summary>
    Unknow,
    /// <summary>
    /// for meeting
    /// </summary>
    MeetingRooms,
    /// <summary>
    /// for display ads.
    /// </summary>
    DigitalSignageOnlyRooms,
    // Names used by 004 (new members first, then names for existing values).
    DigitalSignage = DigitalSignageOnlyRooms,
    Meeting = MeetingRooms,
    Normal = MeetingRooms,
}
