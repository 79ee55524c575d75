/*
 * Drives the room's home screen. It tells the view when to show or hide the card view and share
 * guide, and when a meeting, webinar or SIP meeting is joined or recovered. It also reports
 * changes to call, camera preview and HDMI states, and the outcome of passcode verification. In
 * turn, the view loads data, verifies a passcode, binds display info, logs out, toggles auto
 * feedback and sets up the share guide through the methods.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    public partial interface IRoomHomeViewModel : ViewModels.IViewModel, IRoomHomeViewModelNative, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler?       PropertyChanged;
        /// <summary>
        /// Hide state appears three ways: as this property, as the OnIsHideCardView event and as
        /// getIsHideCardView, each a one-byte marshalled bool.
        /// </summary>
        bool                                                IsHideCardView           { [return: MarshalAs(UnmanagedType.U1)] get; }
        delegate void                                       OnIsHideCardViewDelegate([MarshalAs(UnmanagedType.U1)] bool isHideCardView);
        event OnIsHideCardViewDelegate                      OnIsHideCardView;

        /// <summary>
        /// Subscribers receive eight positional values: meeting id, pair code, tab flag, guide
        /// type, password, HDMI-tab flag, wireless flag and wireless pair code. The three bools
        /// cross as one byte each, so the raising side and every handler must agree on this exact
        /// order.
        /// </summary>
        delegate void                                       OnShowShareGuideDelegate(string meetingId, string paircode, [MarshalAs(UnmanagedType.U1)] bool istab, ShareGuideType guideType, string meetingPassword, [MarshalAs(UnmanagedType.U1)] bool isShowHDMITab, [MarshalAs(UnmanagedType.U1)] bool isShowWirelessly, string wirelessPaircode);
        event OnShowShareGuideDelegate                      OnShowShareGuide;

        delegate void                                       OnHideShareGuideDelegate();
        event OnHideShareGuideDelegate                      OnHideShareGuide;

        delegate void                                       OnMeetingJoinDelegate           (string id);
        event OnMeetingJoinDelegate                         OnMeetingJoin;

        delegate void                                       OnMeetingRecoverDelegate        ();
        event OnMeetingRecoverDelegate                      OnMeetingRecover;

        delegate void                                       OnSimSignOutDelegate            ();
        event OnSimSignOutDelegate                          OnSimSignOut;

        delegate void                                       OnNetworkAvailableChangedDelegate([MarshalAs(UnmanagedType.U1)] bool available);
        event OnNetworkAvailableChangedDelegate             OnNetworkAvailableChanged;

        /// <summary>
        /// verifyPassCode returns void, and this event is the member in this interface that carries
        /// an isSuccess flag.
        /// </summary>
        delegate void                                       OnVerfyResultDelegate(          [MarshalAs(UnmanagedType.U1)] bool isSuccess);
        event OnVerfyResultDelegate                         OnVerfyResult;

        delegate void                                       OnEnterViewDelegate();
        event OnEnterViewDelegate                           OnEnterView;

        delegate void                                       OnLeaveViewDelegate();
        event OnLeaveViewDelegate                           OnLeaveView;

        delegate void                                       OnSwapDelegate();
        event OnSwapDelegate                                OnSwap;

        delegate void                                       OnJoinWebinarDelegate();
        event OnJoinWebinarDelegate                         OnJoinWebinar;

        delegate void                                       OnJoinSipMeetingDelegate(string meetId);
        event OnJoinSipMeetingDelegate                      OnJoinSipMeeting;

        // webinar part
        delegate void                                       OnWebinarErrorDelegate(EHomeviewWebinarError errorCode);
        /// <summary>
        /// Webinar failures arrive as an EHomeviewWebinarError code, while OnLeaveMeetingErrorPage
        /// carries nothing.
        /// </summary>
        event OnWebinarErrorDelegate                        OnWebinarError;
        delegate void                                       OnLeaveMeetingErrorPageDelegate();
        event OnLeaveMeetingErrorPageDelegate               OnLeaveMeetingErrorPage;

        //incoming and manege call
        delegate void                                       OnIncomingCallUpdateDelegate(        [MarshalAs(UnmanagedType.U1)] bool isIncomingCalling);
        /// <summary>
        /// Incoming and managed call states each arrive as a one-byte bool through their own event;
        /// IRoomSoftphoneViewModel declares events with the same names and signatures.
        /// </summary>
        event OnIncomingCallUpdateDelegate                  OnIncomingCallUpdate;

        delegate void                                       OnManagedCallUpdateDelegate(        [MarshalAs(UnmanagedType.U1)] bool isManagedCalling);
        event OnManagedCallUpdateDelegate                   OnManagedCallUpdate;

        delegate void                                       OnVideoCallRingingDelegate();
        event OnVideoCallRingingDelegate                    OnVideoCallRinging;

        delegate void                                       OnNoHdmiCableDelegate( [MarshalAs(UnmanagedType.U1)] bool isNoHdmiCable);
        event OnNoHdmiCableDelegate                         OnNoHdmiCable;

        delegate void                                       OnCameraPreviewDelegate(    [MarshalAs(UnmanagedType.U1)] bool isShow);
        event OnCameraPreviewDelegate                       OnCameraPreview;

        delegate void                                       OnEnableShareHDMIAudioUpdatedDelegate( [MarshalAs(UnmanagedType.U1)] bool isEnable);
        event OnEnableShareHDMIAudioUpdatedDelegate         OnEnableShareHDMIAudioUpdated;

        /// <summary>
        /// One callback carries three one-byte flags together: signal on the HDMI capture device,
        /// support for manual HDMI, and automatic HDMI. Handlers must read them by position.
        /// </summary>
        delegate void                                                                   OnHdmiCaptureVideoDeviceStatusChangedDelegate(    [MarshalAs(UnmanagedType.U1)] bool isHDMICaptureDeviceSignaled, [MarshalAs(UnmanagedType.U1)] bool isSupportManualHdmi, [MarshalAs(UnmanagedType.U1)] bool isAutoHdmi);
        event OnHdmiCaptureVideoDeviceStatusChangedDelegate                             OnHdmiCaptureVideoDeviceStatusChanged;

        void                                                addSink                 (IRoomHomeViewModelSink sink);
        void                                                removeSink              (IRoomHomeViewModelSink sink);
        void                                                init                    ();
        void                                                clean                   ();
        /// <summary>
        /// Returns an IJoinNowEvent value instead of raising one of the events above.
        /// </summary>
        IJoinNowEvent                                       getCardViewEvent();
        void                                                logOut();
        void                                                loadData                ();
        [return: MarshalAs(UnmanagedType.U1)] bool          isShouldPassCode();
        void                                                verifyPassCode          (string code);
        void                                                bindDisplayInfo         (string id);
        [return: MarshalAs(UnmanagedType.U1)] bool          isInCall                ();
        [return: MarshalAs(UnmanagedType.U1)] bool          getIsHideCardView();
        [return: MarshalAs(UnmanagedType.U1)] bool          isWebinarAttendeeNeedRecover();

        [return: MarshalAs(UnmanagedType.U1)] bool           isEnableShareHDMIAudio();

        /// <summary>
        /// Setter and getter pair for the auto-feedback switch, both marshalled as one-byte bools.
        /// </summary>
        void                                                setAutoFeedbackSwitch([MarshalAs(UnmanagedType.U1)] bool isOn);
        [return: MarshalAs(UnmanagedType.U1)] bool          getAutoFeedbackSwitch();

        void                                                initShareGuide();
    }
}
