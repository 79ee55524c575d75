/*
 * Gives WPF canvases a log prefix that identifies the instance and, once a device is bound, its
 * display. Construction registers the instance with RoomsLifecycleDebugManager under its hash
 * code, and the finalizer removes that entry; both log a warning. BindDisplayInfo stores the
 * device id and looks up the display index and primary-window flag from IOC.WindowManager. It then
 * passes a LogTransInfo built from the caller's to the OnBindDisplayInfo hook. Every log helper
 * prepends KeyWord, so log lines change form after binding.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;

using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace RoomsHost.Common.Base;

public class RoomsBaseCanvas : Canvas, IRoomsBase
{
    public bool IsPrimaryWindow
    {
        get;
        private set;
    }

    public virtual string KeyWord => _simpleKeyWord;

    public string TypeName { get; init; }

    public int HashCode { get; init; }

    public string DeviceId { get; private set; } = string.Empty;

    /// <summary>
    /// Holds 9 until UpdateDeviceId first runs; KeyWord shows it only once DeviceId is non-empty.
    /// </summary>
    public int DisplayIndex { get; private set; } = 9;

    /// <summary>
    /// Without a device the prefix is type and hash, e.g. MyCanvas&lt;1234&gt;; with a device on
    /// display index 1 that is primary it becomes MyCanvas&lt;1234&gt;-1_True.
    /// </summary>
    private string _simpleKeyWord
    {
        get
        {
            if (!string.IsNullOrEmpty(DeviceId))
            {
                return $"{TypeName}<{HashCode}>-{DisplayIndex}_{IsPrimaryWindow}";
            }
            return $"{TypeName}<{HashCode}>";
        }
    }

    public RoomsBaseCanvas()
    {
        // TypeName and HashCode are set before the first LogWarn so that the constructor's own log
        // line already carries the instance prefix.
        TypeName = GetType().Name;
        HashCode = GetHashCode();
        LogWarn("Constructor,[RoomsLifecycleMonitor]");
        // The finalizer removes the entry by this same HashCode.
        RoomsLifecycleDebugManager.Insert(GetType().ToString(), HashCode);
    }

    ~RoomsBaseCanvas()
    {
        LogWarn("Destruction,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Remove(HashCode);
    }

    /// <summary>
    /// Runs after DeviceId, DisplayIndex and IsPrimaryWindow are updated, so an override already
    /// sees the long KeyWord.
    /// </summary>
    protected virtual void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {

    }

    public void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        // The hook receives a LogTransInfo constructed from the caller's, not the caller's
        // instance.
        var logTransInfoLocal = new LogTransInfo(logTransInfo);

        UpdateDeviceId(deviceId);
        OnBindDisplayInfo(logTransInfoLocal, deviceId);
    }

    protected void UpdateDeviceId(string deviceId)
    {
        // DeviceId must be assigned first because both WindowManager lookups read it; an empty id
        // still runs the lookups, but KeyWord falls back to the short form.
        DeviceId = deviceId;
        DisplayIndex = IOC.WindowManager.GetDisplayIndex(DeviceId);
        IsPrimaryWindow = IOC.WindowManager.IsPrimaryWindow(DeviceId);
    }

    protected void LogError(string message,
    [CallerMemberName] string callerMemberName = null!,
    [CallerFilePath] string callerFilePath = null!,
    [CallerLineNumber] int callerLineNumber = -1)
    {
        // Each overload prefixes KeyWord and a comma; the compiler fills the caller attributes at
        // the call site, so callers pass only the message and, optionally, a LogTransInfo.
        var msgLocal = $"{KeyWord},{message}";
        Log.Instance.Error(msgLocal, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogError(
        string message,
        LogTransInfo logTransInfo,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        var msgLocal = $"{KeyWord},{message}";
        Log.Instance.Error(msgLocal, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(
        string message,
        LogTransInfo logTransInfo,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        var msgLocal = $"{KeyWord},{message}";
        Log.Instance.Info(msgLocal, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(
        string message,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        var msgLocal = $"{KeyWord},{message}";
        Log.Instance.Info(msgLocal, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogWarn(
        string message,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        var msgLocal = $"{KeyWord},{message}";
        Log.Instance.Warn(msgLocal, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogWarn(
        string message,
        LogTransInfo logTransInfo,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        var msgLocal = $"{KeyWord},{message}";
        Log.Instance.Warn(msgLocal, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }
    protected void LogDebug(
        string message,
        LogTransInfo logTransInfo,
        [CallerMemberName] string callerMemberName = null!,
        [CallerFilePath] string callerFilePath = null!,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        var msgLocal = $"{KeyWord},{message}";
        Log.Instance.Debug(msgLocal, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

}
