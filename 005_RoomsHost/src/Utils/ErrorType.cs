namespace RoomsHost.Utils
{
    /// <summary>
    /// 错误类型 - 和 RoomErrorType 一致
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// 不支持品牌
        /// </summary>
        BRAND_NOT_SUPPORT,

        /// <summary>
        /// 非本品牌账户
        /// </summary>
        NON_RC_ACCOUNT,

        /// <summary>
        /// 内部未知错误
        /// </summary>
        UNKNOWN,
        // Names used by 004 (new members first, then names for existing values).
        Local = UNKNOWN,
        RcAccount = NON_RC_ACCOUNT,
        UnKnown = BRAND_NOT_SUPPORT,
    }
}
