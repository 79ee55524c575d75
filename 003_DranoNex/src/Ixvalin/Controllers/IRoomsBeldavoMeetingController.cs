using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Meeting controller.
/// Manage meeting state, info, action state and launch service to do meeting actions.
/// </summary>
public partial interface IRoomsBeldavoMeetingController : IModel
{
    /// <summary>
    /// Delivers a batch, so one event can carry several reactions; the list may be empty.
    /// </summary>
    public delegate void OnBulletReactionAddDelegate(List<BulletReaction> reactions);
    public delegate void OnLiveTranscriptionStatusUpdateDelegate(ELiveTranscriptionStatus state);
    public delegate void OnMeetingInfoUpdateDelegate(IBeldavoMeetingModel model);
    /// <summary>
    /// Both stages are passed so a handler can react to the transition itself; newStage is the
    /// stage that holds from now on.
    /// </summary>
    public delegate void OnMeetingStageUpdateDelegate(IMeetingStage oldStage, IMeetingStage newStage);
    /// <summary>
    /// Only identifies which participant changed; the handler queries the details it cares about
    /// using modelId and pid.
    /// </summary>
    public delegate void OnParticipantInfoUpdatedDelegate(Int64 modelId, String pid);
    /// <summary>
    /// Raised before the pre-meeting screen closes, so handlers can still tear down state that
    /// belongs to it.
    /// </summary>
    public delegate void OnPreMeetingCloseDelegate();
    public delegate void OnReactionChangedDelegate(IMeetingReactionModel model);
    public delegate void OnRoomConnectionStatusUpdateDelegate(ERoomConnectionStatus status);
    public delegate void OnSuperResolutionUpdatedDelegate(ESuperResolutionStatus state);
    /// <summary>
    /// Reports the outcome of a device switch through err, so the switch finishes asynchronously
    /// after the request.
    /// </summary>
    public delegate void OnSwitchDevicesFinishDelegate(EMeetingError err);
    /// <summary>
    /// Notify that a comment has been pushed as bullet reaction.
    /// </summary>
    event OnBulletReactionAddDelegate OnBulletReactionAdd;

    /// <summary>
    /// Signal that live transcription status has been updated
    /// </summary>
    event OnLiveTranscriptionStatusUpdateDelegate OnLiveTranscriptionStatusUpdate;

    /// <summary>
    /// Signal that meeting info has been updated, including meeting id, meeting subject, participant list
    /// your own audio/video state etc ...
    /// </summary>
    event OnMeetingInfoUpdateDelegate OnMeetingInfoUpdate;

    /// <summary>
    /// Notify that there is stage change. NewStage will be the current stage to be used afterwards.
    /// </summary>
    event OnMeetingStageUpdateDelegate OnMeetingStageUpdate;

    /// <summary>
    /// Notify that Participant's Info maybe undate
    /// You should query the information you care about
    /// </summary>
    event OnParticipantInfoUpdatedDelegate OnParticipantInfoUpdated;

    event OnPreMeetingCloseDelegate OnPreMeetingClose;
    event OnReactionChangedDelegate OnReactionChanged;

    /// <summary>
    /// Signal Room Connect phase status update.
    /// </summary>
    event OnRoomConnectionStatusUpdateDelegate OnRoomConnectionStatusUpdate;
    event OnSuperResolutionUpdatedDelegate OnSuperResolutionUpdated;
    event OnSwitchDevicesFinishDelegate OnSwitchDevicesFinish;
    /// <summary>
    /// Call once before any meeting action; clean ends the controller's use.
    /// </summary>
    void initialize();
    /// <summary>
    /// Set key controller delegate.
    /// </summary>
    /// <param name="delegate">
    /// Key controller delegate.
    /// </param>
    void setDelegate(IRoomsBeldavoMeetingControllerDelegate? @delegate);
    void clean();
    /// <summary>
    /// Get beldavo meeting model.
    /// </summary>
    /// <returns>
    /// Reference to beldavo meeting model.
    /// </returns>
    IBeldavoMeetingModel getMeetingModel();
    /// <summary>
    /// The role reflects the current meeting and can change between calls, so read it fresh each
    /// time.
    /// </summary>
    ERoomParticipantRole getCurrentUserRole();

    /// <summary>
    /// Recover meeting if is current meeting exist.
    /// </summary>
    /// <returns>
    /// true for recover success and false for error
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean recoverMeeting();

    /// <summary>
    /// Join meeting by meeting id exist.
    /// </summary>
    /// <returns>
    /// true for join success and false for error
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean joinMeeting(String meetingId);
    /// <summary>
    /// Join meeting by meeting id exist with password.
    /// </summary>
    /// <returns>
    /// true for join success and false for error
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean joinMeetingWithPwd(String meetingId, String password);

    /// <summary>
    /// Leave meeting.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean leaveMeeting(ELeaveMeetingReason reason);

    /// <summary>
    /// Returns nothing; progress arrives through OnMeetingStageUpdate and OnMeetingInfoUpdate.
    /// </summary>
    void createMeeting();
    /// <summary>
    /// Maps a requested layout type to the type actually preloaded; the result can differ from the
    /// argument.
    /// </summary>
    EMeetingLayoutType getPreloadLayoutType(EMeetingLayoutType type);
    /// <summary>
    /// Unlike leaveMeeting, this reports no result; the reason is passed on as given.
    /// </summary>
    void endMeeting(ELeaveMeetingReason reason);
    void startLocalShare();
    void cancelLocalShare();
    void stopPresentation();
    void verifyMeetingPassword(String paswd);
    ESuperResolutionStatus getSuperResolutionStatus();
    /// <summary>
    /// callerSource tags where the reactions came from; handlers of OnBulletReactionAdd receive the
    /// same list.
    /// </summary>
    void pushBulletReaction(String callerSource, List<BulletReaction> reactions);
    void pushReactionChanged(String callerSource, IMeetingReactionModel model);
    ERoomConnectionStatus getRoomConnectionStatus();
}
