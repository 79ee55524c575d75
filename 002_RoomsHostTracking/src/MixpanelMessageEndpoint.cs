namespace RoomsHost.Tracking
{
    /// <summary>
    /// 消息终结点
    /// </summary>
    public enum MixpanelMessageEndpoint
    {
        /// <summary>
        /// 追踪终结点
        /// </summary>
        Track,

        /// <summary>
        /// 参与交互终结点
        /// </summary>
        Engage,

        /// <summary>
        /// 组终结点
        /// </summary>
        Groups
    }
}
