using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;

using System.Runtime.CompilerServices;

namespace RoomsHost.Common.Base;

/// <summary>
/// The FrameworkElement form of <see cref="RoomsBaseCanvas"/>: logs with its KeyWord and registers
/// with the lifecycle monitor from construction to finalization.
/// </summary>
public class RoomsBaseFrameworkElement : FrameworkElement, IRoomsBase
{
    public virtual string KeyWord => $"{TypeName}<{HashCode}>";

    public string TypeName { get; init; }

    public int HashCode { get; init; }

    public RoomsBaseFrameworkElement()
    {
        TypeName = GetType().Name;
        HashCode = GetHashCode();
        LogWarn("Constructor,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Insert(GetType().ToString(), HashCode);
    }

    ~RoomsBaseFrameworkElement()
    {
        LogWarn("Destruction,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Remove(HashCode);
    }

    protected void LogError(string message,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        Log.Instance.Error($"{KeyWord},{message}", callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogError(string message, LogTransInfo logTransInfo,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        Log.Instance.Error($"{KeyWord},{message}", logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(string message, LogTransInfo logTransInfo,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        Log.Instance.Info($"{KeyWord},{message}", logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogWarn(string message,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        Log.Instance.Warn($"{KeyWord},{message}", callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogWarn(string message, LogTransInfo logTransInfo,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        Log.Instance.Warn($"{KeyWord},{message}", logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }
}
