/*
 * Gives non-window types a shared base that stamps each instance with a type name and hash code,
 * puts that identity in front of every log line, and reports construction and finalization to the
 * lifecycle debug manager. The constructor fills TypeName and HashCode before its first log call
 * so the prefix is complete. It then registers the instance under HashCode, and the finalizer
 * removes that same key. Property-change helpers raise INotifyPropertyChanged for derived view
 * models.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;


namespace RoomsHost.Utils.Base;

public class RoomsBaseClass : INotifyPropertyChanged
{
    /// <summary>
    /// KeyWord is virtual so subclasses can extend the prefix. The constructor's first log line
    /// already reads it, so an override runs while the derived constructor body has not yet
    /// executed and must cope with that.
    /// </summary>
    public virtual string KeyWord => BaseKeyWord;
    /// <summary>
    /// Example: a type named Foo whose hash code is 42 yields "Foo&lt;42&gt;".
    /// </summary>
    public string BaseKeyWord => $"{TypeName}<{HashCode}>";

    public string TypeName { get; init; }
    /// <summary>
    /// Captured once in the constructor, so the finalizer removes the registration under the same
    /// key that Insert used.
    /// </summary>
    public int HashCode { get; init; }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Read later by RoomsLifecycleClass.Init when it reports timing to the lifecycle debug
    /// manager.
    /// </summary>
    protected readonly DateTime constructorDateTime = DateTime.UtcNow;

    public RoomsBaseClass()
    {
        // These two assignments must come before LogWarn, because KeyWord formats both of them.
        TypeName = GetType().Name;
        HashCode = GetHashCode();
        LogWarn("Constructor,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Insert(GetType().ToString(), HashCode);
    }

    ~RoomsBaseClass()
    {
        LogWarn("Destruction,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Remove(HashCode);
    }

    /// <summary>
    /// CallerMemberName fills the name of the calling property, so a property setter can call this
    /// with no argument.
    /// </summary>
    public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Stores newValue and raises the event on every call, even when the value is unchanged.
    /// propertyName flows through from the setter that called it.
    /// </summary>
    public void OnPropertyChanged<T>(ref T propertyValue, T newValue, [CallerMemberName] string? propertyName = null)
    {
        propertyValue = newValue;
        OnPropertyChanged(propertyName);
    }

    /// <summary>
    /// Each wrapper puts KeyWord and a comma before the message. The caller attributes are filled
    /// by the compiler at the site that calls the wrapper, so routing through another helper would
    /// record that helper instead.
    /// </summary>
    protected void LogError(string message,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Error(fullMessage, callerMemberName, callerFilePath, callerLineNumber);
    }

    /// <summary>
    /// Variant that forwards a LogTransInfo with the message.
    /// </summary>
    protected void LogError(string message, LogTransInfo logTransInfo,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Error(fullMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(string message, LogTransInfo logTransInfo,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Info(fullMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(string message,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Info(fullMessage, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogWarn(string message,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Warn(fullMessage, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogWarn(string message, LogTransInfo logTransInfo,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Warn(fullMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    /// <summary>
    /// Only the LogTransInfo form of LogDebug exists in this class.
    /// </summary>
    protected void LogDebug(string message, LogTransInfo logTransInfo,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Debug(fullMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }
}
