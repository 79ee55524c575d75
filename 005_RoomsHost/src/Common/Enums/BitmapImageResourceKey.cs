namespace RoomsHost.Common.Enums;

public enum BitmapImageResourceKey
{
    /// <summary>
    /// 未知的key，禁止使用
    /// </summary>
    None,

    /// <summary>
    /// 网络研讨会欢迎页面的背景图路径
    /// </summary>
    WebinarWelcomeRoomBgUri,

    /// <summary>
    /// 网络研讨会等候页面的背景图路径
    /// </summary>
    WebinarWaitingRoomBgUri,

    /// <summary>
    /// 网络研讨会报错页面的背景图
    /// </summary>
    WebinarRestrictedErrorBgUri,

    /// <summary>
    /// 网络研讨会品牌化离开页面背景
    /// </summary>
    WebinarAttendeeBrandLobbyThankyouImage,
    /// <summary>
    /// 视图模式的ActiveSpeaker对应显示的图片
    /// </summary>
    LayoutModeActiveSpeakerImage,
    /// <summary>
    /// 视图模式的ContentFilmstrip对应显示的图片
    /// </summary>
    LayoutModeContentFilmstripImage,
    /// <summary>
    /// 视图模式的ContentOnly对应显示的图片
    /// </summary>
    LayoutModeContentOnlyImage,
    /// <summary>
    /// 视图模式的Filmstrip对应显示的图片
    /// </summary>
    LayoutModeFilmstripImage,
    /// <summary>
    /// 视图模式的Gallery对应显示的图片
    /// </summary>
    LayoutModeGalleryImage,
    /// <summary>
    /// 当无视频显示时的头像
    /// </summary>
    LayoutModeAvatarImage,
    /// <summary>
    /// 加载中
    /// </summary>
    LoadingImage,
    // Names used by 004 (new members first, then names for existing values).
    AttendeeMaskRestrictedJoinBg,
    AttendeeMaskWaitingMeetingBg,
    AttendeeMaskWaitingToStartBg,
    WebinarAttendee_BannerImage_Default,
}
