namespace RoomsHost.Utils.Extension
{
    /// <summary>
    /// Result of looking up a resource file; NONE is the first member and so the default value.
    /// </summary>
    public enum FileFailType
    {
        NONE,
        /// <summary>
        /// Spelled Unkonwn as it stands; renaming it breaks every reference by name.
        /// </summary>
        Unkonwn,
        /// <summary>
        /// ResourceReferencesKey为空
        /// </summary>
        ResourceReferenceKeyNotFound,

        /// <summary>
        /// 参数为空
        /// </summary>
        ArgumentNull,

        /// <summary>
        /// 应用资源文件找不到
        /// </summary>
        FileNotFound
    }
}
