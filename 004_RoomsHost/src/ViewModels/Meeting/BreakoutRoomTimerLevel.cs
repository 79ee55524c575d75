using RoomsHost.Common.Interfaces;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Meeting
{
    /// <summary>
    /// Breakout Room 定时器级别枚举
    /// </summary>
    public enum BreakoutRoomTimerLevel
    {
        /// <summary>
        /// 默认级别（白色字体）
        /// </summary>
        None = 0,

        /// <summary>
        /// 正常级别（绿色字体）
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 警告级别（黄色字体）- 剩余时间小于等于5分钟 且 大于1分钟
        /// </summary>
        Warning = 2,

        /// <summary>
        /// 危险级别（红色字体）- 剩余时间小于等于1分钟
        /// </summary>
        Danger = 3
    }
}
