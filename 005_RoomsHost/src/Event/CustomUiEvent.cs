namespace RoomsHost.Event
{
    /// <summary>
    /// 在WRoomsCSharp内部构建 - 用户自定义事件
    /// </summary>
    public enum CustomUiEvent
    {
        /// <summary>
        /// 白板打开
        /// </summary>
        WhiteboardOpen,

        /// <summary>
        /// 白板应用程序打开失败
        /// </summary>
        WhiteboardOpenFailed,

        /// <summary>
        /// 白板网络异常
        /// </summary>
        WhiteboardNetworkIssue,

        /// <summary>
        /// 白板提示
        /// </summary>
        WhiteboardInfo,

        /// <summary>
        /// 白板错误
        /// </summary>
        WhiteboardError,

        /// <summary>
        /// WhatsNew 报错
        /// </summary>
        WhatsNewError,

        /// <summary>
        /// 白板关闭
        /// </summary>
        WhiteboardClose,

        /// <summary>
        /// e60触摸屏显示 - 超过了限制的2个
        /// </summary>
        TouchScreenOverTwo,

        /// <summary>
        /// 主动使用触摸会议
        /// </summary>
        SwitchToTouchMode,

        /// <summary>
        /// 升级ca6
        /// </summary>
        ControllerShoudUpdate,

        /// <summary>
        /// EABSU-11971:FET Set E60 default model to touch after login
        /// </summary>
        DisableAutoSwitchToTouchModel,

        /// <summary>
        /// 用于推送的固件版本合适
        /// </summary>
        FeatureCompatibleForTouchRooms,
        /// <summary>
        /// Shares the compatibility summary above; without its own summary it has no separate
        /// description.
        /// </summary>
        ControllerCompatibleForTouchRooms,

        /// <summary>
        /// 本地共享录制界面
        /// </summary>
        LOCAL_SHARE_RECORDING_UI,

        /// <summary>
        /// 本地共享录制同意
        /// </summary>
        LOCAL_SHARE_RECORDING_CONSENT,

        /// <summary>
        /// 相机 预设定位
        /// </summary>
        CAMERA_PRESET_SET_POSITION,
        /// <summary>
        /// Belongs with the camera preset group above; set and switch are separate events.
        /// </summary>
        CAMERA_PRESET_SWITCH_POSITION,

        /// <summary>
        /// 表情包反应
        /// </summary>
        REACTIONS_ENABLED_BY_MODERATOR,
        /// <summary>
        /// Pairs with the enabled event above; both are reaction changes made by the moderator.
        /// </summary>
        REACTIONS_DISABLED_BY_MODERATOR,
        // Names used by 004 (new members first, then names for existing values).
        AutoRecordStart,
        RenroriaErrBasedOnEvent,
        AutoEnterTouchRoomsMode = SwitchToTouchMode,
        BannerDisableAutoSwitchToTouchModel = DisableAutoSwitchToTouchModel,
        CustomUiEventCameraBindWithPreset = CAMERA_PRESET_SET_POSITION,
        CustomUiEventCameraRecallToPreset = CAMERA_PRESET_SWITCH_POSITION,
        CustomUiEventEtherPadCloseNotification = WhiteboardClose,
        CustomUiEventEtherPadOpenNotification = WhiteboardOpen,
        CustomUiEventEtherpadConvertError = WhiteboardError,
        LocalRecordingStarted = LOCAL_SHARE_RECORDING_CONSENT,
        NeedUseTouchRooms = FeatureCompatibleForTouchRooms,
        NetworkDisconnectedMessage = WhiteboardNetworkIssue,
        NotifyRoomsIsOutOfDate = ControllerShoudUpdate,
        OpenWhiteboardFailed = WhiteboardOpenFailed,
        ReactionsAllowed = REACTIONS_ENABLED_BY_MODERATOR,
        ReactionsNoLongerAllowed = REACTIONS_DISABLED_BY_MODERATOR,
        RemoteControllerOldVersion = ControllerCompatibleForTouchRooms,
        WhiteboardMonitorOverTwo = TouchScreenOverTwo,
    }
}
