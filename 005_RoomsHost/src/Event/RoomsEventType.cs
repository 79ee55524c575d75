namespace RoomsHost.Event
{
    /// <summary>
    /// Members have implicit numbers, so inserting or reordering any member changes every value
    /// after it.
    /// </summary>
    public enum RoomsEventType
    {
        /// <summary>
        /// 登录失败，密码重置成功
        /// </summary>
        RecoverSuccess,

        /// <summary>
        /// 配对码使用成功
        /// </summary>
        PairingCodeSuccess,

        /// <summary>
        /// Sign in to Rooms with Cisco successful
        /// </summary>
        SignInSuccess,

        /// <summary>
        /// 设置房间成功
        /// </summary>
        SelectRoomSuccess,
        /// <summary>
        /// Failure counterpart of SelectRoomSuccess.
        /// </summary>
        SelectRoomError,

        /// <summary>
        /// 退出登录
        /// </summary>
        Logout,

        /// <summary>
        /// 会议统计信息显示
        /// </summary>
        DebugUpdateMediaInfoVisible,

        /// <summary>
        /// 加入会议
        /// </summary>
        JoinMeeting,

        /// <summary>
        /// 切换到活动发言者视图
        /// </summary>
        SwitchToActiveSpeaker,

        /// <summary>
        /// 切换到画廊视图
        /// </summary>
        SwitchToGallery,

        /// <summary>
        /// 切换到分享视图
        /// </summary>
        SwitchToSharingContent,

        /// <summary>
        /// 音频消音
        /// </summary>
        AudioMute,

        /// <summary>
        /// 音频解除消音
        /// </summary>
        AudioUnMute,

        /// <summary>
        /// 关闭视频
        /// </summary>
        VideoOff,

        /// <summary>
        /// 打开视频
        /// </summary>
        VideoOn,

        /// <summary>
        /// 离开会议
        /// </summary>
        LeaveMeeting,

        /// <summary>
        /// 发送会议界面已显示事件
        /// </summary>
        MeetingViewShown,

        /// <summary>
        /// 无视图
        /// </summary>
        SwitchToNoneViewMode,

        /// <summary>
        /// 更新参会方会议列表
        /// </summary>
        UpdateParticipants,

        /// <summary>
        /// 开始录制
        /// </summary>
        StartRecordVideo,

        /// <summary>
        /// 切换到配对码页
        /// </summary>
        SwitchToPairingCode,

        /// <summary>
        /// 强制登出：多个设备登录的场景
        /// </summary>
        ForceLogout,

        /// <summary>
        /// 修改WebView错误页显示方式（可能打开了devtools）
        /// </summary>
        EnableWebViewErrorPage,

        /// <summary>
        /// 在会议中，进入sip
        /// </summary>
        JoinSipMeeting,

        /// <summary>
        /// 离开Sip
        /// </summary>
        LeaveSipMeeting,

        /// <summary>
        /// 展示分享指引
        /// </summary>
        ShareGuide,

        /// <summary>
        /// Filmstrip view
        /// </summary>
        SwitchToFilmstrip,

        /// <summary>
        /// 更新Guage 的值
        /// </summary>
        UpdateFeedback,

        /// <summary>
        /// 进入SIP Call
        /// </summary>
        EnterSoftPhone,

        /// <summary>
        /// 退出SIP Call
        /// </summary>
        ExitSoftPhone,

        /// <summary>
        /// Webinar 会议报错 - 抛给SettingVM进行统一处理
        /// </summary>
        WebinarError,

        /// <summary>
        /// 显示Webinar 专用的Loading 界面
        /// </summary>
        ShowWebinarLoading,

        /// <summary>
        /// 隐藏Webinar 专用的Loading界面
        /// </summary>
        HideWebinarLoading,

        /// <summary>
        /// Has no summary of its own; appears between the webinar loading events and the call
        /// ringing event.
        /// </summary>
        DynamicE2ee,

        /// <summary>
        /// 呼叫中/对方正在响铃
        /// </summary>
        VideoCallRinging,

        /// <summary>
        /// 提示更新设置
        /// </summary>
        CcUpdateSettings,

        /// <summary>
        /// Paired with CcUpdateSettings above.
        /// </summary>
        CcUpdateEventData,

        /// <summary>
        /// Touch 显示工具栏设置
        /// </summary>
        ShowToolbarView,

        /// <summary>
        /// Touch 隐藏工具栏设置
        /// </summary>
        HideToolbarView,

        /// <summary>
        /// 加载WebView 超时，查看页面信息日志
        /// </summary>
        PrintSnapshootLog,

        /// <summary>
        /// Touch 显示Desktop模式下的分享指南
        /// </summary>
        TouchShowShareGuide,

        /// <summary>
        /// Touch 隐藏Desktop模式下的分享指南（变为已经在使用分享）
        /// </summary>
        TouchHideShareGuide,

        /// <summary>
        /// touch工具栏隐藏面板事件
        /// </summary>
        TouchToolbarHidePanel,

        /// <summary>
        /// touch工具栏显示权限不足弹窗
        /// </summary>
        TouchShowWRDeniedAlert,

        /// <summary>
        /// touch工具栏隐藏权限不足弹窗
        /// </summary>
        TouchHideWRDeniedAlert,

        /// <summary>
        /// touch工具栏音频状态变化
        /// </summary>
        TouchToolbarChangeAudioStatus,

        /// <summary>
        /// touch工具栏视频状态变化
        /// </summary>
        TouchToolbarChangeVideoStatus,

        /// <summary>
        /// touch参会方音频状态通知
        /// </summary>
        TouchParticipantChangeAudioStatus,

        /// <summary>
        /// touch参会Board摄像头状态通知
        /// </summary>
        TouchParticipantChangeVideoStatus,

        /// <summary>
        /// 打开webview 调试窗口
        /// </summary>
        OpenWebViewDevToolsWindow,

        /// <summary>
        /// WebView control events, grouped with the devtools event above.
        /// </summary>
        ReloadWebviewContent,
        UseCustomWebviewUserAgent,

        /// <summary>
        /// 白板通知
        /// </summary>
        WhiteboardServerStatus,
        /// <summary>
        /// Paired with WhiteboardServerStatus under the whiteboard notification summary.
        /// </summary>
        WhiteboardButtonStatus,

        /// <summary>
        /// 在 Wrooms 内部构造的事件
        /// </summary>
        NetworkAvailabilityChanged,
        /// <summary>
        /// Falls under the summary above: events built inside the app rather than received.
        /// </summary>
        DisplayModeChanged,
        /// <summary>
        /// Exit requested through the Alt+F4 key combination.
        /// </summary>
        AltF4ExitApplication,

        /// <summary>
        /// 模拟会议中用到的事件
        /// </summary>
        MockBRTimerUpdated,
        /// <summary>
        /// Belongs to the simulated meeting group started by MockBRTimerUpdated.
        /// </summary>
        JoinNativeWebinarAttendeeMeeting,
        LeaveNativeWebinarAttendeeMeeting,
        MockShowShareGuide,
        MockHideShareGuide,
        MockShowPairCode,
        SimulationRenderException,
        MockLayoutModeChange,

        /// <summary>
        /// Rooms Connection status and update banner in HybridconnectionConentHolder
        /// </summary>
        RoomConnectionStatusUpdated,
        // Names used by 004 (new members first, then names for existing values).
        AdmitToWaitingRoom,
        FilmstripDisplayed,
        InMeetingSelectAvatarByDisplayIndex,
        MainPageCreateCallClick,
        MainPageHostMeetingCameraClick,
        MainPageJoinMeetingClick,
        MainPageShareToRoomClick,
        Meeting,
        MeetingAllParticipantsLoaded,
        Meeting_BannerListener_WaitingRoom_OnAdmittedAbort,
        Meeting_BannerListener_WaitingRoom_OnAdmittedSucceed,
        OnCloseWhiteboard,
        OnCloseWhiteboardByAppShare,
        OnShowOpenDevToolsTip,
        OnStopPresent,
        OnThumbnailPageDown,
        OnThumbnailPageUp,
        OnWhiteboardOpen,
        ReFocus,
        SelectRoomBackToMyRooms,
        SelectRoomSignOut,
        SelectRoomStartToSigninNextWindow,
        SettingsViewShareToRoomClick,
        ShowTopMenu,
        SignInHostSuccess,
        SigninViaActCodeSuccess,
        StatusAuxPlayerDevInitHangupCallBack,
        TsViewmodeChanged,
        WindowMgrSignedOutComplete,
        NavigateToHome,
        NavigateToPair,
        NavigateToRecoverMeeting,
        NavigateToSelectRoom,
        ActiveSpeaker = SwitchToActiveSpeaker,
        AltF4Exit = AltF4ExitApplication,
        AppEnableWebviewErrorPage = EnableWebViewErrorPage,
        CcConfigUpdated = CcUpdateSettings,
        CmdInMeetingItemAudioMute = TouchToolbarChangeAudioStatus,
        Filmstrip = SwitchToFilmstrip,
        Gallery = SwitchToGallery,
        HangUpConfirm = SwitchToNoneViewMode,
        HideButtonView = HideToolbarView,
        HostLoggedOut = Logout,
        JoinSipMeetingCompletedMessage = JoinSipMeeting,
        LeaveSipMeetingCompletedMessage = LeaveSipMeeting,
        LoadingComplete = SwitchToPairingCode,
        LocalAudioStatusChange = TouchToolbarChangeAudioStatus,
        LocalVideoStatusChange = TouchToolbarChangeVideoStatus,
        LogoutBtnClick = Logout,
        MediaInfoVisible = DebugUpdateMediaInfoVisible,
        MeetingDebugInfoUpdate = DebugUpdateMediaInfoVisible,
        Meeting_BeldavoEventListener_OnE2EEStatusChanged = DynamicE2ee,
        MockPairCode = MockShowPairCode,
        MonitorChanged = DisplayModeChanged,
        NativeWebinarAttendeeForm = JoinNativeWebinarAttendeeMeeting,
        NavToLogin = SwitchToPairingCode,
        NavigateSipMeeting = JoinSipMeeting,
        ON_MEETING_ROOM_CONNECTION_CHANGED = RoomConnectionStatusUpdated,
        OnBreakoutroomCountdown = MockBRTimerUpdated,
        OnEnableMockWebViewError = EnableWebViewErrorPage,
        OnExecuteDumpAttribute = PrintSnapshootLog,
        OnFeedbackStatus = UpdateFeedback,
        OnHideHomeviewWebinarLoading = HideWebinarLoading,
        OnHideShardingGuide = MockHideShareGuide,
        OnHideShareGuide = TouchHideShareGuide,
        OnHideToolbar = HideToolbarView,
        OnHomeviewWebinarError = WebinarError,
        OnMockAudioOff = AudioMute,
        OnMockAudioOn = AudioUnMute,
        OnMockChangeLayoutModeTest = MockLayoutModeChange,
        OnMockParticipantNumber = UpdateParticipants,
        OnMockRoomConnectionStatus = RoomConnectionStatusUpdated,
        OnMockUseCustomWebviewUserAgent = UseCustomWebviewUserAgent,
        OnMockVideoOff = VideoOff,
        OnMockVideoOn = VideoOn,
        OnSaveVideoFrame = StartRecordVideo,
        OnShardingGuide = MockShowShareGuide,
        OnShowCcData = CcUpdateEventData,
        OnShowClosedCaption = CcUpdateSettings,
        OnShowToolbar = ShowToolbarView,
        OnVideoMuteAction = TouchToolbarChangeVideoStatus,
        OpenWebViewDevTools = OpenWebViewDevToolsWindow,
        ParticipantFeedbach = UpdateFeedback,
        PhoneCallStatusActive = EnterSoftPhone,
        PhoneCallStatusInActive = ExitSoftPhone,
        ReLoadWebView = ReloadWebviewContent,
        RequestNetworkAvailabilityChanged = NetworkAvailabilityChanged,
        SelectRoomConfirmSignout = AltF4ExitApplication,
        SetCustomWebviewUserAgent = UseCustomWebviewUserAgent,
        ShareContent = SwitchToSharingContent,
        ShareGuideCancelClicked = TouchHideShareGuide,
        ShowButtonView = ShowToolbarView,
        ShowMediaInfo = DebugUpdateMediaInfoVisible,
        ShowWebinarErrorPage = WebinarError,
        TUC_VIDEO_CLICK = TouchParticipantChangeVideoStatus,
        TUC_VOICE_CLICK = TouchParticipantChangeAudioStatus,
        Toolbar_ChangeAudioStatus = TouchParticipantChangeAudioStatus,
        Toolbar_ChangeVideoStatus = TouchParticipantChangeVideoStatus,
        TouchShareGuide_Close = TouchHideShareGuide,
        TouchShareGuide_HidePanel = TouchToolbarHidePanel,
        TouchShareGuide_Open = TouchShowShareGuide,
        Ui_WhiteboardStateChanged = WhiteboardServerStatus,
        UpdateReactionFeebBack = UpdateFeedback,
        VideoRenderException = SimulationRenderException,
        WR_DeniedAlert_Hide = TouchHideWRDeniedAlert,
        WR_DeniedAlert_Show = TouchShowWRDeniedAlert,
        WebinarAttendee_BackgroundDisplay = HideWebinarLoading,
        WebinarAutendeeMeetingLeave = LeaveNativeWebinarAttendeeMeeting,
        WebinarAutendeePreJoinMeeting = JoinNativeWebinarAttendeeMeeting,
        WhiteboardEnableChanged = WhiteboardButtonStatus,
        WhiteboardEnableStatusUpdate = WhiteboardButtonStatus,
        WhiteboardStatusUpdated = WhiteboardServerStatus,
    }
}
