/*
 * Meeting control for a room: join with or without a password, recover, leave, create and end
 * meetings, start or cancel local sharing, stop presenting, and push reactions. Join, recover and
 * leave return one-byte bools, while create, end and the share calls return void. Meeting state
 * can be read through getMeetingModel.
 */
using System;
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IRoomsBeldavoMeetingController
  {
    void initialize();
    void setDelegate(IRoomsBeldavoMeetingControllerDelegate @delegate);
    void clean();
    IBeldavoMeetingModel getMeetingModel();
    ERoomParticipantRole getCurrentUserRole();
    [return: MarshalAs(UnmanagedType.U1)]
    bool recoverMeeting();
    [return: MarshalAs(UnmanagedType.U1)]
    bool joinMeeting(string meetingId);
    [return: MarshalAs(UnmanagedType.U1)]
    bool joinMeetingWithPwd(string meetingId, string password);
    [return: MarshalAs(UnmanagedType.U1)]
    bool leaveMeeting(ELeaveMeetingReason reason);
    void createMeeting();
    /// <summary>
    /// Takes a layout type and returns a value of the same enum type.
    /// </summary>
    EMeetingLayoutType getPreloadLayoutType(EMeetingLayoutType type);
    void endMeeting(ELeaveMeetingReason reason);
    void startLocalShare();
    void cancelLocalShare();
    void stopPresentation();
    void verifyMeetingPassword(string paswd);
    ESuperResolutionStatus getSuperResolutionStatus();
    /// <summary>
    /// Reactions are tagged with a caller source string; the delegate's onBulletReactionAdd and
    /// onReactionChanged take the same payload types without that tag.
    /// </summary>
    void pushBulletReaction(String callerSource, List<BulletReaction> reactions);
    void pushReactionChanged(String callerSource, IMeetingReactionModel model);
    ERoomConnectionStatus getRoomConnectionStatus();
  }
}
