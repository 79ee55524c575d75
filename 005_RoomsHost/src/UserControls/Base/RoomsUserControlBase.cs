/*
 * Gives every derived WPF UserControl a log prefix, lifecycle tracking and property-change
 * helpers. The constructor captures the runtime type name and hash code, logs its creation and
 * registers with RoomsLifecycleDebugManager. OnInitialized registers again with timestamps, and
 * the finalizer logs and removes the entry under the same hash code. BindDisplayInfo sets the
 * device, which changes the KeyWord prefix used by every Log helper, then calls the
 * OnBindDisplayInfo hook that subclasses override.
 */
using RoomsHost.Utils.Manager;
using System.Runtime.CompilerServices;
using Log = RoomsHost.Utils.Logger.Log;

namespace RoomsHost.UserControls.Base;

public class RoomsUserControlBase : UserControl, INotifyPropertyChanged
{
    public string DeviceId { get; private set; } = string.Empty;
    public int DisplayIndex { get; private set; } = 9;
    /// <summary>
    /// Example: TypeName "Panel" and HashCode 42 give "Panel&lt;42&gt;" before any device is bound.
    /// Bound to a primary device at display index 1, they give "Panel&lt;42&gt;-1_True".
    /// </summary>
    private string _simpleKeyWord =>
            string.IsNullOrEmpty(DeviceId)
            ? $"{TypeName}<{HashCode}>" 
            : $"{TypeName}<{HashCode}>-{DisplayIndex}_{IsPrimaryWindow}";
    public bool IsPrimaryWindow { get; private set; } = false;
    public string TypeName { get; init; }
    public int HashCode { get; init; }
    /// <summary>
    /// Virtual so subclasses can change the prefix that every Log helper writes; the finalizer uses
    /// _simpleKeyWord directly instead.
    /// </summary>
    public virtual string KeyWord => _simpleKeyWord;
    public event PropertyChangedEventHandler? PropertyChanged;

    private DateTime constructorDateTime { get; set; } = DateTime.UtcNow;
    private DateTime initializedDateTime { get; set; } = DateTime.UtcNow;

    public RoomsUserControlBase() : base()
    {
        // GetType returns the runtime type, so this is the derived control's name rather than
        // RoomsUserControlBase.
        TypeName = base.GetType().Name;
        // Captured once so the constructor, OnInitialized and the finalizer all use the same key
        // with RoomsLifecycleDebugManager.
        HashCode = GetHashCode();
        constructorDateTime = DateTime.UtcNow;

        LogWarn($"Constructor,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Insert(base.GetType().ToString(), HashCode);
    }

    ~RoomsUserControlBase()
    {
        // Runs whenever the garbage collector finalizes the control, and removes the entry added
        // under HashCode.
        Log.Instance.Warn($"{_simpleKeyWord},Destruction,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Remove(HashCode);
    }

    protected void UpdateDeviceId(string deviceId)
    {
        DeviceId = deviceId;
        // Both values come from IOC.WindowManager for the new DeviceId, so KeyWord switches from
        // the short form to the device form after this call.
        DisplayIndex = IOC.WindowManager.GetDisplayIndex(deviceId: DeviceId);
        IsPrimaryWindow = IOC.WindowManager.IsPrimaryWindow(deviceId: DeviceId);
    }

    protected virtual void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
    }
    public void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        // One LogTransInfo built from the caller's is used for every log line here and is passed
        // on to the hook.
        LogTransInfo logTransInfoCache = new(logTransInfo);
        // Written before UpdateDeviceId, so this line has the short prefix and the lines after it
        // have the device-specific one.
        LogInfo($"Start", logTransInfoCache);
        UpdateDeviceId(deviceId);
        LogInfo($"OnBindDisplayInfo,Start", logTransInfoCache);
        OnBindDisplayInfo(logTransInfoCache, deviceId);
        LogInfo($"OnBindDisplayInfo,End", logTransInfoCache);
        LogInfo($"End", logTransInfoCache);
    }

    #region Lifecycle

    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
        initializedDateTime = DateTime.UtcNow;
        // Records the constructor time as the start of initialization and the current time as its
        // end, under the HashCode used at construction.
        RoomsLifecycleDebugManager.Insert(
            userControl: base.GetType().ToString(),
            hashCode: HashCode,
            constructorDateTime: constructorDateTime,
            startInitDateTime: constructorDateTime,
            endInitDateTime: initializedDateTime);
    }

    #endregion

    // Suppress the window bounce when a manipulation reaches its boundary
    protected override void OnManipulationBoundaryFeedback(ManipulationBoundaryFeedbackEventArgs e)
    {
    }

    #region Binding
    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        // An empty or missing name gives nothing to notify, so no event is raised.
        if (string.IsNullOrEmpty(propertyName))
        {
            return;
        }
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Assigns the value and raises PropertyChanged without comparing old and new, so every call
    /// notifies. With an empty name, neither the assignment nor the event happens.
    /// </summary>
    protected void OnPropertyChanged<T>(ref T propertyValue, T newValue, [CallerMemberName] string? propertyName = null)
    {
        if (string.IsNullOrEmpty(propertyName))
        {
            return;
        }
        propertyValue = newValue;
        OnPropertyChanged(propertyName);
    }
    #endregion

    #region Log摘要
    /// <summary>
    /// Each Log helper puts KeyWord in front of the message. The Caller attributes are filled in at
    /// the call site, so the log shows the subclass member and line that called the helper.
    /// </summary>
    protected void LogError(
           string message,
           [CallerMemberName] string? callerMemberName = null,
           [CallerFilePath] string? callerFilePath = null,
           [CallerLineNumber] int callerLineNumber = -1)
    {
        string finalMessage = $"{KeyWord},{message}";
        Log.Instance.Error(
            message: finalMessage,
            callerMemberName: callerMemberName,
            callerFilePath: callerFilePath,
            callerLineNumber: callerLineNumber);
    }

    protected void LogInfo(
        string message,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string finalMessage = $"{KeyWord},{message}";
        Log.Instance.Info(
            message: finalMessage,
            callerMemberName: callerMemberName,
            callerFilePath: callerFilePath,
            callerLineNumber: callerLineNumber);
    }

    protected void LogInfo(
        string message,
        LogTransInfo logTransInfo,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string finalMessage = $"{KeyWord},{message}";
        Log.Instance.Info(
            message: finalMessage,
            logTransInfo: logTransInfo,
            callerMemberName: callerMemberName,
            callerFilePath: callerFilePath,
            callerLineNumber: callerLineNumber);
    }

    protected void LogWarn(
        string message,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string finalMessage = $"{KeyWord},{message}";
        Log.Instance.Warn(
            message: finalMessage,
            callerMemberName: callerMemberName,
            callerFilePath: callerFilePath,
            callerLineNumber: callerLineNumber);
    }

    protected void LogWarn(
        string message,
        LogTransInfo logTransInfo,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string finalMessage = $"{KeyWord},{message}";
        Log.Instance.Warn(
            message: finalMessage,
            logTransInfo: logTransInfo,
            callerMemberName: callerMemberName,
            callerFilePath: callerFilePath,
            callerLineNumber: callerLineNumber);
    }

    /// <summary>
    /// Unlike the other helpers, LogTransInfo is optional here and falls back to its type's default
    /// value.
    /// </summary>
    protected void LogDebug(
        string message,
        LogTransInfo logTransInfo = default,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string finalMessage = $"{KeyWord},{message}";
        Log.Instance.Debug(
            message: finalMessage,
            logTransInfo: logTransInfo,
            callerMemberName: callerMemberName,
            callerFilePath: callerFilePath,
            callerLineNumber: callerLineNumber);
    }
    #endregion

}
