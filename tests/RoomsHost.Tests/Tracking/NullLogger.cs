using RoomsHost.Utils.Logger;

namespace RoomsHost.Tests.Tracking;

/// <summary>Installed when no logger is, since 002 logs through Log.Instance.</summary>
internal sealed class NullLogger : ILogger
{
    public static void Install() => Log.Instance ??= new NullLogger();
    public int MaxKeepSeconds => 0;
    public int MaxTotalSize => 0;
    public int MaxFileSize => 0;
    public void SaveConfig(int maxKeepSeconds, int maxTotalSize, int maxFileSize) { }
    public void WriteLog(string moudleName, LoggingType loggingType, string message, LogTransInfo? logTransInfo, string callerMemberName, string callerFileName, int callerLineNumber) { }
    public void Error(string message, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) { }
    public void Error(string message, LogTransInfo logTransInfo, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) { }
    public void Info(string message, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) { }
    public void Info(string message, LogTransInfo logTransInfo, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) { }
    public void Warn(string message, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) { }
    public void Warn(string message, LogTransInfo logTransInfo, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) { }
    public void Debug(string message, LogTransInfo logTransInfo = default, string callerMemberName = null, string callerFilePath = null, int callerLineNumber = -1) { }
}
