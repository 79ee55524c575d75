namespace RoomsHost.ViewModels.SignIn
{
    /// <summary>
    /// The sign-in method, which picks the controller used.
    /// </summary>
    public enum SigninControllerType
    {
        /// <summary>
        /// 登录方式：账号登录
        /// </summary>
        Account,

        /// <summary>
        /// 登录方式：激活码登录
        /// </summary>
        ActivationCode
    }
}
