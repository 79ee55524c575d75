/*
 * Keys that select drawing-image resources for the banner, participant list icons, connection
 * indicators, avatars, toolbar and its menus, rating stars, the wireless share guide and feedback
 * icons. No member sets an explicit value, so each takes its position counted up from None at 0.
 * Inserting a member anywhere renumbers every later key, which matters wherever these numbers are
 * stored or compared.
 */
namespace RoomsHost.Common.Enums;

public enum DrawingImageResourceKey
{
    /// <summary>
    /// 默认值，禁止使用
    /// </summary>
    None,

    /// <summary>
    /// 横幅中显示的警告图片
    /// </summary>
    BannerWarningImageSource,

    // Participant list
    SvgParticipantListMicOff,
    SvgParticipantListMicOn,
    SvgParticipantListMicLock,
    SvgParticipantListVideoOff,
    SvgParticipantListVideoOn,
    SvgParticipantListVideoLock,
    SvgParticipantListDialInOff,
    SvgParticipantListDialInOn,
    SvgParticipantListDialInLock,
    /// <summary>
    /// The Disabled keys repeat the nine mic, video and dial-in keys above in the same order, each
    /// with a Disabled suffix.
    /// </summary>
    SvgParticipantListMicOffDisabled,
    SvgParticipantListMicOnDisabled,
    SvgParticipantListMicLockDisabled,
    SvgParticipantListVideoOffDisabled,
    SvgParticipantListVideoOnDisabled,
    SvgParticipantListVideoLockDisabled,
    SvgParticipantListDialInOffDisabled,
    SvgParticipantListDialInOnDisabled,
    SvgParticipantListDialInLockDisabled,
    // Connection Indicator
    ParticipantListNqiPoorSvg,
    ParticipantListNqiDisconnectSvg,

    // Avatar
    AvatarDialinImageSource,
    AvatarRoomsImageSource,
    AvatarDefaultImageSource,

    //Toolbar
    ToolbarItemIconWhiteboard,
    ToolbarItemIconStopShare,
    ToolbarItemIconEndCall,
    ToolbarItemIconEndCallSelected,
    ToolbarItemIconUnmute,
    ToolbarItemIconMute,
    ToolbarItemIconMore,

    /// <summary>
    /// Keys for the toolbar's More menu; Volume0 to Volume3 are four separate volume icons.
    /// </summary>
    ToolbarMoreItemIconInvite,
    ToolbarMoreItemIconSetting,
    ToolbarMoreItemIconVolume0,
    ToolbarMoreItemIconVolume1,
    ToolbarMoreItemIconVolume2,
    ToolbarMoreItemIconVolume3,

    ToolbarItemIconParticipant,
    ToolbarItemIconVideoOn,
    ToolbarItemIconVideoOff,
    ToolbarItemIconView,
    ToolbarItemIconShare,
    ToolbarItemIconSharing,

    ToolbarVewItemIconGallery,
    ToolbarVewItemIconActivespeaker,
    ToolbarVewItemIconFilmstrip,
    ToolbarVewItemIconContentOnly,

    //Star
    TouchRateQualityStarActiveSvg,
    TouchRateQualityStarSvg,

    //WirelessSharing
    ShareGuideWirelessAppIcon,
    ShareGuideWirelessAppDebrandIcon,
    // GT_FEEDBACK_CONTROLS_START

    // BE_RIGHT_BACK
    FeedbackBeRightBack,
    // BE_RIGHT_BACK_V2
    FeedbackBeRightBackV2,
    // RAISE_HAND
    FeedbackRaiseHand,
    // RAISE_HAND_V2
    FeedbackRaiseHandV2,

    // GT_FEEDBACK_CONTROLS_END
    // Names used by 004 (new members first, then names for existing values).
    DialInMicLockImage,
    /// <summary>
    /// This block continues the numbering with its own values, none an alias. Counting from None at
    /// 0, FeedbackRaiseHandV2 is 55, DialInMicLockImage is 56 and this key is 57.
    /// </summary>
    DialInMuteImage,
    DialInUnmuteImage,
    Members,
    MicLockImage,
    MicMuteImage,
    MicUnmuteImage,
    MuteDrawingImage,
    OCAdditionalSettingsDrawingImage,
    OCMenuIconInviteDrawingImage,
    Off,
    On,
    ParticipantNqiDisconnect,
    ParticipantNqiPoor,
    Setting,
    Share,
    Star_24_24,
    Star_fill_24_24,
    StopShare,
    ToolbarEndPhoneRoundIconPath,
    ToolbarEndPhoneSquareIconPath,
    ToolbarIconContentOnly,
    ToolbarIconFilmstrip,
    ToolbarIconGallery,
    ToolbarIconLayout,
    ToolbarIconSpeaker,
    UnmuteDrawingImage,
    VLockImage,
    VMuteImage,
    VUnmuteImage,
    VolumeHigh,
    VolumeLow,
    VolumeMedium,
    VolumeMute,
    qrcode_rc_round_icon,
    qrcode_zoom_round_icon,
    whiteboard_start,
    whiteboard_stop,
    // ParticipantItem parses "<key>Disabled" for the icons of others when the room is neither host nor moderator.
    DialInMicLockImageDisabled,
    /// <summary>
    /// Only these nine base keys have Disabled partners; appending Disabled to the name of any
    /// other key, such as Setting, matches no member.
    /// </summary>
    DialInMuteImageDisabled,
    DialInUnmuteImageDisabled,
    MicLockImageDisabled,
    MicMuteImageDisabled,
    MicUnmuteImageDisabled,
    VLockImageDisabled,
    VMuteImageDisabled,
    VUnmuteImageDisabled,
}
