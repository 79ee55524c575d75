/*
 * Declares the contracts for meeting-screen view models: control panel, join process, contact
 * rows, local share, moderator assignment, participant operations, invites by company and by
 * email, share-screen tabs and thumbnail. Most observable values follow one pattern: a get-only
 * property, a nested delegate type, an event carrying the new value, and a plain getX method
 * returning the same value. Each interface also has an init/clean pair and an addSink/removeSink
 * pair typed to its own sink interface, plus command methods. Every interface extends
 * INotifyPropertyChanged, ViewModels.IViewModel and a matching *Native interface, so an
 * implementer must satisfy all three as well.
 */
namespace DranoNex
{
    public partial interface ITsInMeetingControlPanelViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsInMeetingControlPanelViewModelNative
    {
        /// <summary>
        /// Re-declares the inherited INotifyPropertyChanged event with the same signature. A class
        /// with one public PropertyChanged event implicitly satisfies both declarations. The
        /// PropertyChanged arguments carry only a property name, while the typed events below pass
        /// the value itself.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// MarshalAs(U1) marshals the bool as a single byte instead of the default four-byte Win32
        /// BOOL. The attribute has to match the layout on the native side of the boundary. That is
        /// why every bool getter, parameter and return in this file has it, and the double, int,
        /// long, string and enum members do not.
        /// </summary>
        bool AudioMuteStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        /// <summary>
        /// The delegate is nested in the interface, so its full name is
        /// ITsInMeetingControlPanelViewModel.OnAudioMuteStatusDelegate. Delegates with the same
        /// short name in other interfaces are separate types.
        /// </summary>
        public delegate void OnAudioMuteStatusDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool audioMuteStatus);
        /// <summary>
        /// Handlers get the new mute value as an argument, so they do not have to call back into
        /// the view model to read AudioMuteStatus.
        /// </summary>
        event OnAudioMuteStatusDelegate OnAudioMuteStatus;
        bool VideoMuteStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnVideoMuteStatusDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool videoMuteStatus);
        event OnVideoMuteStatusDelegate OnVideoMuteStatus;
        bool SpeakerDeviceConnectStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnSpeakerDeviceConnectStatusDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool speakerDeviceConnectStatus);
        event OnSpeakerDeviceConnectStatusDelegate OnSpeakerDeviceConnectStatus;
        bool VideoDeviceConnectStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnVideoDeviceConnectStatusDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool videoDeviceConnectStatus);
        event OnVideoDeviceConnectStatusDelegate OnVideoDeviceConnectStatus;
        bool AudioDisableMuteStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnAudioDisableMuteStatusDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool audioDisableMuteStatus);
        event OnAudioDisableMuteStatusDelegate OnAudioDisableMuteStatus;
        bool VideoDisableMuteStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnVideoDisableMuteStatusDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool videoDisableMuteStatus);
        event OnVideoDisableMuteStatusDelegate OnVideoDisableMuteStatus;
        bool MicDeviceConnectStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnMicDeviceConnectStatusDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool micDeviceConnectStatus);
        event OnMicDeviceConnectStatusDelegate OnMicDeviceConnectStatus;
        /// <summary>
        /// Volume is a double with no range stated here. setSpeakerVolume takes the same type, so a
        /// value read here can be passed straight back.
        /// </summary>
        double SpeakerVolume { get; }
        public delegate void OnSpeakerVolumeDelegate(double speakerVolume);
        event OnSpeakerVolumeDelegate OnSpeakerVolume;
        int ParticipantCount { get; }
        public delegate void OnParticipantCountDelegate(int participantCount);
        event OnParticipantCountDelegate OnParticipantCount;
        string MeetingId { get; }
        public delegate void OnMeetingIdDelegate(string meetingId);
        event OnMeetingIdDelegate OnMeetingId;
        bool IsBreakoutRoom { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsBreakoutRoomDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isBreakoutRoom);
        event OnIsBreakoutRoomDelegate OnIsBreakoutRoom;
        bool IsHostOrModerator { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsHostOrModeratorDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isHostOrModerator);
        event OnIsHostOrModeratorDelegate OnIsHostOrModerator;
        bool IsShowInvite { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsShowInviteDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isShowInvite);
        event OnIsShowInviteDelegate OnIsShowInvite;
        /// <summary>
        /// From here to the end of the event list, the events have no backing property or getter.
        /// They are notifications, so a subscriber that needs the last value, such as network
        /// status, has to keep it itself.
        /// </summary>
        public delegate void OnMeetingEndDelegate();
        event OnMeetingEndDelegate OnMeetingEnd;
        public delegate void OnNetworkConnectedStatusUpdatedDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool status);
        event OnNetworkConnectedStatusUpdatedDelegate OnNetworkConnectedStatusUpdated;
        public delegate void OnShowLeaveMeetingDialogDelegate();
        event OnShowLeaveMeetingDialogDelegate OnShowLeaveMeetingDialog;
        public delegate void OnShowAssignModeratorViewDelegate();
        event OnShowAssignModeratorViewDelegate OnShowAssignModeratorView;
        public delegate void OnViewLayoutShowStatusUpdatedDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable);
        event OnViewLayoutShowStatusUpdatedDelegate OnViewLayoutShowStatusUpdated;
        /// <summary>
        /// The parameter has the same name as IsHostOrModerator, but it arrives on a separate
        /// event. Nothing in the interface says the two events fire together, so listening to one
        /// does not cover the other.
        /// </summary>
        public delegate void OnParticipantRoleUpdatedDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isHostOrModerator);
        event OnParticipantRoleUpdatedDelegate OnParticipantRoleUpdated;
        public delegate void OnShareScreenButtonShowStatusUpdateDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isShow);
        event OnShareScreenButtonShowStatusUpdateDelegate OnShareScreenButtonShowStatusUpdate;
        /// <summary>
        /// isStop chooses between the two share-button captions. isShowStopShareText gives the same
        /// flag on demand for a view that has not yet received this event.
        /// </summary>
        public delegate void OnShareScreenButtonTextUpdateDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isStop);
        event OnShareScreenButtonTextUpdateDelegate OnShareScreenButtonTextUpdate;
        public delegate void OnShowStopScreenSharingErrorDelegate();
        event OnShowStopScreenSharingErrorDelegate OnShowStopScreenSharingError;
        /// <summary>
        /// Both invite-result events pass an EInvitationResultType named errorType. Company and
        /// email invites report on separate events, so a subscriber tells them apart by which event
        /// fired, not by the argument.
        /// </summary>
        public delegate void OnInviteEmailResultDelegate(EInvitationResultType errorType);
        event OnInviteEmailResultDelegate OnInviteEmailResult;
        public delegate void OnInviteCompanyResultDelegate(EInvitationResultType errorType);
        event OnInviteCompanyResultDelegate OnInviteCompanyResult;
        public delegate void OnWhiteboardSharingResultDelegate(EWhiteboardSharingResult result);
        event OnWhiteboardSharingResultDelegate OnWhiteboardSharingResult;
        public delegate void OnLDOfWhiteboardChangedDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEnable);
        event OnLDOfWhiteboardChangedDelegate OnLDOfWhiteboardChanged;
        /// <summary>
        /// init and clean are the lifecycle pair. Every interface in this file declares both with
        /// no arguments and no result.
        /// </summary>
        void init();
        void clean();
        /// <summary>
        /// Sinks are registered and removed with matching calls typed to
        /// ITsInMeetingControlPanelViewModelSink. Sinks go through these methods, separate from the
        /// C# events above.
        /// </summary>
        void addSink(ITsInMeetingControlPanelViewModelSink sink);
        void removeSink(ITsInMeetingControlPanelViewModelSink sink);
        /// <summary>
        /// The getX methods return the same values as the matching properties. This gives two ways
        /// to read one value, the second as an ordinary method call.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getAudioMuteStatus();
        /// <summary>
        /// Only audio mute, video mute and speaker volume have setters. Device-connect and
        /// disable-mute statuses can only be read.
        /// </summary>
        void setAudioMuteStatus([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool status);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getVideoMuteStatus();
        void setVideoMuteStatus([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool status);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getSpeakerDeviceConnectStatus();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getVideoDeviceConnectStatus();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getAudioDisableMuteStatus();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getVideoDisableMuteStatus();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getMicDeviceConnectStatus();
        double getSpeakerVolume();
        void setSpeakerVolume(double volume);
        int getParticipantCount();
        string getMeetingId();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsBreakoutRoom();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsHostOrModerator();
        /// <summary>
        /// There are three separate exit commands, and the interface gives no order between them.
        /// OnShowLeaveMeetingDialog and OnShowAssignModeratorView are the exit-related prompts a
        /// view can react to.
        /// </summary>
        void tryToLeaveMeeting();
        void leaveMeeting();
        void endMeeting();
        /// <summary>
        /// startShare, cancelShare and stopShare take no arguments and return nothing. Outcomes can
        /// only come back through events such as OnShowStopScreenSharingError or
        /// OnShareScreenButtonTextUpdate.
        /// </summary>
        void startShare();
        void cancelShare();
        void stopShare();
        /// <summary>
        /// These three queries match OnViewLayoutShowStatusUpdated,
        /// OnShareScreenButtonShowStatusUpdate and OnShareScreenButtonTextUpdate. A view can read
        /// the current state on demand instead of waiting for the next event.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool isShowViewLayoutButton();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool isShowShareScreenButton();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool isShowStopShareText();
        /// <summary>
        /// Takes no addresses, so a retry can only use whatever input the implementation already
        /// holds.
        /// </summary>
        void retrySendInviteEmail();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsShowInvite();
        /// <summary>
        /// Start and stop return a bool straight away. The sharing result is also exposed as
        /// OnWhiteboardSharingResult and as getWhiteboardSharingResutl, so there are three ways to
        /// see an outcome.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool startWhiteBoard();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool stopWhiteBoard();
        /// <summary>
        /// Matches OnLDOfWhiteboardChanged. This is the query form of that event's isEnable value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool isLDOfWhiteboardEnabled();
        EWhiteboardSharingResult getWhiteboardSharingResutl();
    }

    public partial interface ITsInmeetingProcessViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsInmeetingProcessViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event passes two separate flags, so a handler can tell a first password request
        /// apart from a rejected one by reading invalidePassword along with needPassword.
        /// </summary>
        public delegate void OnMeetingRequirePasswordDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool needPassword, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool invalidePassword);
        event OnMeetingRequirePasswordDelegate OnMeetingRequirePassword;
        /// <summary>
        /// Gives the current error type as an EInMeetingProcessType. getCurMeetingErrorType returns
        /// the same type, so the state can be read again on demand.
        /// </summary>
        public delegate void OnUpdateCurMeetingErrorTypeDelegate(EInMeetingProcessType curMeetingErrorType);
        event OnUpdateCurMeetingErrorTypeDelegate OnUpdateCurMeetingErrorType;
        void init();
        void clean();
        void addSink(ITsInmeetingProcessViewModelSink sink);
        void removeSink(ITsInmeetingProcessViewModelSink sink);
        /// <summary>
        /// The password goes in as a plain string with no result. Whether it worked can only be
        /// seen through a later OnMeetingRequirePassword or OnUpdateCurMeetingErrorType.
        /// </summary>
        void continueWithPassword(string strMeetingPassword);
        void leaveMeeting();
        /// <summary>
        /// Along with leaveMeeting, this is the only way to respond to a declined-join state.
        /// Neither method takes arguments.
        /// </summary>
        void hideDeclineJoinAlert();
        EInMeetingProcessType getCurMeetingErrorType();
        string getPmn();
        string getMeetingName();
    }

    public partial interface ITsInviteContactViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsInviteContactViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        string DisplayName { get; }
        public delegate void OnDisplayNameDelegate(string displayName);
        event OnDisplayNameDelegate OnDisplayName;
        string HeadshotUrl { get; }
        public delegate void OnHeadshotUrlDelegate(string headshotUrl);
        event OnHeadshotUrlDelegate OnHeadshotUrl;
        string InitialsAvatarName { get; }
        public delegate void OnInitialsAvatarNameDelegate(string initialsAvatarName);
        event OnInitialsAvatarNameDelegate OnInitialsAvatarName;
        /// <summary>
        /// The headshot colour is a long, unlike the string values around it. getHeadshotColor
        /// returns the same type.
        /// </summary>
        long HeadshotColor { get; }
        public delegate void OnHeadshotColorDelegate(long headshotColor);
        event OnHeadshotColorDelegate OnHeadshotColor;
        string Subtitle { get; }
        public delegate void OnSubtitleDelegate(string subtitle);
        event OnSubtitleDelegate OnSubtitle;
        bool IsRoomExtension { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsRoomExtensionDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isRoomExtension);
        event OnIsRoomExtensionDelegate OnIsRoomExtension;
        bool IsGuest { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsGuestDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isGuest);
        event OnIsGuestDelegate OnIsGuest;
        /// <summary>
        /// Several addresses come back as one string. This interface says nothing about how they
        /// are separated.
        /// </summary>
        string EmailAddresses { get; }
        public delegate void OnEmailAddressesDelegate(string emailAddresses);
        event OnEmailAddressesDelegate OnEmailAddresses;
        bool IsInMeeting { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsInMeetingDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isInMeeting);
        event OnIsInMeetingDelegate OnIsInMeeting;
        /// <summary>
        /// Here the sink methods come before init and clean in the declaration list. Declaration
        /// order has no effect on the contract.
        /// </summary>
        void addSink(ITsInviteContactViewModelSink sink);
        void removeSink(ITsInviteContactViewModelSink sink);
        void init();
        void clean();
        /// <summary>
        /// Returns void, so the interface gives no direct result from this call. size is a plain
        /// int with no unit or range stated.
        /// </summary>
        void loadPhotoUriWithSize(int size);
        /// <summary>
        /// The id has no property or change event, so it cannot change while a consumer is
        /// subscribed. It is a long, the same element type that
        /// ITsRoomInviteByCompanyViewModel.invite takes.
        /// </summary>
        long getId();
        string getDisplayName();
        string getHeadshotUrl();
        string getInitialsAvatarName();
        long getHeadshotColor();
        string getSubtitle();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsRoomExtension();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsGuest();
        string getEmailAddresses();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsInMeeting();
    }
        
    public partial interface ITsLocalShareControlPanelViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsLocalShareControlPanelViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This delegate has the same short name as the one in ITsInMeetingControlPanelViewModel,
        /// but it is a separate nested type. One handler method can subscribe to both, but a
        /// delegate instance made for one will not convert to the other.
        /// </summary>
        public delegate void OnNetworkConnectedStatusUpdatedDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool status);
        event OnNetworkConnectedStatusUpdatedDelegate OnNetworkConnectedStatusUpdated;
        public delegate void OnShowStopScreenSharingErrorDelegate();
        event OnShowStopScreenSharingErrorDelegate OnShowStopScreenSharingError;
        void init();
        void clean();
        void addSink(ITsLocalShareControlPanelViewModelSink sink);
        void removeSink(ITsLocalShareControlPanelViewModelSink sink);
        /// <summary>
        /// The panel has only two commands, and neither returns a result. Errors come back only
        /// through OnShowStopScreenSharingError and the network event.
        /// </summary>
        void convertToMeetingFromLocalShare();
        void stopShare();
    }

    public partial interface ITsMeetingAssignModeratorViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsMeetingAssignModeratorViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        bool IsSearchModel { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsSearchModelDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSearchModel);
        event OnIsSearchModelDelegate OnIsSearchModel;
        /// <summary>
        /// HasPstnOnly, like IsSearchModel, has a property, an event and a getter. Neither has a
        /// setter; search mode can change only through other calls on this interface.
        /// </summary>
        bool HasPstnOnly { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnHasPstnOnlyDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool hasPstnOnly);
        event OnHasPstnOnlyDelegate OnHasPstnOnly;
        /// <summary>
        /// success is the only feedback for assignModerators and assignNoModerator, which both
        /// return void.
        /// </summary>
        public delegate void OnAssignModeratorDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool success);
        event OnAssignModeratorDelegate OnAssignModerator;
        /// <summary>
        /// This event passes the participant list itself. OnUpdateSearchBar and ShouldLeaveMeeting
        /// take no arguments.
        /// </summary>
        public delegate void OnListUpdateDelegate(System.Collections.Generic.List<DranoNex.IParticipantViewModel> participants);
        event OnListUpdateDelegate OnListUpdate;
        public delegate void OnUpdateSearchBarDelegate();
        event OnUpdateSearchBarDelegate OnUpdateSearchBar;
        public delegate void ShouldLeaveMeetingDelegate();
        event ShouldLeaveMeetingDelegate ShouldLeaveMeeting;
        public delegate void OnNetworkConnectedStatusUpdatedDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool status);
        event OnNetworkConnectedStatusUpdatedDelegate OnNetworkConnectedStatusUpdated;        
        void init();
        void clean();
        void addSink(ITsMeetingAssignModeratorViewModelSink sink);
        void removeSink(ITsMeetingAssignModeratorViewModelSink sink);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsSearchModel();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getHasPstnOnly();
        /// <summary>
        /// These four methods form a section-and-row lookup. A view reads numberOfSection, then the
        /// sectionType and numberOfRowsInSection of each section, then cellForRowAtIndex for each
        /// (section, index) pair. All arguments are plain ints, and no range is declared.
        /// </summary>
        int numberOfSection();
        EAssignModeratorSectionType sectionType(int section);
        int numberOfRowsInSection(int section);
        DranoNex.IParticipantViewModel cellForRowAtIndex(int section, int index);
        /// <summary>
        /// count returns an int, while getCheckedCount returns a long. Callers comparing the two
        /// have to widen the int.
        /// </summary>
        int count();
        void assignModerators();
        void assignNoModerator();
        /// <summary>
        /// Selection is keyed by a string pid. checkParticipant, uncheckParticipant and
        /// isParticipantSelectedAsModerator all use the same key.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool isParticipantSelectedAsModerator(string pid);
        long getCheckedCount();
        /// <summary>
        /// Returns the selected participants as a List. getCheckedCount gives the count without
        /// building that list.
        /// </summary>
        System.Collections.Generic.List<DranoNex.IParticipantViewModel> getCheckedParticipantList();
        void leaveMeeting();
        void loadParticipants();
        void checkParticipant(string pid);
        void uncheckParticipant(string pid);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool isCurrentUserHostOrModerator();
        /// <summary>
        /// Takes a filter string and returns nothing. The results come back through the section/row
        /// lookup and OnListUpdate.
        /// </summary>
        void search(string filter);
    }
    public partial interface ITsMeetingParticipantsOperationViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsMeetingParticipantsOperationViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        int ParticipantsCount { get; }
        public delegate void OnParticipantsCountDelegate(int participantsCount);
        event OnParticipantsCountDelegate OnParticipantsCount;
        public delegate void OnParticipantsListUpdateDelegate();
        event OnParticipantsListUpdateDelegate OnParticipantsListUpdate;
        void init();
        void clean();
        void addSink(ITsMeetingParticipantsOperationViewModelSink sink);
        void removeSink(ITsMeetingParticipantsOperationViewModelSink sink);
        /// <summary>
        /// Two flags per call: muteAll picks mute or unmute, and disable is passed separately. The
        /// video form takes the same pair in the same order.
        /// </summary>
        void audioMuteAll([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool muteAll, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disable);
        void videoMuteAll([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool muteAll, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disable);
        void showAllParticipants();
        void allowEveryoneShare([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allow);
        /// <summary>
        /// The flag is named allowJoin, so true stands for an open meeting even though the method
        /// name mentions locking.
        /// </summary>
        void lockOrUnlockMeeting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowJoin);
        /// <summary>
        /// These updates take IParticipantViewModel, while the paged getter returns
        /// IParticipantOperationViewModel. Callers deal with two different participant interfaces.
        /// </summary>
        void updateParticipantAudioStats(DranoNex.IParticipantViewModel participant);
        void updateParticipantVideoStats(DranoNex.IParticipantViewModel participant);
        /// <summary>
        /// OnParticipantsListUpdate passes no data. After it fires, a view re-reads rows through
        /// getParticipantsByPageIndex and the count through getParticipantsCount.
        /// </summary>
        void loadParticipantsList();
        /// <summary>
        /// Pages are chosen by a start page index and a page count. For example, (2, 1) asks for
        /// only the third page if indexing starts at zero. No bounds are stated here.
        /// </summary>
        System.Collections.Generic.List<DranoNex.IParticipantOperationViewModel> getParticipantsByPageIndex(int beginPageIndex, int pageCount);
        int getParticipantsCount();
    }
    public partial interface ITsRoomInviteByCompanyViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsRoomInviteByCompanyViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        bool IsAllowInvite { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsAllowInviteDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isAllowInvite);
        event OnIsAllowInviteDelegate OnIsAllowInvite;
        /// <summary>
        /// The event gives only a result count. Handlers then fetch rows in windows with
        /// getSearchResultList(index, length), for example (0, 20) for the first twenty if there
        /// are that many.
        /// </summary>
        public delegate void OnSearchResultReadyDelegate(int count);
        event OnSearchResultReadyDelegate OnSearchResultReady;
        void addSink(ITsRoomInviteByCompanyViewModelSink sink);
        void removeSink(ITsRoomInviteByCompanyViewModelSink sink);
        void init();
        void clean();
        /// <summary>
        /// Company invites take numeric person ids. The email variant takes address strings, so the
        /// two invite methods cannot share a list.
        /// </summary>
        void invite(System.Collections.Generic.List<long> personIds);
        void search(string keyword);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsAllowInvite();
        System.Collections.Generic.List<DranoNex.ITsInviteContactViewModel> getSearchResultList(int index, int length);
    }

    public partial interface ITsRoomInviteByEmailViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsRoomInviteByEmailViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        string Subject { get; }
        public delegate void OnSubjectDelegate(string subject);
        event OnSubjectDelegate OnSubject;
        string Content { get; }
        public delegate void OnContentDelegate(string content);
        event OnContentDelegate OnContent;
        bool IsAllowInvite { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsAllowInviteDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isAllowInvite);
        event OnIsAllowInviteDelegate OnIsAllowInvite;
        /// <summary>
        /// The ready flag has a property, an event and a getter. A failure comes only as the
        /// separate no-argument OnGetEmailInvitationRenderFailed event.
        /// </summary>
        bool EmailInvitationRenderReady { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnEmailInvitationRenderReadyDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool emailInvitationRenderReady);
        event OnEmailInvitationRenderReadyDelegate OnEmailInvitationRenderReady;
        public delegate void OnGetEmailInvitationRenderFailedDelegate();
        event OnGetEmailInvitationRenderFailedDelegate OnGetEmailInvitationRenderFailed;
        public delegate void OnSearchResultReadyDelegate(int count);
        event OnSearchResultReadyDelegate OnSearchResultReady;
        void addSink(ITsRoomInviteByEmailViewModelSink sink);
        void removeSink(ITsRoomInviteByEmailViewModelSink sink);
        void init();
        void clean();
        string getSubject();
        string getContent();
        /// <summary>
        /// Takes address strings. Results are reported on ITsInMeetingControlPanelViewModel's
        /// OnInviteEmailResult, not on this interface.
        /// </summary>
        void invite(System.Collections.Generic.List<string> emailList);
        void search(string keyword);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsAllowInvite();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getEmailInvitationRenderReady();
        System.Collections.Generic.List<DranoNex.ITsInviteContactViewModel> getSearchResultList(int index, int length);
        /// <summary>
        /// Returns void, not a Task, so it cannot be awaited despite its name. The interface
        /// declares render-ready and render-failed events, but no declaration ties them to this
        /// call.
        /// </summary>
        void getEmailTemplateAsync();
    }

    public partial interface ITsShareScreenPageControlViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsShareScreenPageControlViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        void init();
        void clean();
        void addSink(ITsShareScreenPageControlViewModelSink sink);
        void removeSink(ITsShareScreenPageControlViewModelSink sink);
        /// <summary>
        /// The argument type is EShareScreenTabPage, though the parameter is named guideType. Only
        /// the enum type limits which pages can be passed.
        /// </summary>
        void setShareScreenTabPage(EShareScreenTabPage guideType);
        void cancelShare();
    }
    public partial interface ITsThumbnailViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsThumbnailViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The thumbnail's viewport is an IViewPortViewModel with its own change event, so a
        /// consumer that keeps the old instance has to swap it when OnThumbnailViewPort fires.
        /// </summary>
        DranoNex.IViewPortViewModel ThumbnailViewPort { get; }
        public delegate void OnThumbnailViewPortDelegate(DranoNex.IViewPortViewModel thumbnailViewPort);
        event OnThumbnailViewPortDelegate OnThumbnailViewPort;
        /// <summary>
        /// Position and Size are enums with setters further down, while the properties themselves
        /// are get-only. Writes go through setPosition and setSize, and changes come back on
        /// OnPosition and OnSize.
        /// </summary>
        EIconPosition Position { get; }
        public delegate void OnPositionDelegate(EIconPosition position);
        event OnPositionDelegate OnPosition;
        EIconSize Size { get; }
        public delegate void OnSizeDelegate(EIconSize size);
        event OnSizeDelegate OnSize;
        bool IsVisible { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnIsVisibleDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVisible);
        event OnIsVisibleDelegate OnIsVisible;
        /// <summary>
        /// Enable has no setter in this interface, unlike IsVisible. A consumer can only read it or
        /// watch OnEnable.
        /// </summary>
        bool Enable { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get; }
        public delegate void OnEnableDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable);
        event OnEnableDelegate OnEnable;
        public delegate void OnNoNetworkConnectionDelegate();
        event OnNoNetworkConnectionDelegate OnNoNetworkConnection;
        /// <summary>
        /// OnNoNetworkConnection and OnAdjustFailed take no arguments. They are the only failure
        /// signals here, and none of the setters return a result.
        /// </summary>
        public delegate void OnAdjustFailedDelegate();
        event OnAdjustFailedDelegate OnAdjustFailed;
        void init();
        void clean();
        void addSink(ITsThumbnailViewModelSink sink);
        void removeSink(ITsThumbnailViewModelSink sink);
        DranoNex.IViewPortViewModel getThumbnailViewPort();
        EIconPosition getPosition();
        EIconSize getSize();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getIsVisible();
        void setIsVisible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVisible);
        void setPosition(EIconPosition position);
        void setSize(EIconSize size);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool getEnable();
        /// <summary>
        /// Width and height are doubles, and their units are not stated. The call returns nothing,
        /// so any effect shows up only through the other properties and events.
        /// </summary>
        void setActiveCellSize(double width, double height);
    }
}
