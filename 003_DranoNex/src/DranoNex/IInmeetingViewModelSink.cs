/*
 * Callbacks through which the in-meeting model pushes media, recording, layout, lifecycle, share
 * guide, transition, webinar, reaction, caption, HDMI and speaker state. Each bool is marshalled
 * as one byte to match a native bool, and the trailing struct holds a long handle in a 16-byte
 * layout.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IInmeetingViewModelSink
{
  void onMuteUpdated([MarshalAs(UnmanagedType.U1)] bool ismute);
  void onVideoUpdate([MarshalAs(UnmanagedType.U1)] bool ison);
  void onRecordingStatus(ERecordingStatus status);
  /// <summary>
  /// Gives the new layout type together with whether a whiteboard is open.
  /// </summary>
  void onMeetingLayoutModeChanged(EHostMeetingLayoutType env, [MarshalAs(UnmanagedType.U1)] bool isWhiteboardOpen);
  void onMeetingConnecting(IParticipantViewModel local);
  void onParticipantCountUpdated(int participantCount);
  void onMeetingEnd();
  void onJoinAnotherMeeting(string meetingId);
  void onWaitingRoomDenied();
  void onMeetingState(EMeetingState state);
  /// <summary>
  /// Carries the meeting id, pair code and password strings, tab and camera-preview flags, an
  /// InmeetingShareGuideType, HDMI and wireless tab flags and a separate wireless pair code;
  /// onHideShareGuide takes nothing.
  /// </summary>
  void onShowShareGuide(string meetingId, string paircode, [MarshalAs(UnmanagedType.U1)] bool istab, [MarshalAs(UnmanagedType.U1)] bool isShowCameraPreview, InmeetingShareGuideType guideType, string meetingPassword, [MarshalAs(UnmanagedType.U1)] bool isShowHDMITab, [MarshalAs(UnmanagedType.U1)] bool isShowWirelessly, string wirelessPaircode);
  void onHideShareGuide();
  void onMeetingSharing([MarshalAs(UnmanagedType.U1)] bool isEveryoneAllowSharing, [MarshalAs(UnmanagedType.U1)] bool isRoomsAllowSharing);
  void onEnterView();
  void onLeaveView();
  void onSwap();
  /// <summary>
  /// Transitions arrive as a start and end pair, each taking an EMeetingTransitionType.
  /// </summary>
  void onTransitionStart(EMeetingTransitionType transitionType);
  void onTransitionEnd(EMeetingTransitionType transitionType);
  /** Webinar Sink.
   */
  void onWaitingSessionBegin(string webinarName);
  void onWaitingSessionEnd();
  void onPracticSessionBegin();
  void onPracticSessionEnd();
  /// <summary>
  /// The live start and every time update pass the time as a string, not a number.
  /// </summary>
  void onLiveSessionBegin(string timeStr);
  void onLiveSessionEnd();
  void onLiveTimeUpdated(string timeStr);
  void onDebriefSessionBegin();
  void onDebriefSessionEnd();
  /// <summary>
  /// Receives one EWebinarError code, where WEBINAR_ERROR_NONE (0) stands for success.
  /// </summary>
  void onWebinarError(EWebinarError errorCode);
  void onLeaveMeetingErrorPage();
  /// <summary>
  /// Raise-hand, speed-up and slow-down counts arrive together here, while getReactionSummary reads
  /// them one EReactionAction at a time.
  /// </summary>
  void onReactionSummary(int raiseHandCount, int speedUpCount, int slowDownCount);
  void onReactionNotification(RoomsUiEvent uiEvent, [MarshalAs(UnmanagedType.U1)] bool isHidden);
  void onE2eeUpdate([MarshalAs(UnmanagedType.U1)] bool isE2eeEnabled);
  /** closed captioning.
   */
  void onEnableCc([MarshalAs(UnmanagedType.U1)] bool isCcEnabled);
  void onCcEvent(List<TranscriptEventItem> eventData);
  void onCcSettingUpdate(ClosedCaptionsLayoutType layout, ClosedCaptionsTextSize textSize);
  void onNoHdmiCable([MarshalAs(UnmanagedType.U1)] bool isNoHdmiCable);
  void onEnableShareHDMIAudioUpdated([MarshalAs(UnmanagedType.U1)] bool isEnable);
  /// <summary>
  /// Three flags: capture signal present, manual HDMI supported, and automatic HDMI.
  /// </summary>
  void onHdmiCaptureVideoDeviceStatusChanged([MarshalAs(UnmanagedType.U1)] bool isHDMICaptureDeviceSignaled, [MarshalAs(UnmanagedType.U1)] bool isSupportManualHdmi, [MarshalAs(UnmanagedType.U1)] bool isAutoHdmi);
  void onRoomConnectionStatusUpdate(EMeetingRoomConnectionStatus status);
  void onSpeakingParticipantUpdate(IParticipantViewModel speaker);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IInmeetingViewModelSinkCsCppImpl
{
  private long handle;
}
}
