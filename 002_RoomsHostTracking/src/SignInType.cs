namespace RoomsHost.Tracking
{
    /// <summary>
    /// 登录类型
    /// </summary>
    public enum SignInType
    {
        /// <summary>
        /// 手动登录
        /// </summary>
        Manual,

        /// <summary>
        /// 配对登录
        /// </summary>
        Pair,

        /// <summary>
        /// 激活码配置登录
        /// </summary>
        ActivationCode,

        SignIn,

        SelectedMyRoom
    }
}
