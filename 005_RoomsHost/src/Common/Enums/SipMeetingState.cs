namespace RoomsHost.Common.Enums;

public enum SipMeetingState
{
    /// <summary>
    /// NotInMeeting is 0 and so the default.
    /// </summary>
    NotInMeeting = 0,
    Connected,           // 设别连接成功
    Joined,              // 设备已加入会议
    InMeeting,           // 设备在会中
    LeaveMeeting,        // 设备离开会议
    // Names used by 004 (new members first, then names for existing values).
    Connecting,
    InCall,
    Joining,
    None = NotInMeeting,
}
