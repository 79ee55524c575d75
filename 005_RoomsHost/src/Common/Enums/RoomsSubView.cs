namespace RoomsHost.Common.Enums;

public enum RoomsSubView
{
    /// <summary>
    /// Names start with their main view; values run on from 0 without gaps.
    /// </summary>
    Unknow,
    None,
    Mirror,
    PairingCodeView_Default,
    PairingCodeView_SignWeb,
    PairingCodeView_TouchSignModeSelect,
    SelectRoomView_Default,
    HomeView_Default,
    HomeView_PhoneCall,
    HomeView_Upgrade,
    HomeView_DigitalSignage,
    HomeView_CameraPreview,

    /// <summary>
    /// BeldavoMeetingView_Default follows HomeView_CameraPreview directly, with no gap in the
    /// values.
    /// </summary>
    BeldavoMeetingView_Default,
    BeldavoMeetingView_Panelist,
    SipMeetingView_Default,
    WebinarAttendeeMeetingView_Default
}
