/*
 * Meeting event callbacks. Stage changes arrive as an old and a new IMeetingStage, so a receiver
 * can compare them. The others carry the updated meeting model, a device-switch error,
 * transcription, super-resolution or connection status, participant model id and pid, and
 * reactions.
 */
using System;
using System.Runtime;
using System.Collections.Generic;

namespace Ixvalin {
  public interface IRoomsBeldavoMeetingControllerDelegate
  {
    void onMeetingStageUpdate(IMeetingStage oldStage, IMeetingStage newStage);
    void onMeetingInfoUpdate(IBeldavoMeetingModel model);
    void onSwitchDevicesFinish(EMeetingError err);
    void onLiveTranscriptionStatusUpdate(ELiveTranscriptionStatus state);
    void onPreMeetingClose();
    void onParticipantInfoUpdated(long modelId, String pid);
    void onSuperResolutionUpdated(ESuperResolutionStatus state);
    void onBulletReactionAdd(List<BulletReaction> reactions);
    void onReactionChanged(IMeetingReactionModel model);
    void onRoomConnectionStatusUpdate(ERoomConnectionStatus status);
  }
}
