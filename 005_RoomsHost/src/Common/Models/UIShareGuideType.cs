namespace RoomsHost.Common.Models;

/// <summary>
/// UI Share Guide type
/// </summary>
public enum UIShareGuideType
{
    /// <summary>
    /// Browser
    /// </summary>
    BROWSER,

    /// <summary>
    /// Desktop App With PairCode
    /// </summary>
    DESKTOPWITHPAIRCODE,

    /// <summary>
    /// Desktop App Without PairCode
    /// </summary>
    DESKTOPWITHOUTPAIRCODE,

    /// <summary>
    /// Desktop App With MeetingID
    /// </summary>
    DESKTOPWITHMEETINGID,

    /// <summary>
    /// Webinar Meeting
    /// </summary>
    WEBINARMEETING,

    /// <summary>
    /// Camera Preview
    /// </summary>
    CAMERAPREVIEW,

    /// <summary>
    /// HDMI Sharing
    /// </summary>
    HDMISHARING,

    /// <summary>
    /// Wireless Sharing
    /// </summary>
    WIRELESS,

    /// <summary>
    /// Wireless With Proximity Sharing
    /// </summary>
    WIRELESSWITHPROXIMITY,
    /// <summary>
    /// None
    /// </summary>
    NONE = 99,
    // Names used by 004 (new members first, then names for existing values).
    AudioShareOrWhiteboard,
    CameraOrSlide,
    ContentShareWithPairCode,
    Custom,
    CustomBrandDomain,
    Default,
    Emoji,
    Empty,
    ExternalDevice,
    ExternalSharingType,
    FrontCamera,
    GalaxyWirelessWithStart,
    GalaxyWirelessWithoutStart,
    Telrario,
    Unknown,
    WirelesslyAndroid,
    WirelesslyIOS,
    Browser = BROWSER,
    Camera = CAMERAPREVIEW,
    DesktopShareWithMid = DESKTOPWITHMEETINGID,
    DesktopShareWithPairCode = DESKTOPWITHPAIRCODE,
    DesktopWithMeetingId = DESKTOPWITHMEETINGID,
    DesktopWithPairCodeMeeting = DESKTOPWITHPAIRCODE,
    DesktopWithPairCodeWithoutMeetingStarted = DESKTOPWITHOUTPAIRCODE,
    HDMI = HDMISHARING,
    None = NONE,
    Webinar = WEBINARMEETING,
}
