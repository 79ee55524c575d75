namespace RoomsHost.Tracking.MessageProperties
{
    /// <summary>
    /// 特殊属性名称常量类，用于定义MixPanel中具有特殊用途的属性键名
    /// </summary>
    internal static class TrackSpecialProperty
    {
        /// <summary>
        /// 项目标识符属性键名
        /// 用于标识当前数据所属的项目或应用
        /// </summary>
        public const string Token = "token";

        /// <summary>
        /// 用户唯一标识符属性键名
        /// 用于关联和区分不同用户的行为数据
        /// </summary>
        public const string DistinctId = "distinct_id";

        /// <summary>
        /// 时间戳属性键名
        /// 记录事件发生的精确时间点
        /// </summary>
        public const string Time = "time";

        /// <summary>
        /// IP地址属性键名
        /// 用于记录用户的网络地址信息
        /// </summary>
        public const string Ip = "ip";

        /// <summary>
        /// 事件持续时间属性键名
        /// 特殊标记的属性，用于记录事件持续时间
        /// </summary>
        public const string Duration = "$duration";

        /// <summary>
        /// 操作系统属性键名
        /// </summary>
        public const string Os = "$os";

        /// <summary>
        /// 屏幕宽度属性键名，类型为数值
        /// </summary>
        public const string ScreenWidth = "$screen_width";

        /// <summary>
        /// 屏幕高度属性键名，类型为数值
        /// </summary>
        public const string ScreenHeight = "$screen_height";
    }
}
