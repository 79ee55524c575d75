namespace DranoNex;

/// <summary>
/// Receives in-meeting state: mute and device status, volume, roles, sharing, invites and
/// whiteboard.
/// </summary>
public interface ITsInMeetingControlPanelViewModelSink
{
    void onAudioMuteStatusUpdated(bool status);

    void onVideoMuteStatusUpdated(bool status);

    void onSpeakerDeviceConnectStatusUpdated(bool status);

    void onVideoDeviceConnectStatusUpdated(bool status);

    /// <summary>
    /// Whether the user is blocked from changing audio mute.
    /// </summary>
    void onAudioDisableMuteStatusUpdated(bool status);

    /// <summary>
    /// Whether the user is blocked from changing video mute.
    /// </summary>
    void onVideoDisableMuteStatusUpdated(bool status);

    void onMicDeviceConnectStatusUpdated(bool status);

    /// <summary>
    /// Get the speaker volume
    /// </summary>
    /// <param name="volume">The volume property represents the volume level, between 0 (silent) and 1 (loudest).</param>
    void onSpeakerVolumeUpdated(double volume);

    /// <summary>
    /// Update participant count
    /// </summary>
    /// <param name="count">
    ///participant count
    /// </param>
    void onParticipantCountUpdated(int count);

    void onMeetingEnd();

    void onMeetingIdUpdated(string meetingId);

    /// <summary>
    /// Connectivity changes during the meeting.
    /// </summary>
    void onNetworkConnectedStatusUpdated(bool status);

    void onIsBreakoutRoomUpdated(bool status);

    /// <summary>
    /// Host or moderator status changed; getIsHostOrModerator returns the same value.
    /// </summary>
    void onIsHostOrModeratorUpdated(bool status
    );

    /// <summary>
    /// Raised when leaving needs the user's confirmation.
    /// </summary>
    void onShowLeaveMeetingDialog();

    /// <summary>
    /// Shows the assign-moderator view, used when a host leaves.
    /// </summary>
    void onShowAssignModeratorView();
    void onViewLayoutShowStatusUpdated(bool enable);

    void onParticipantRoleUpdated(bool isHostOrModerator);

    void onShareScreenButtonShowStatusUpdate(bool isShow);

    /// <summary>
    /// When true the share button reads stop rather than share.
    /// </summary>
    void onShareScreenButtonTextUpdate(bool isStop);

    /// <summary>
    /// Stopping the screen share failed.
    /// </summary>
    void onShowStopScreenSharingError();

    /// <summary>
    /// Result of an email invite; retrySendInviteEmail sends it again.
    /// </summary>
    void onInviteEmailResult(EInvitationResultType errorType);

    void onInviteCompanyResult(EInvitationResultType errorType);

    void onIsShowInviteUpdated(bool isShowInvite);

    /// <summary>
    /// Result of a whiteboard share attempt; getWhiteboardSharingResutl returns the latest one.
    /// </summary>
    void onWhiteboardSharingResult(EWhiteboardSharingResult result);

    /// <summary>
    /// The whiteboard option became enabled or disabled.
    /// </summary>
    void onLDOfWhiteboardChanged(bool isEnable);

}

/// <summary>
/// In-meeting control panel for mute, volume, leave or end, sharing, invites and whiteboard.
/// </summary>
public interface ITsInMeetingControlPanelViewModelNative
{
    /// <summary>
    /// The view model init
    /// </summary>
    void init();

    /// <summary>
    /// The view model cleanup
    /// </summary>
    void clean();

    /// <summary>
    /// Adds a sink that will be notified of the corresponding events.
    /// </summary>
    /// <param name="sink">The sink</param>
    void addSink(ITsInMeetingControlPanelViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsInMeetingControlPanelViewModelSink sink);

    /// <summary>
    /// Each getter returns the value its matching onXxxUpdated callback last reported.
    /// </summary>
    bool getAudioMuteStatus();

    void setAudioMuteStatus(bool status);

    bool getVideoMuteStatus();

    void setVideoMuteStatus(bool status);

    bool getSpeakerDeviceConnectStatus();

    bool getVideoDeviceConnectStatus();

    bool getAudioDisableMuteStatus();

    bool getVideoDisableMuteStatus();

    bool getMicDeviceConnectStatus();

    double getSpeakerVolume();

    /// <summary>
    /// Takes a level from 0, silent, to 1, loudest, the same range as onSpeakerVolumeUpdated.
    /// </summary>
    void setSpeakerVolume(double volume);

    int getParticipantCount();

    string getMeetingId();

    bool getIsBreakoutRoom();

    bool getIsHostOrModerator();

    /// <summary>
    /// May ask for confirmation through onShowLeaveMeetingDialog or onShowAssignModeratorView
    /// instead of leaving.
    /// </summary>
    void tryToLeaveMeeting();

    /// <summary>
    /// Leaves the meeting.
    /// </summary>
    void leaveMeeting();

    /// <summary>
    /// Ends the meeting.
    /// </summary>
    void endMeeting();

    void startShare();

    /// <summary>
    /// Cancels a share that is being started.
    /// </summary>
    void cancelShare();

    /// <summary>
    /// Stops a share that is running.
    /// </summary>
    void stopShare();

    bool isShowViewLayoutButton();

    bool isShowShareScreenButton();
    /// <summary>
    /// Matches onShareScreenButtonTextUpdate.
    /// </summary>
    bool isShowStopShareText();

    void retrySendInviteEmail();

    bool getIsShowInvite();

    // True if the air hub can parse the content.
    bool startWhiteBoard();

    // True if stop local share successfully.
    bool stopWhiteBoard();

    /// <summary>
    /// Matches onLDOfWhiteboardChanged.
    /// </summary>
    bool isLDOfWhiteboardEnabled();

    EWhiteboardSharingResult getWhiteboardSharingResutl();
}
