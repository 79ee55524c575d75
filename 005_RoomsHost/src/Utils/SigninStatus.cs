namespace RoomsHost.Utils
{
    /// <summary>
    /// 登录状态 - Back/forward
    /// </summary>
    public enum SigninStatus
    {
        /// <summary>
        /// 账户登录
        /// </summary>
        Account,

        /// <summary>
        /// 配对码登录
        /// </summary>
        ActivationCode,

        /// <summary>
        /// 菜单
        /// </summary>
        Menu
    }
}
