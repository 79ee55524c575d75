namespace RoomsHost.Tracking
{
    /// <summary>
    /// 追踪类型
    /// </summary>
    public enum TrackType
    {
        /// <summary>
        /// 用于将匿名用户和用户关联起来
        /// </summary>
        Alias,

        /// <summary>
        /// 用于指定唯一用户
        /// </summary>
        Identify,

        /// <summary>
        /// 用于将用户分组
        /// </summary>
        Group,

        /// <summary>
        /// 用于记录页面访问
        /// </summary>
        Screen,

        /// <summary>
        /// 用于记录自定义事件
        /// </summary>
        Track
    }
}
