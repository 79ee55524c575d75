namespace RoomsHost.Common.Helper
{
    //Keep consistent with ValleFen/RCLog.h
    public enum ValleFenLoggingType
    {
        /// <summary>
        /// Numbered from 0 in the native order.
        /// </summary>
        LOGGING_TRACE = 0,
        LOGGING_DEBUG,                  //debug级别
        LOGGING_INFO,                   //info级别
        LOGGING_WARN,                   //warn级别
        LOGGING_ERROR,                  //错误级别
    }
}
