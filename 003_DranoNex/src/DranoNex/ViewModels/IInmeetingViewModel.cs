using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    // refer to IWellcomeViewModel
    public partial interface IInmeetingViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IInmeetingViewModelNative
    {
        /// <summary>
        /// Redeclaring PropertyChanged hides the member inherited from INotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets the value of participant's count
        /// </summary>
        int ParticipantCount { get; }

        /// <summary>
        /// OnParticipantCount delegate.
        /// </summary>
        /// <param name="participantCount"></param>
        public delegate void OnParticipantCountDelegate(int participantCount);

        /// <summary>
        /// OnParticipantCount event
        /// </summary>
        public event OnParticipantCountDelegate? OnParticipantCount;

        /// <summary>
        /// The flag is true when muted, and it is marshalled as U1.
        /// </summary>
        public delegate void OnMuteUpdatedDelegate([MarshalAs(UnmanagedType.U1)] bool ismute);
        public event OnMuteUpdatedDelegate? OnMuteUpdated;
        /// <summary>
        /// The flag is true when video is on, and it is marshalled as U1.
        /// </summary>
        public delegate void OnVideoUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool ison);
        public event OnVideoUpdateDelegate? OnVideoUpdate;
        public delegate void OnRecordingStatusDelegate(ERecordingStatus status);
        public event OnRecordingStatusDelegate? OnRecordingStatus;
        /// <summary>
        /// The whiteboard state arrives together with the layout, so handlers get both in one call.
        /// </summary>
        public delegate void OnMeetingLayoutModeChangedDelegate(EHostMeetingLayoutType env, [MarshalAs(UnmanagedType.U1)] bool isWhiteboardOpen);
        public event OnMeetingLayoutModeChangedDelegate? OnMeetingLayoutModeChanged;
        /// <summary>
        /// The local participant is passed at connect time.
        /// </summary>
        public delegate void OnMeetingConnectingDelegate(IParticipantViewModel local);
        public event OnMeetingConnectingDelegate? OnMeetingConnecting;
        public delegate void OnMeetingEndDelegate();
        public event OnMeetingEndDelegate? OnMeetingEnd;
        /// <summary>
        /// Only the meeting id of the other meeting is passed.
        /// </summary>
        public delegate void OnJoinAnotherMeetingDelegate(string meetingId);
        public event OnJoinAnotherMeetingDelegate? OnJoinAnotherMeeting;
        public delegate void OnWaitingRoomDeniedDelegate();
        public event OnWaitingRoomDeniedDelegate? OnWaitingRoomDenied;
        public delegate void OnMeetingStateDelegate(EMeetingState state);
        public event OnMeetingStateDelegate? OnMeetingState;
        /// <summary>
        /// Nine arguments arrive in a fixed order; three are strings and four are bools marshalled
        /// as U1, so native callers must match that order exactly.
        /// </summary>
        public delegate void OnShowShareGuideDelegate(string meetingId, string paircode, [MarshalAs(UnmanagedType.U1)] bool istab, [MarshalAs(UnmanagedType.U1)] bool isShowCameraPreview, InmeetingShareGuideType guideType, string meetingPassword, [MarshalAs(UnmanagedType.U1)] bool isShowHDMITab, [MarshalAs(UnmanagedType.U1)] bool isShowWirelessly, string wirelessPaircode);
        public event OnShowShareGuideDelegate? OnShowShareGuide;
        public delegate void OnHideShareGuideDelegate();
        public event OnHideShareGuideDelegate? OnHideShareGuide;
        /// <summary>
        /// Two separate permissions arrive: sharing allowed for everyone and sharing allowed for
        /// the room.
        /// </summary>
        public delegate void OnMeetingSharingDelegate([MarshalAs(UnmanagedType.U1)] bool isEveryoneAllowSharing, [MarshalAs(UnmanagedType.U1)] bool isRoomsAllowSharing);
        public event OnMeetingSharingDelegate? OnMeetingSharing;
        public delegate void OnEnterViewDelegate();
        public event OnEnterViewDelegate? OnEnterView;
        public delegate void OnLeaveViewDelegate();
        public event OnLeaveViewDelegate? OnLeaveView;
        public delegate void OnSwapDelegate();
        public event OnSwapDelegate? OnSwap;
        /// <summary>
        /// The start and end events share the EMeetingTransitionType argument, so a handler can
        /// pair them.
        /// </summary>
        public delegate void OnTransitionStartDelegate(EMeetingTransitionType transitionType);
        public event OnTransitionStartDelegate? OnTransitionStart;
        public delegate void OnTransitionEndDelegate(EMeetingTransitionType transitionType);
        public event OnTransitionEndDelegate? OnTransitionEnd;
        /// <summary>
        /// The webinar name arrives only when the waiting session begins.
        /// </summary>
        public delegate void OnWaitingSessionBeginDelegate(string webinarName);
        public event OnWaitingSessionBeginDelegate? OnWaitingSessionBegin;
        public delegate void OnWaitingSessionEndDelegate();
        public event OnWaitingSessionEndDelegate? OnWaitingSessionEnd;
        public delegate void OnPracticSessionBeginDelegate();
        public event OnPracticSessionBeginDelegate? OnPracticSessionBegin;
        public delegate void OnPracticSessionEndDelegate();
        public event OnPracticSessionEndDelegate? OnPracticSessionEnd;
        /// <summary>
        /// The time arrives as a preformatted string, not a number.
        /// </summary>
        public delegate void OnLiveSessionBeginDelegate(string timeStr);
        public event OnLiveSessionBeginDelegate? OnLiveSessionBegin;
        public delegate void OnLiveSessionEndDelegate();
        public event OnLiveSessionEndDelegate? OnLiveSessionEnd;
        /// <summary>
        /// Each update sends the time as a string, in the same form as OnLiveSessionBegin.
        /// </summary>
        public delegate void OnLiveTimeUpdatedDelegate(string timeStr);
        public event OnLiveTimeUpdatedDelegate? OnLiveTimeUpdated;
        public delegate void OnDebriefSessionBeginDelegate();
        public event OnDebriefSessionBeginDelegate? OnDebriefSessionBegin;
        public delegate void OnDebriefSessionEndDelegate();
        public event OnDebriefSessionEndDelegate? OnDebriefSessionEnd;
        public delegate void OnWebinarErrorDelegate(EWebinarError errorCode);
        public event OnWebinarErrorDelegate? OnWebinarError;
        
        public delegate void OnLeaveMeetingErrorPageDelegate();
        public event OnLeaveMeetingErrorPageDelegate? OnLeaveMeetingErrorPage;
        
        /// <summary>
        /// Three separate counts arrive, one each for raise hand, speed up and slow down.
        /// </summary>
        public delegate void OnReactionSummaryDelegate(int raiseHandCount, int speedUpCount, int slowDownCount);
        public event OnReactionSummaryDelegate? OnReactionSummary;
        /// <summary>
        /// This has the same shape as the banner's OnRoomsUiEventDelegate.
        /// </summary>
        public delegate void OnReactionNotificationDelegate(RoomsUiEvent uiEvent, [MarshalAs(UnmanagedType.U1)] bool isHidden);
        public event OnReactionNotificationDelegate? OnReactionNotification;
        
        public delegate void OnE2eeUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool isE2eeEnabled);
        public event OnE2eeUpdateDelegate? OnE2eeUpdate;

        public delegate void OnEnableCcDelegate([MarshalAs(UnmanagedType.U1)] bool isCcEnabled);
        public event OnEnableCcDelegate? OnEnableCc;

        /// <summary>
        /// The full list of transcript events is passed each time.
        /// </summary>
        public delegate void OnCcEventDelegate(List<TranscriptEventItem> eventData);
        public event OnCcEventDelegate? OnCcEvent;

        /// <summary>
        /// The layout and text size arrive together.
        /// </summary>
        public delegate void OnCcSettingUpdateDelegate(ClosedCaptionsLayoutType layout, ClosedCaptionsTextSize textSize);
        public event OnCcSettingUpdateDelegate? OnCcSettingUpdate;

        public delegate void OnNoHdmiCableDelegate([MarshalAs(UnmanagedType.U1)] bool isNoHdmiCable);
        public event OnNoHdmiCableDelegate? OnNoHdmiCable;

        public delegate void OnEnableShareHDMIAudioUpdatedDelegate([MarshalAs(UnmanagedType.U1)] bool isEnable);

        /// <summary>
        /// OnEnableShareHDMIAudioUpdated event
        /// </summary>
        public event OnEnableShareHDMIAudioUpdatedDelegate? OnEnableShareHDMIAudioUpdated;

        /// <summary>
        /// Three flags arrive in order: capture device signalled, manual HDMI supported, then auto
        /// HDMI.
        /// </summary>
        public delegate void OnHdmiCaptureVideoDeviceStatusChangedDelegate([MarshalAs(UnmanagedType.U1)] bool isHDMICaptureDeviceSignaled, [MarshalAs(UnmanagedType.U1)] bool isSupportManualHdmi, [MarshalAs(UnmanagedType.U1)] bool isAutoHdmi);
        public event OnHdmiCaptureVideoDeviceStatusChangedDelegate? OnHdmiCaptureVideoDeviceStatusChanged;

        public delegate void OnRoomConnectionStatusUpdateDelegate(EMeetingRoomConnectionStatus status);
        public event OnRoomConnectionStatusUpdateDelegate? OnRoomConnectionStatusUpdate;

        /// <summary>
        /// The signal of speaking participant update
        /// </summary>
        /// <param name="speaker">IParticipantViewModel</param>
        public delegate void OnSpeakingParticipantUpdateDelegate(IParticipantViewModel speaker);

        /// <summary>
        /// OnSpeakingParticipantUpdate event
        /// </summary>
        public event OnSpeakingParticipantUpdateDelegate? OnSpeakingParticipantUpdate;

        /// <summary>
        ///  init call whenever enter/refresh the inmeeting page
        /// </summary>
        void init();

        /// <summary>
        /// Clean call whenever leave the inmeeting page
        /// </summary>
        void clean();

        /// <summary>
        /// Sinks are interface references; removal needs the same instance that was added.
        /// </summary>
        void addSink(IInmeetingViewModelSink sink);

        /// <summary>
        /// This removes the same instance given to addSink.
        /// </summary>
        void removeSink(IInmeetingViewModelSink sink);

        /// <summary>
        /// trigger the join meeting detail page
        /// </summary>
        /// <param name="meetingId">meeting id to join</param>
        void joinMeeting(string meetingId);
        /// <summary>
        /// This takes no arguments, so it has no id to go on.
        /// </summary>
        void recoverMeeting();

        /// <summary>
        /// Gets whether the local user is muted.
        /// </summary>
        /// <returns>true if local user is muted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isMute();

        /// <summary>
        /// Gets whether the video video of local user.
        /// </summary>
        /// <returns>true if the video of local user has video</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isVideoOn();

        /// <summary>
        /// Gets meeting recording status.
        /// </summary>
        /// <returns>ERecordingStatus</returns>
        ERecordingStatus getRecordingStatus();

        /// <summary>
        /// Gets meeting recording duration second.
        /// </summary>
        /// <returns>meeting recording duration second</returns>
        long getRecordingDuration();

        /// <summary>
        /// Gets current participant's count.
        /// </summary>
        /// <returns></returns>
        int getParticipantCount();

        /// <summary>
        /// This is a separate query from getParticipantCount, so the two counts are not assumed to
        /// match.
        /// </summary>
        int getDisplayParticipantCount();

        /// <summary>
        /// setAudioMuteStatus: call this interface when the user is clicking the unmute afford in any other UI, to sync the mute status with others.
        /// 当其他的glue7a界面自主调整了麦克风status，需要调用这个同步状态.
        /// </summary>
        void setAudioMuteStatus([MarshalAs(UnmanagedType.U1)] bool status);

        /// <summary>
        /// setVideoMuteStatus: call this interface when the user is clicking the mute video afford in any other UI, to sync the mute status with others.
        /// 当其他的glue7a界面自主调整了视频状态，需要调用这个同步状态.
        /// </summary>
        void setVideoMuteStatus([MarshalAs(UnmanagedType.U1)] bool status);

        /// <summary>
        /// The id is returned as a string.
        /// </summary>
        string getMeetingId();

        /// <summary>
        /// This takes no arguments.
        /// </summary>
        void leaveMeeting();

        /// <summary>
        /// bind display info for inmeeting page
        /// </summary>
        /// <param name="id">display id</param>
        void bindDisplayInfo(string id);

        /// <summary>
        /// Gets the room type of the current meeting
        /// </summary>
        /// <returns></returns>
        ERoomType getCurrentRoomType();

        /// <summary>
        /// The name is returned as a string.
        /// </summary>
        string getBreakoutRoomName();

        /// <summary>
        /// Video and mute state are set together in one call, in the order video first, then mute.
        /// </summary>
        void setMediaStatus([MarshalAs(UnmanagedType.U1)] bool isVideo, [MarshalAs(UnmanagedType.U1)] bool isMute);

        /// <summary>
        /// This returns the count for one reaction kind, matching the OnReactionSummary counts.
        /// </summary>
        int getReactionSummary(EReactionAction reaction);

        /// <summary>
        /// This uses the fully qualified name DranoNex.IChatViewModel, which is a different type
        /// from DranoNex.IChatViewModel.
        /// </summary>
        DranoNex.IChatViewModel getChatViewModel();

        /// <summary>
        /// The argument is a switch status enum, not a plain bool.
        /// </summary>
        void dynamicE2ee(EE2eeSwitchStatus e2eeStatus);

        /// <summary>
        /// This reads the same state that the OnEnableCc event reports.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool getCcEnabled();
        /// <summary>
        /// These getters read the state that the closed caption events report.
        /// </summary>
        List<TranscriptEventItem> getCcEvent();
        ClosedCaptionsLayoutType getCcLayoutType();
        ClosedCaptionsTextSize getCcTextSize();

        /// <summary>
        /// This reads the state that the OnEnableShareHDMIAudioUpdated event reports.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isEnableShareHDMIAudio();

        /// <summary>
        /// Gets whether the current client has started sharing.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isLocalSharing();

        /// <summary>
        /// get current speaking participant
        /// </summary>
        /// <returns></returns>
        IParticipantViewModel getCurrentSpeakingParticipant();
    }
}
