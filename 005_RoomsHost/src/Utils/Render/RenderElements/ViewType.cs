/*
 * Names view kinds as int values from 0 in declaration order, so default(ViewType) is Unknow.
 * Members through WhiteboardScreenShareSub each get their own value; the last seven are extra
 * names for earlier members, so they compare equal to them and cannot share a switch with them.
 */
namespace RoomsHost.Utils.Render.RenderElements
{
    public enum ViewType
    {
        /// <summary>
        /// 未知界面
        /// </summary>
        Unknow,

        /// <summary>
        /// None 界面
        /// </summary>
        None,

        /// <summary>
        /// 正在会议
        /// </summary>
        InMeeting,

        /// <summary>
        /// 活动演讲者视图
        /// </summary>
        ActiveSpeakerView,

        /// <summary>
        /// 画廊视图
        /// </summary>
        GalleryView,

        /// <summary>
        /// 分享内容视图
        /// </summary>
        ShareContentView,

        /// <summary>
        /// 本地视图
        /// </summary>
        LocalView,

        /// <summary>
        /// 说话人画中画 - 活动演讲者视图
        /// </summary>
        ActiveSpeakerView_Thumbnail,
        /// <summary>
        /// ShareContentView_Thumbnail is 8, one above ActiveSpeakerView_Thumbnail at 7.
        /// </summary>
        ShareContentView_Thumbnail,
        ActiveSpeakerView_Speaking,
        GalleryView_Speaking,
        ShareContentView_Speaking,
        FilmstripSpeakingView,
        FilmstripSharingView,
        FilmstripBarView,

        /// <summary>
        /// Filmstrip Whiteboard View
        /// </summary>
        FilmstripSharingWhiteBoard,

        /// <summary>
        /// ShareContentView 时候使用的白板显示界面
        /// </summary>
        ShareContentViewSharingWhiteBoard,
        Touch_InMeeting_Thumbnail,

        /// <summary>
        /// Sip Meeting的界面类型
        /// </summary>
        SipMeetingView_Thumbnail_Local,
        /// <summary>
        /// The SipMeetingView members take consecutive values, so inserting among them renumbers
        /// the rest.
        /// </summary>
        SipMeetingView_Thumbnail_Remote,
        SipMeetingView_Main_Local,
        SipMeetingView_Main_Remote,
        SipMeetingView_Main_SharingLocal,
        SipMeetingView_Main_SharingRemote,
        // Names used by 004 (new members first, then names for existing values).
        ActiveSpeakerView_BottomLeft,
        /// <summary>
        /// From ActiveSpeakerView_BottomLeft on, members keep counting after
        /// SipMeetingView_Main_SharingRemote and each gets a new value.
        /// </summary>
        ActiveSpeakerView_BottomRight,
        Avatar,
        CoViewer,
        FilmStripCCView,
        FilmStripMainView,
        /// <summary>
        /// Filmstrip is a separate value; FilmstripBar, not Filmstrip, is the alias of
        /// FilmstripBarView.
        /// </summary>
        Filmstrip,
        FitView,
        FocusSwitch,
        FullScreenVideo,
        FullscreenVideoNoThumbnail,
        GalleryCellView,
        LargeGalleryView,
        LargeGalleryViewLayoutGalleryView,
        LargeGalleryViewPinVideo,
        LargeView,
        LayoutGalleryViewActiveSpeakerView,
        LayoutGalleryViewGalleryView,
        Meeting,
        Meeting_ActiveSpeaker,
        Meeting_ActiveSpeaker_Main,
        Meeting_ActiveSpeaker_Thumbnail,
        Normal,
        PinVideoView,
        Polling,
        Presenter,
        RemoteThumbnail,
        SelfThumbnail,
        ShareView,
        SharedContent,
        SipActiveSpeakerWithEveryone,
        SipActiveSpeakerWithoutEveryone,
        SipRemthumb,
        SipSelf,
        SipShareContentWithEveryone,
        SipShareContentWithoutEveryone,
        Speaker,
        SpeakerGalleryView,
        SpeakerSwitchView,
        SpeakerView,
        SpotlightView,
        Stream_1_1,
        ThreeInOneActiveSpeaker,
        ThreeInOneGallery,
        ThreeInOnePinVideo,
        ThreeInOneShare,
        Thumbnail,
        ThumbnailView,
        UnSetView,
        VIEW_MGR,
        VideoCall,
        VideoParticipant,
        ViewGallery,
        Whiteboard,
        WhiteboardScreenShareSub,
        /// <summary>
        /// ActiveSpeaker is 3, Gallery 4, ShareContent 5 and LocalPreview 6, the same as the views
        /// they name.
        /// </summary>
        ActiveSpeaker = ActiveSpeakerView,
        /// <summary>
        /// Differs from FilmstripSpeakingView only in letter case; C# keeps both names for one
        /// value, so a case-insensitive Enum.Parse gives that value either way.
        /// </summary>
        FilmStripSpeakingView = FilmstripSpeakingView,
        FilmstripBar = FilmstripBarView,
        Gallery = GalleryView,
        LocalPreview = LocalView,
        ShareContent = ShareContentView,
        /// <summary>
        /// Unknown equals Unknow, 0, the default value.
        /// </summary>
        Unknown = Unknow,
    }
}
