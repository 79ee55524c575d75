using System.Runtime.CompilerServices;

namespace RoomsHost.Utils.Logger;

/// <summary>
/// 日志.
/// </summary>
public interface ILogger
{
    /// <summary>
    /// 日志文件最长保留天数 3650天代表永久.
    /// </summary>
    int MaxKeepSeconds { get; }

    /// <summary>
    /// 日志文件总大小（1M ~ 10G）.
    /// </summary>
    int MaxTotalSize { get; }

    /// <summary>
    /// 日志文件大小（1M ~ 10G）.
    /// </summary>
    int MaxFileSize { get; }

    /// <summary>
    /// 日志配置.
    /// </summary>
    /// <param name="maxKeepSeconds">日志文件最长保留天数 3650天代表永久.</param>
    /// <param name="maxTotalSize">日志文件总大小（1M ~ 10G）.</param>
    /// <param name="maxFileSize">日志文件大小（1M ~ 10G）.</param>
    void SaveConfig(int maxKeepSeconds, int maxTotalSize, int maxFileSize);

    /// <summary>
    /// 写入日志.
    /// </summary>
    /// <param name="moudleName">模块名称.</param>
    /// <param name="loggingType">日志类型.</param>
    /// <param name="message">日志内容.</param>
    /// <param name="logTransInfo">日志传输信息.</param>
    /// <param name="callerMemberName">调用者方法名.</param>
    /// <param name="callerFileName">调用者文件名.</param>
    /// <param name="callerLineNumber">调用者行数.</param>
    void WriteLog(string moudleName, LoggingType loggingType, string message, LogTransInfo? logTransInfo, string callerMemberName, string callerFileName, int callerLineNumber);

    /// <summary>
    /// 写入日志, 不带调用者信息.
    /// </summary>
    /// <param name="moudleName">模块名称.</param>
    /// <param name="loggingType">日志类型.</param>
    /// <param name="message">日志内容.</param>
    void WriteLog(string moudleName, LoggingType loggingType, string message) => WriteLog(moudleName, loggingType, message, null, string.Empty, string.Empty, -1);

    /// <summary>
    /// 错误日志.
    /// <para>分行显示调用堆栈.</para>
    /// </summary>
    /// <param name="message">日志内容.</param>
    /// <param name="callerMemberName">调用方法处的方法名.</param>
    /// <param name="callerFilePath">调用方法处文件路径.</param>
    /// <param name="callerLineNumber">调用方法处的行号.</param>
    void Error(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1);

    /// <summary>
    /// 错误日志.
    /// <para>分行显示调用堆栈.</para>
    /// </summary>
    /// <param name="message">日志内容.</param>
    /// <param name="logTransInfo">日志追踪信息.</param>
    /// <param name="callerMemberName">调用方法处的方法名.</param>
    /// <param name="callerFilePath">调用方法处文件路径.</param>
    /// <param name="callerLineNumber">调用方法处的行号.</param>
    void Error(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1);

    /// <summary>
    /// 信息日志.
    /// </summary>
    /// <param name="message">日志内容.</param>
    /// <param name="callerMemberName">调用方法处的方法名.</param>
    /// <param name="callerFilePath">调用方法处文件路径.</param>
    /// <param name="callerLineNumber">调用方法处的行号.</param>
    void Info(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1);

    /// <summary>
    /// 信息日志.
    /// </summary>
    /// <inheritdoc cref="Info(string,string,string,int)" />
    /// <inheritdoc cref="LogTransInfo" />
    void Info(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1);

    /// <summary>
    /// 警告日志.
    /// <para>每行最大字符数为<see cref="AppConstants.MaxLogLength"/>.</para>
    /// </summary>
    /// <param name="message">日志内容.</param>
    /// <param name="callerMemberName">调用方法处的方法名.</param>
    /// <param name="callerFilePath">调用方法处文件路径.</param>
    /// <param name="callerLineNumber">调用方法处的行号.</param>
    void Warn(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1);

    /// <summary>
    /// 警告日志.
    /// </summary>
    /// <inheritdoc cref="Warn(string,string,string,int)" />
    /// <inheritdoc cref="LogTransInfo" />
    void Warn(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1);

    /// <summary>
    /// Debug日志.
    /// </summary>
    /// <inheritdoc cref="Warn(string,string,string,int)" />
    void Debug(string message, LogTransInfo logTransInfo = default, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1);
}

/// <summary>
/// 日志类型.
/// </summary>
public enum LoggingType
{
    /// <summary>
    /// 程序跟踪与开发调试.
    /// 可以记录大量详细信息，每行限制256个字符，超出部分按256字符数限制换行.
    /// </summary>
    Trace,

    /// <summary>
    /// 应用程序诊断，包含了 Debug()函数的调试日志.
    /// </summary>
    Debug,

    /// <summary>
    /// 供系统管理员或高级用户查看的信息，如服务器启动完成, 数据库步备份已完成.
    /// </summary>
    Info,

    /// <summary>
    /// 可恢复的异常信息（如函数入参不合法而中断业务流程），可用于发现错误.
    /// </summary>
    Warn,

    /// <summary>
    /// 一般不可预测的程序异常信息，不可恢复的错误如内存溢出、文件读写错误，不可接受的系统严重错误.
    /// </summary>
    Error,

    /// <summary>
    /// 服务运行信息.
    /// </summary>
    Service,
}
