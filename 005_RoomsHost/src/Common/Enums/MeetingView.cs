namespace RoomsHost.Common.Enums;

public enum MeetingView
{
    /// <summary>
    /// None is 0 and so the default.
    /// </summary>
    None,
    PairingCode,
    SelectRoom,
    Home,
    InMeeting,
    SipMeeting,
    WebinarAttendeeMeeting
}
