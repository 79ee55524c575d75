/*
 * Read-only view of one meeting: its stage, ids, type, name, password, session and call ids, leave
 * reason, participant count, presentation, transcription and breakout-room state. Every member
 * returns a value. Each bool, whether returned or passed in, is marshalled as one byte
 * (UnmanagedType.U1) rather than a four-byte BOOL.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IBeldavoMeetingModel
  {
    IMeetingStage getMeetingStage();
    String getMeetingId();
    ERseMeetingType getMeetingType();
    String getMeetingName();
    String getMeetingPwd();
    String getPersonalRoomName();
    String getSessionId();
    ELeaveMeetingReason getLeaveMeetingReason();
    String getCallId();
    /// <summary>
    /// The two flags choose which participants the count covers, and each crosses to native code as
    /// a single byte.
    /// </summary>
    int getMeetingParticipantCount( [MarshalAs(UnmanagedType.U1)] bool videoOnly, [MarshalAs(UnmanagedType.U1)] bool includeMe);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isPresentationMeeting();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isRecoverMeeting();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isEnableOptimizeVideo();
    EPresentationType getPresentationType();
    ERingringType getRingringType();
    ELiveTranscriptionStatus getLiveTranscriptionStatus();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isInMeetingAiNotesEnabled();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isEnterBreakoutRoom();
    IBreakoutRoomModel getBreakoutRoomModel();
    String getDebugInfo();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isMeetingCreateBySelf();
  }
}
