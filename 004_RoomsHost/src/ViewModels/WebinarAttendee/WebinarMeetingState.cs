/*
 * Lists webinar meeting states. Unknown aliases None, so both share the value 0 and compare equal.
 */
namespace RoomsHost.ViewModels.WebinarAttendee
{
    public enum WebinarMeetingState
    {
        None,                 // 未知
        RegularMaskTips,      // 常规遮罩提示（提示用户等待主持人启动 / 等待开始）
        BrandLobbyTips,       // 品牌大厅的遮罩提示（会议未开始时）
        LoadingMaskTips,      // 会议加载中遮罩
        Playing,              // 会议正式播放中
        MeetingBreak,         // 会议暂停（中场休息状态）
        Unknown = None
    }
}
