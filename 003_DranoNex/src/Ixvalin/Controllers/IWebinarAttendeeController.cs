using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller for webinar attendee management.
/// </summary>
public partial interface IWebinarAttendeeController : IModel
{
    /// <summary>
    /// After this the client returns to the waiting room instead of retrying.
    /// </summary>
    public delegate void OnAutoRejoinFailedDelegate();
    public delegate void OnForceJoinAsAttendeeDelegate();
    public delegate void OnHideBannerDelegate();
    /// <summary>
    /// Carries the email that joinWithEmail was last given.
    /// </summary>
    public delegate void OnJoinWithEmailUpdatedDelegate(string email);
    public delegate void OnLeaveFromControllerDelegate();
    /// <summary>
    /// attendeeUrl is the address to use once prejoin has finished.
    /// </summary>
    public delegate void OnPreJoinAttendeeDelegate(string attendeeUrl);
    public delegate void OnRecordingAvailableUpdatedDelegate([MarshalAs(UnmanagedType.U1)] Boolean isAvailable);
    public delegate void OnRecordingStateUpdatedDelegate(IxvalinEWebinarRecordingState recordingState);
    public delegate void OnRecoverStatusUpdatedDelegate([MarshalAs(UnmanagedType.U1)] Boolean isNeed);
    /// <summary>
    /// Only suggests rejoining; nothing happens until the client acts on meetingLink.
    /// </summary>
    public delegate void OnRequestJoinAttendeeDelegate(string meetingLink, string meetingTitle);
    /// <summary>
    /// Notify that webinar join process error code updated.
    /// </summary>
    event OnWebinarErrorCodeUpdatedDelegate OnWebinarErrorCodeUpdated;
    public delegate void OnWebinarErrorCodeUpdatedDelegate(WebinarCode code);

    /// <summary>
    /// Notify that webinar status updated.
    /// </summary>
    event OnWebinarStatusUpdatedDelegate OnWebinarStatusUpdated;
    public delegate void OnWebinarStatusUpdatedDelegate(WebinarStatus status);

    /// <summary>
    /// Notify that webinar meeting info updated.
    /// </summary>
    event OnWebinarMeetingInfoUpdatedDelegate OnWebinarMeetingInfoUpdated;
    public delegate void OnWebinarMeetingInfoUpdatedDelegate(WebinarMeetingInfo info);

    /// <summary>
    /// Notify that webinar url and authcode updated.
    /// </summary>
    event OnWebinarUrlAuthCodeUpdatedDelegate OnWebinarUrlAuthCodeUpdated;
    /// <summary>
    /// isRejoin separates a refreshed url for a session already joined from a first join.
    /// </summary>
    public delegate void OnWebinarUrlAuthCodeUpdatedDelegate(string url, [MarshalAs(UnmanagedType.U1)] Boolean isRejoin);

    /// <summary>
    /// Notify that attendee prejoin completed.
    /// </summary>
    event OnPreJoinAttendeeDelegate OnPreJoinAttendee;

    /// <summary>
    /// Notify that the host has left the webinar from controller.
    /// </summary>
    event OnLeaveFromControllerDelegate OnLeaveFromController;

    /// <summary>
    /// Notify that IXVALIN need recover.
    /// </summary>
    event OnRecoverStatusUpdatedDelegate OnRecoverStatusUpdated;

    /// <summary>
    /// Notify that needs to hide banner
    /// </summary>
    event OnHideBannerDelegate OnHideBanner;

    /// <summary>
    /// Notify that IXVALIN need force start.
    /// </summary>
    event OnForceJoinAsAttendeeDelegate OnForceJoinAsAttendee;

    /// <summary>
    /// Notify Client that recover joining meeting caused by UrlAuthCodeUpdated failed, 
    /// should enter waiting room again
    /// </summary>
    event OnAutoRejoinFailedDelegate OnAutoRejoinFailed;

    /// <summary>
    /// Notify Client email updated.
    /// </summary>
    event OnJoinWithEmailUpdatedDelegate OnJoinWithEmailUpdated;


    /// <summary>
    /// Notify attendee is marked to suggest rejoining as an attendee in the meeting
    /// </summary>
    event OnRequestJoinAttendeeDelegate OnRequestJoinAttendee;

    /// <summary>
    /// Carries the same value that getRecordingState returns at that moment.
    /// </summary>
    event OnRecordingStateUpdatedDelegate OnRecordingStateUpdated;

    event OnRecordingAvailableUpdatedDelegate OnRecordingAvailableUpdated;

    /// <summary>
    /// Pairs with clean; join and leave calls act only between the two.
    /// </summary>
    void initialize();
    void clean();
    void setDelegate(IWebinarAttendeeControllerDelegate? @delegate);
    /// <summary>
    /// Join a webinar by url
    /// </summary>
    /// <param name="url">webinar url</param>
    void joinWebinarByUrl(String url);

    /// <summary>
    /// Leave a webinar
    /// </summary>
    void leaveWebinar();

    /// <summary>
    /// Set webinar meeting info.
    /// </summary>
    /// <param name="info">Webinar meeting info.</param>
    void setWebinarMeetingInfo(WebinarMeetingInfo info);

    /// <summary>
    /// Get webinar meeting info.
    /// </summary>
    /// <returns>Webinar meeting info.</returns>
    WebinarMeetingInfo getWebinarMeetingInfo();

    /// <summary>
    /// Set webinar status.
    /// </summary>
    /// <param name="status">Webinar status.</param>
    void setWebinarStatus(WebinarStatus status);

    /// <summary>
    /// Get webinar status.
    /// </summary>
    /// <returns>Webinar status.</returns>
    WebinarStatus getWebinarStatus();

    /// <summary>
    /// Set error code.
    /// </summary>
    /// <param name="code">Error code.</param>
    void setWebinarErrorCode(WebinarCode code);

    /// <summary>
    /// Get error code.
    /// </summary>
    WebinarCode getWebinarErrorCode();

    /// <summary>
    /// Get whether recover webinar.
    /// </summary>
    /// <returns>If this is true, it indicate need recover webinar.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean getIsNeedRecover();

    /// <summary>
    /// Set client's id.
    /// </summary>
    /// <param name="id">client id.</param>
    void setClientId(String id);

    /// <summary>
    /// Notify that stop polling and close banner.
    /// IOW, means it should cancel the UI.
    /// </summary>
    void notifyHideBanner();

    /// <summary>
    /// Notify rejoin ended.
    /// IOW, means it should reset the UI
    /// </summary>
    void notifyRejoin();

    /// <summary>
    /// Notify attendee joined.
    /// Start bg music and service.
    /// </summary>
    void handleAttendeeJoin();

    /// <summary>
    /// Notify attendee left.
    /// Stop bg music and service.
    /// </summary>
    void handleAttendeeLeave();

    /// <summary>
    /// Get whether participate webinar meeting now.
    /// </summary>
    /// <returns>If this is true, it indicate is in webinar meeting.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean getIsInWebinarMeeting();

    /// <summary>
    /// Get us duration time.
    /// </summary>
    /// <returns>Return duration seconds.</returns>
    Int32 getDuration();

    /// <summary>
    /// Providers are held by the controller; set them before joining so tones and ringtones play.
    /// </summary>
    void setTonesetting(IWebinarToneProvider setting);
    void setRingtone(IRingtoneProvider provider);

    /// <summary>
    /// Force join as attendee.
    /// </summary>
    void forceJoinAsAttendee();

    /// <summary>
    /// Returns a code synchronously, while the stored email is also announced through
    /// OnJoinWithEmailUpdated.
    /// </summary>
    WebinarIxvalinCode joinWithEmail(string email);

    /// <summary>
    /// Get whether is joined
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean getIsJoined();


    /// <summary>
    /// Get the last session id
    /// </summary>
    String? getLastSessionId();

    /// <summary>
    /// Get HLS playback address for non-joined attendees
    /// </summary>
    String? getHlsPlayAddress();


    /// <summary>
    /// Get webinar meetingId
    /// </summary>
    string? getWebinarMeetingId();


    /// <summary>
    /// Get ixvalin brand lobby info
    /// </summary>
    IxvalinBrandLobbyInfo getWebinarBrandLobbyInfo();

    /// <summary>
    /// Get ixvalin xcdns info
    /// </summary>
    IxvalinXCdnsInfo getWebinarXCdnsInfo();

    /// <summary>
    /// Get ixvalin webinar live start time
    /// </summary>
    Int64 getLiveStartTime();

    /// <summary>
    /// Get ixvalin webinar actual start time
    /// </summary>
    Int64 getWebinarStartTime();

    /// <summary>
    /// Read the current value; changes arrive through OnRecordingStateUpdated.
    /// </summary>
    IxvalinEWebinarRecordingState getRecordingState();

    /// <summary>
    /// time is taken as passed, in the same unit the controller uses for its event delay.
    /// </summary>
    void setEventDelayTime(int time);

    void startPlayBgMusic();

    void stopPlayBgMusic();

    /// <summary>
    /// Returns nothing; the result arrives through OnRecordingAvailableUpdated.
    /// </summary>
    void getAutoRecordingAvailableStatus();
    /// <summary>
    /// U1 marshals the bool as one byte to match the native bool width.
    /// </summary>
    void updateVideoQuality([MarshalAs(UnmanagedType.U1)] bool isLowQuality);
}
