using System.Collections.Concurrent;
using System.IO;

namespace RoomsHost.Utils.Logger;
using System.Runtime.CompilerServices;

/// <summary>
/// 日志记录器.
/// </summary>
public static class Log
{
    /// <summary>
    /// Log 实例.
    /// </summary>
    public static ILogger? Instance { get; set; }

    /// <summary>
    /// This caches file names by full path so repeated log calls with the same caller path skip
    /// Path.GetFileName.
    /// </summary>
    private static readonly ConcurrentDictionary<string, string> _concurrentDictionary = new ();

    /// <summary>
    /// 获取调用处的文件名.
    /// </summary>
    /// <param name="callerFilePath">文件路径.</param>
    /// <returns>文件名.</returns>
    public static string GetCallerFileName(string callerFilePath)
    {
        // A null or empty path gives an empty name rather than a cache entry, because dictionary
        // keys cannot be null.
        if (string.IsNullOrEmpty(callerFilePath))
        {
            return string.Empty;
        }

        return _concurrentDictionary.GetOrAdd(callerFilePath, filePath => Path.GetFileName(filePath));
    }

    /// <summary>
    /// 获取调用处的来源信息.
    /// </summary>
    /// <param name="callerFilePath">调用方法处文件路径.</param>
    /// <param name="callerMemberName">调用方法处的方法名.</param>
    /// <returns>调用方法处来源.</returns>
    public static string GetCallerMethodName(string callerFilePath, string callerMemberName)
    {
        // The result has the form "File.cs::Method". If the path is empty it becomes "::Method".
        return $"{GetCallerFileName(callerFilePath)}::{callerMemberName}";
    }
}
