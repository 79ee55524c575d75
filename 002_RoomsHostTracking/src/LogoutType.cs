namespace RoomsHost.Tracking
{
    /// <summary>
    /// 退出类型
    /// </summary>
    public enum LogoutType
    {
        /// <summary>
        /// 退出回到主页
        /// </summary>
        Home,

        /// <summary>
        /// 退出重选房间
        /// </summary>
        SelectedRoom,

        Manual,

        LogoutButtonPressed
    }
}
