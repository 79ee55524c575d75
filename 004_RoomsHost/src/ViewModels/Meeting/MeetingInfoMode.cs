/*
 * Lists meeting info modes: hidden, main room, breakout room, webinar panelist and UI test.
 */
using System.Windows.Controls;

namespace RoomsHost.ViewModels.Meeting
{
    public enum MeetingInfoMode
    {
        Hidden,         // 隐藏
        MainRoom,       // 主会议
        BreakoutRoom,   // 分组会议
        WebinarPanelist, // 演讲者模式视频布局
        UiTest,         // UI自动化测试专用
    }
}
