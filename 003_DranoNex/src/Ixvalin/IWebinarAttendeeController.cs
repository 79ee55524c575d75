/*
 * Declares the webinar attendee controller. It covers joining by URL or email and leaving, and
 * setter and getter pairs for meeting info, status and error code. It also has queries for
 * recovery, join state, duration, session, playback address and brand details, tone and ringtone
 * providers, and background music and video quality controls.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface IWebinarAttendeeController
{
    void initialize();
    void clean();
    void setDelegate(IWebinarAttendeeControllerDelegate @delegate);
    void joinWebinarByUrl(string url);
    void leaveWebinar();
    void setWebinarMeetingInfo(WebinarMeetingInfo info);
    WebinarMeetingInfo getWebinarMeetingInfo();
    void setWebinarStatus(WebinarStatus status);
    WebinarStatus getWebinarStatus();
    void setWebinarErrorCode(WebinarCode code);
    WebinarCode getWebinarErrorCode();
    /// <summary>
    /// Like every bool getter in this contract, the result is marshalled as one byte via U1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)] bool getIsNeedRecover();
    void setClientId(string id);
    void notifyHideBanner();
    void notifyRejoin();
    void handleAttendeeJoin();
    void handleAttendeeLeave();
    [return: MarshalAs(UnmanagedType.U1)]  bool getIsInWebinarMeeting();
    int getDuration();
    void setTonesetting(IWebinarToneProvider setting);
    void setRingtone(IRingtoneProvider provider);

    void forceJoinAsAttendee();

    /// <summary>
    /// Unlike the void join by URL, joining by email returns a WebinarIxvalinCode, with SUCCESS as
    /// 0, INNERERROR as 1 and EMAILFORMATINVALID as 2.
    /// </summary>
    WebinarIxvalinCode joinWithEmail(string email);

    [return: MarshalAs(UnmanagedType.U1)] bool getIsJoined();

    string getLastSessionId();
    string getHlsPlayAddress();
    string getWebinarMeetingId();

    IxvalinBrandLobbyInfo getWebinarBrandLobbyInfo();
    IxvalinXCdnsInfo getWebinarXCdnsInfo();
    /// <summary>
    /// Both start times are returned as long values.
    /// </summary>
    long getLiveStartTime();
    long getWebinarStartTime();
    IxvalinEWebinarRecordingState getRecordingState();
    void setEventDelayTime(int time);
    void startPlayBgMusic();
    void stopPlayBgMusic();
    void getAutoRecordingAvailableStatus();
    void updateVideoQuality([MarshalAs(UnmanagedType.U1)] bool isLowQuality);
}
