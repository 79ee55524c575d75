/*
 * Base view model with a guarded lifecycle. Init runs OnInit once, until Clean runs OnClean and
 * resets the flag. Start, LoadDefaultValues and BindDisplayInfo call their hooks every time, with
 * no guard. Each public step copies the incoming LogTransInfo and logs start and end around the
 * matching virtual hook, so derived classes override only the hooks. BindDisplayInfo also gets the
 * display index and primary-window flag for a device id from the window manager, and KeyWord
 * includes them once a device id is set.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Manager;

namespace RoomsHost.ViewModels;

public abstract class ViewModelBase : RoomsBaseClass, IViewModelBase, IRoomsBase
{
    /// <summary>
    /// Example: TypeName Foo and HashCode 42 with no device give "Foo&lt;42&gt;". On display 2 as
    /// the primary window they give "Foo&lt;42&gt;-2_True".
    /// </summary>
    public override string KeyWord =>
            string.IsNullOrEmpty(DeviceId)
            ? $"{TypeName}<{HashCode}>"
            : $"{TypeName}<{HashCode}>-{DisplayIndex}_{IsPrimaryWindow}";
    public bool IsInited { get; private set; } = false;
    public bool IsTouchMode => IOC.RoomsApplication.IsTouchMode;
    private DateTime startInitDateTime { get; set; } = DateTime.UtcNow;
    private DateTime endInitDateTime { get; set; } = DateTime.UtcNow;

    public string DeviceId { get; private set; } = string.Empty;
    /// <summary>
    /// Holds 9 until UpdateDeviceId sets an index. The setter goes through OnPropertyChanged with
    /// this field.
    /// </summary>
    public int displayIndex = 9;
    public int DisplayIndex
    {
        get => displayIndex;
        private set
        {
            OnPropertyChanged(ref displayIndex, value);
        }
    }
    public bool IsPrimaryWindow { get; private set; }

    /// <summary>
    ///  Lifecycle of ViewModelBase Constructor, Init, LoadDefaultValues, Clean.
    ///  Please check RoomsLifecycleMonitor to view the time distribution
    /// </summary>
    protected ViewModelBase()
    {
    }

    /// <summary>
    /// Called by derived class to custom other initializing logic.
    /// </summary>
    /// <param name="logTransInfo"></param>
    protected virtual void OnInit(LogTransInfo logTransInfo)
    {
    }

    [Obsolete("Use OnStarted")]
    /// <summary>
    /// Called by derived class to custom other Reload logic.
    /// </summary>
    /// <param name="logTransInfo"></param>
    protected virtual void OnLoadDefaultValues(LogTransInfo logTransInfo)
    {
    }

    /// <summary>
    /// Called by derived class to custom other Clean logic.
    /// </summary>
    /// <param name="logTransInfo"></param>
    protected virtual void OnClean(LogTransInfo logTransInfo)
    {
    }

    /// <summary>
    /// Called by derived class to custom for binding, MacAddress 
    /// </summary>
    /// <param name="logTransInfo"></param>
    /// <param name="deviceId"></param>
    protected virtual void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
    }

    protected virtual void OnStarted(LogTransInfo logTransInfo)
    {
    }

    /// <summary>
    /// Lifecycle Init()
    /// </summary>
    /// <param name="logTransInfo"></param>
    public void Init(LogTransInfo logTransInfo)
    {
        // A second Init without a Clean in between returns here, so OnInit runs once per
        // lifecycle.
        if (IsInited)
        {
            LogInfo($"Return,[RoomsLifecycleMonitor],This ViewModel has been inited,return");
            return;
        }
        LogTransInfo logTransInfoCache = new(logTransInfo);
        startInitDateTime = DateTime.UtcNow;
        LogInfo($"Start,[RoomsLifecycleMonitor]", logTransInfoCache);

        LogInfo($"OnInit,Start", logTransInfoCache);
        OnInit(logTransInfoCache);
        LogInfo($"OnInit,End", logTransInfoCache);

        // Set only after OnInit returns, so an exception in OnInit leaves the view model uninited
        // and Init can be tried again.
        IsInited = true;
        endInitDateTime = DateTime.UtcNow;

        // Records constructor and init timestamps under the type name and hash code for lifecycle
        // timing.
        RoomsLifecycleDebugManager.Insert(
            GetType().ToString(),
            HashCode,
            constructorDateTime: constructorDateTime,
            startInitDateTime: startInitDateTime,
            endInitDateTime: endInitDateTime);

        LogInfo($"End,[RoomsLifecycleMonitor]", logTransInfoCache);
    }

    /// <summary>
    /// Lifecycle LoadDefaultValues
    /// </summary>
    /// <param name="logTransInfo"></param>
    public void LoadDefaultValues(LogTransInfo logTransInfo)
    {
        LogTransInfo logTransInfoCache = new(logTransInfo);
        LogInfo($"Start", logTransInfoCache);
 
        OnLoadDefaultValues(logTransInfoCache);
        LogInfo($"End", logTransInfoCache);

    }

    /// <summary>
    /// Lifecycle Clean
    /// </summary>
    /// <param name="logTransInfo"></param>
    public void Clean(LogTransInfo logTransInfo)
    {
        // Clean before Init, or twice in a row, returns here without calling OnClean.
        if (!IsInited)
        {
            LogInfo($"Return,[RoomsLifecycleMonitor],This ViewModel should init first,return");
            return;
        }
        LogTransInfo logTransInfoCache = new(logTransInfo);
        LogInfo($"Start,[RoomsLifecycleMonitor]", logTransInfoCache);

        LogInfo($"OnClean,Start", logTransInfoCache);
        OnClean(logTransInfoCache);
        LogInfo($"OnClean,End", logTransInfoCache);

        // Resetting the flag lets Init run again later.
        IsInited = false;

        LogInfo($"End,[RoomsLifecycleMonitor]", logTransInfoCache);
    }

    /// <summary>
    /// Lifecycle BindDisplayInfo
    /// </summary>
    /// <param name="logTransInfo"></param>
    /// <param name="deviceId"></param>
    public void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        LogTransInfo logTransInfoCache = new(logTransInfo);
        LogInfo($"Start,Input={deviceId}", logTransInfoCache);
        // Updated before the hook, so an override already sees the new DeviceId, DisplayIndex and
        // IsPrimaryWindow.
        UpdateDeviceId(deviceId);
        OnBindDisplayInfo(logTransInfoCache, deviceId);
        LogInfo($"End,Now={DeviceId}", logTransInfoCache);
    }

    /// <summary>
    /// There is no IsInited check, so every call runs OnStarted again.
    /// </summary>
    public void Start(LogTransInfo logTransInfo)
    {
        LogTransInfo logTransInfoCache = new(logTransInfo);
        LogInfo($"Start,[RoomsLifecycleMonitor]", logTransInfoCache);
        OnStarted(logTransInfoCache);
        LogInfo($"End,[RoomsLifecycleMonitor]", logTransInfoCache);
    }

    protected void UpdateDeviceId(string deviceId)
    {
        DeviceId = deviceId;
        DisplayIndex = IOC.WindowManager.GetDisplayIndex(deviceId: DeviceId);
        IsPrimaryWindow = IOC.WindowManager.IsPrimaryWindow(deviceId: DeviceId);
    }
}
