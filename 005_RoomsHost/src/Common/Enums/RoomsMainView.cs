namespace RoomsHost.Common.Enums;

public enum RoomsMainView
{
    Unknow,
    None,
    PairingCodeView,
    SelectRoomView,
    /// <summary>
    /// Values jump: HomeView is 11 and the meeting views start at 21.
    /// </summary>
    HomeView = 11,
    /// <summary>
    /// 会议界面
    /// </summary>
    MainMeetingView = 20,
    BeldavoMeetingView = 21,
    /// <summary>
    /// SIP会议界面
    /// </summary>
    SipMeetingView,
    /// <summary>
    /// 网络研讨会界面与会者 
    /// </summary>
    WebinarAttendeeMeetingView
}
