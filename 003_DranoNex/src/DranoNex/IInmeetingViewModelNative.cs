/*
 * In-meeting view model contract: after init and sink registration, callers join or recover a
 * meeting, toggle audio and video, and read recording, participant, room, reaction, caption and
 * sharing state before leaving. Many getters mirror an IInmeetingViewModelSink callback that
 * pushes the same state.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IInmeetingViewModelNative
{
  void init();
  void clean();
  void addSink(IInmeetingViewModelSink sink);
  void removeSink(IInmeetingViewModelSink sink);
  void joinMeeting(string meetingId);
  void recoverMeeting();
  [return: MarshalAs(UnmanagedType.U1)]
  bool isMute();
  [return: MarshalAs(UnmanagedType.U1)]
  bool isVideoOn();
  ERecordingStatus getRecordingStatus();
  long getRecordingDuration();
  /// <summary>
  /// Two counts exist: this one, also pushed by onParticipantCountUpdated, and
  /// getDisplayParticipantCount, which has no callback.
  /// </summary>
  int getParticipantCount();
  int getDisplayParticipantCount();
  void setAudioMuteStatus([MarshalAs(UnmanagedType.U1)] bool status);
  void setVideoMuteStatus([MarshalAs(UnmanagedType.U1)] bool status);
  string getMeetingId();
  void leaveMeeting();
  void bindDisplayInfo(string id);
  ERoomType getCurrentRoomType();
  string getBreakoutRoomName();
  /// <summary>
  /// Takes two one-byte bools at once, unlike setAudioMuteStatus and setVideoMuteStatus, which take
  /// one each.
  /// </summary>
  void setMediaStatus([MarshalAs(UnmanagedType.U1)] bool isVideo, [MarshalAs(UnmanagedType.U1)] bool isMute);
  /// <summary>
  /// Reads one count per EReactionAction, whereas onReactionSummary pushes three counts in one
  /// call.
  /// </summary>
  int getReactionSummary(EReactionAction reaction);
  IChatViewModel getChatViewModel();
  /// <summary>
  /// Takes an EE2eeSwitchStatus; the sink's onE2eeUpdate carries a matching enabled bool.
  /// </summary>
  void dynamicE2ee(EE2eeSwitchStatus e2eeStatus);
  [return: MarshalAs(UnmanagedType.U1)]
  bool getCcEnabled();
  List<TranscriptEventItem> getCcEvent();
  ClosedCaptionsLayoutType getCcLayoutType();
  ClosedCaptionsTextSize getCcTextSize();
  [return: MarshalAs(UnmanagedType.U1)]
  bool isEnableShareHDMIAudio();
  [return: MarshalAs(UnmanagedType.U1)]
  bool isLocalSharing();
  IParticipantViewModel getCurrentSpeakingParticipant();
}
}
