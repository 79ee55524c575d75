using System.Collections.Concurrent;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Tests.Common;

/// <summary>
/// Keeps the log lines in memory so 005 code that logs through Log.Instance runs in tests.
/// </summary>
internal sealed class TestLog : ILogger
{
    /// <summary>
    /// Ensure is locked so test classes running in parallel install a single instance.
    /// </summary>
    private static readonly object Gate = new();

    public ConcurrentQueue<string> Lines { get; } = new();

    public static TestLog Ensure()
    {
        lock (Gate)
        {
            // Any other logger is replaced; an existing TestLog is reused, so every test's lines
            // share one queue.
            if (Log.Instance is not TestLog log)
            {
                log = new TestLog();
                Log.Instance = log;
            }
            return log;
        }
    }

    /// <summary>
    /// Retention limits are meaningless in memory, so they read as zero and SaveConfig ignores its
    /// values.
    /// </summary>
    public int MaxKeepSeconds => 0;
    public int MaxTotalSize => 0;
    public int MaxFileSize => 0;
    public void SaveConfig(int maxKeepSeconds, int maxTotalSize, int maxFileSize) { }
    /// <summary>
    /// Only the message is kept; module, level and caller are dropped, so tests cannot assert on
    /// them through this log.
    /// </summary>
    public void WriteLog(string moudleName, LoggingType loggingType, string message, LogTransInfo? logTransInfo, string callerMemberName, string callerFileName, int callerLineNumber) => Lines.Enqueue(message);
    public void Error(string message, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) => Lines.Enqueue(message);
    public void Error(string message, LogTransInfo logTransInfo, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) => Lines.Enqueue(message);
    public void Info(string message, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) => Lines.Enqueue(message);
    public void Info(string message, LogTransInfo logTransInfo, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) => Lines.Enqueue(message);
    public void Warn(string message, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) => Lines.Enqueue(message);
    public void Warn(string message, LogTransInfo logTransInfo, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) => Lines.Enqueue(message);
    public void Debug(string message, LogTransInfo logTransInfo = default, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) => Lines.Enqueue(message);
}
