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
    WebinarAttendeeMeeting,
    // Names used by 004 (new members first, then names for existing values).
    HomeView_Calendar,
    Meeting_Pairing,
    NewMeetingLoadingPrepare,
    HomeView_HomeCalendar = Home,
    HomeView_Login = SelectRoom,
    NativeWebinarAttendee = WebinarAttendeeMeeting,
    NotLoggedIn = PairingCode,
    PairCode = PairingCode,
}
