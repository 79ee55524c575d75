namespace RoomsHost.ViewModels.DebugPanel
{
    /// <summary>
    /// 主窗体视图
    /// </summary>
    public enum DebugPanelView
    {
        /// <summary>
        /// 主要View
        /// </summary>
        MainView = 0,

        /// <summary>
        /// 发送问题反馈视图
        /// </summary>
        SendFeedbackView
    }
}
