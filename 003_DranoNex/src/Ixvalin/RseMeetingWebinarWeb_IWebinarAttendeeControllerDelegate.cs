/*
 * Declares fourteen callbacks for the webinar attendee controller. They cover error code, status,
 * meeting info, recovery and recording updates, join and rejoin requests, leaves, banner hiding
 * and auto rejoin failure.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface IWebinarAttendeeControllerDelegate
{
    void onWebinarErrorCodeUpdated(WebinarCode code);
    void onWebinarStatusUpdated(WebinarStatus status);
    void onWebinarMeetingInfoUpdated(WebinarMeetingInfo info);
    /// <summary>
    /// Carries the URL with an isRejoin flag marshalled as one byte.
    /// </summary>
    void onWebinarUrlAuthCodeUpdated(string url, [MarshalAs(UnmanagedType.U1)] bool isRejoin);
    void onPreJoinAttendee(string attendeeUrl);
    void onLeaveFromController();
    void onRecoverStatusUpdated([MarshalAs(UnmanagedType.U1)] bool isNeed);
    void onHideBanner();
    void onForceJoinAsAttendee();
    void onJoinWithEmailUpdated(string email);
    void onAutoRejoinFailed();
    void onRequestJoinAttendee(string meetingLink, string meetingTitle);
    void onRecordingStateUpdated(IxvalinEWebinarRecordingState recordingState);
    void onRecordingAvailableUpdated([MarshalAs(UnmanagedType.U1)] bool isAvailable);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IWebinarAttendeeControllerDelegateCsCppImpl
{
    private long nativeHandle;
}
