/*
 * Sub views within each main view, numbered implicitly from Unknow at 0 up to
 * WebinarAttendeeMeetingView_Default at 15. The later block adds ControlBarForWebinar through
 * SignInButton as 16 to 23. The remaining names are aliases that add no values. Because several
 * names share one value, ToString on such a value may return any of them.
 */
namespace RoomsHost.Common.Enums;

public enum RoomsSubView
{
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
    WebinarAttendeeMeetingView_Default,
    // Names used by 004 (new members first, then names for existing values).
    ControlBarForWebinar,
    HostController_ForceUpgrade,
    HostController_ForceUpgrade_Finished,
    HostController_JoinMeetingForSip,
    HostController_RebootRoomsSystem,
    MtgPrevNonMtg_JoiningMeeting,
    NativeUrlScan_ShowWebViewContent,
    SignInButton,
    /// <summary>
    /// AccountSignInOrPairAccount and SignInPanel both equal PairingCodeView_SignWeb (4).
    /// AccountSignInOrPairPin and PairingCodePanel both equal PairingCodeView_Default (3).
    /// </summary>
    AccountSignInOrPairAccount = PairingCodeView_SignWeb,
    AccountSignInOrPairPin = PairingCodeView_Default,
    CameraPreview = HomeView_CameraPreview,
    DefaultView = PairingCodeView_TouchSignModeSelect,
    Dialer = HomeView_PhoneCall,
    DigitalSignageDisplay = HomeView_DigitalSignage,
    PairingCodePanel = PairingCodeView_Default,
    ScreenMirror = Mirror,
    SignInPanel = PairingCodeView_SignWeb,
    WebViewUpgrade = HomeView_Upgrade,
}
