namespace RoomsHost.Tracking
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MessageKind
    {
        /// <summary>
        /// 追踪类型
        /// </summary>
        Track,

        /// <summary>
        /// 分组类型
        /// </summary>
        Group,

        /// <summary>
        /// 别名类型
        /// </summary>
        Alias,

        /// <summary>
        /// The People members follow the Track, Group and Alias kinds; keep the order if the
        /// numeric values are stored or compared.
        /// </summary>
        PeopleSet,
        PeopleSetOnce,
        PeopleAdd,
        PeopleAppend,
        PeopleUnion,
        PeopleRemove,
        PeopleUnset,
        PeopleDelete,
        PeopleTrackCharge,
        Batch
    }
}
