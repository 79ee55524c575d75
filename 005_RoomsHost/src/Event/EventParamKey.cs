namespace RoomsHost.Event
{
    /// <summary>
    /// 带参数的事件 Key
    /// </summary>
    public enum EventParamKey
    {
        /// <summary>
        /// 内容
        /// </summary>
        Message,

        /// <summary>
        /// 参会方
        /// </summary>
        Participant,
        // Names used by 004 (new members first, then names for existing values).
        SenderName,
        Text,
        kParam1,
    }
}
