/*
 * Base WPF window that tags its log lines with its type and hash code and, once bound to a
 * display, with the display index and primary flag. It reports construction, initialization and
 * finalization to the lifecycle debug manager. It caches the native window handle and sets the
 * interop owner, and marshals both onto an optional dispatcher when called from another thread.
 * SetPosition moves the window, gets a design size and DPI from the window manager, and stores
 * them as bindable properties. It picks a stretch mode from the cached auto-adjust setting and
 * then raises DesignDpiChanged. Alt+F4 is bound at construction, and the bindings are cleared on
 * close.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;
using RoomsHost.Utils.Windows;
using RoomsHost.Utils.Win32Api;
using NativeStructs = RoomsHost.Utils.Win32Api.NativeStructs;

namespace RoomsHost.Utils.Base;

public abstract class RoomsBaseWindow : Window, INotifyPropertyChanged
{
    /// <summary>
    /// Example: with no DeviceId, a window type Main with hash code 7 logs as "Main&lt;7&gt;".
    /// After UpdateDeviceId returns display index 1 and primary true, it logs as
    /// "Main&lt;7&gt;-1_True".
    /// </summary>
    public string KeyWord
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

    public string DeviceId { get; private set; } = string.Empty;
    /// <summary>
    /// DisplayIndex and IsPrimaryWindow only show up in KeyWord once DeviceId is non-empty.
    /// </summary>
    public int DisplayIndex { get; private set; } = 9;
    public bool IsPrimaryWindow { get; private set; } = false;

    public string TypeName { get; init; }
    public int HashCode { get; init; }
    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler<double>? DesignDpiChanged;

    /// <summary>
    /// Set when OnClosed runs and never reset.
    /// </summary>
    public bool IsClosed { get; private set; } = false;
    private DateTime constructorDateTime;
    private DateTime initializedDateTime;

    private double _designHeight = 0;
    private double _designWidth = 0;
    private double _designDpi = 0;
    private Stretch _stretch = Stretch.None;
    private bool _isEnableAutoAdjustResolution = false;
    /// <summary>
    /// Protected so derived classes can supply their own transaction info for the close log line
    /// before the window closes.
    /// </summary>
    protected LogTransInfo _closeLogTransInfo = new LogTransInfo();
    private readonly WindowInteropHelper _windowInteropHelper;
    /// <summary>
    /// When this is null, handle and owner access run directly on the calling thread.
    /// </summary>
    private System.Windows.Threading.Dispatcher? _multiThreadingDispatcher = null;
    /// <summary>
    /// Zero means the handle has not been read yet. The Handle getter keeps retrying while the
    /// value stays zero.
    /// </summary>
    private nint _handle = nint.Zero;
    private nint _ownerHandle = nint.Zero;

    public RoomsBaseWindow()
    {
        TypeName = GetType().Name;
        HashCode = GetHashCode();
        // TypeName and HashCode are assigned first because KeyWord formats both of them.
        LogWarn("Constructor,[RoomsLifecycleMonitor]");
        constructorDateTime = DateTime.UtcNow;
        RoomsLifecycleDebugManager.Insert(GetType().ToString(), HashCode);

        InputBindings.Add(new KeyBinding(new ExitCommand(), new KeyGesture(Key.F4, ModifierKeys.Alt)));
        // Reuses the hash code so the element name matches the log prefix.
        Name = $"RoomsWindow_{GetHashCode()}";
        // The helper is created before any HWND exists, and its Handle stays zero until the
        // window's source is created.
        _windowInteropHelper = new WindowInteropHelper(this);
    }

    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
        initializedDateTime = DateTime.UtcNow;
        // Reports again under the same HashCode key, now with the time WPF finished initializing
        // the element.
        RoomsLifecycleDebugManager.Insert(GetType().ToString(), HashCode, constructorDateTime, constructorDateTime, initializedDateTime);
    }

    /// <summary>
    /// Returns without calling base, so the base class handling for boundary feedback is skipped.
    /// </summary>
    protected override void OnManipulationBoundaryFeedback(ManipulationBoundaryFeedbackEventArgs e)
    {
        // https://github.com/dotnet/wpf/issues/173#issuecomment-426222019
        // Stylus.RawStylusStateCacheInsert is happening on multiple threads at the same time.
        // _rawStylusPropertyMap (private member variable of StylusButtonCollection) is not thread safe.
        // generate the issue Argument_AddingDuplicate after calling ToString many times for Manipulated event + string interpolation
        // so let's ignore debugging code manipulated event
        return;
    }

    protected override void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);
        
        // The composition target can only be reached once the HwndSource exists, which is why this
        // check waits until content has rendered.
        if (PresentationSource.FromVisual(this) is HwndSource hwndSource && hwndSource.CompositionTarget != null)
        {
            // RenderCapability.Tier keeps the tier in its high-order word, so a value of
            // 0x00020000 becomes 2.
            int tier = RenderCapability.Tier >> 16; // Shift right to get the tier number
            RenderMode renderMode = hwndSource.CompositionTarget.RenderMode;
            
            // Only RenderMode.Default is logged as hardware acceleration; SoftwareOnly logs false.
            LogInfo($"RenderCapability,Tier={tier},Window RenderMode={renderMode},HardwareAcceleration={renderMode == RenderMode.Default}");
        }
        else 
        {
            LogWarn("OnContentRendered,Failed to get HwndSource");
        }
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        // Clearing the bindings drops the Alt+F4 binding added in the constructor.
        InputBindings.Clear();
        IsClosed = true;
        LogWarn("Closed,[RoomsLifecycleMonitor]", _closeLogTransInfo);
    }

    /// <summary>
    /// Queries the window manager with whatever id it is given. An empty id still triggers the
    /// query but puts KeyWord back to its short form.
    /// </summary>
    protected void UpdateDeviceId(string deviceId)
    {
        DeviceId = deviceId;
        DisplayIndex = IOC.WindowManager.GetDisplayIndex(DeviceId);
        IsPrimaryWindow = IOC.WindowManager.IsPrimaryWindow(DeviceId);
    }

    /// <summary>
    /// This must be set before the first Handle or SetWindowInteropOwner call from another thread,
    /// or that call will not be marshalled.
    /// </summary>
    public void SetMultiThreadingDispatcher(System.Windows.Threading.Dispatcher dispatcher)
    {
        _multiThreadingDispatcher = dispatcher;
    }

    public IntPtr Handle
    {
        get
        {
            // Only a zero value triggers a refresh. Once a non-zero handle is read, later calls
            // return it without touching the helper again.
            if (_handle == IntPtr.Zero)
            {
                UpdateHandle();
            }
            return _handle;
        }
    }

    private void UpdateHandle()
    {
        try
        {
            // Reads the handle directly when there is no dispatcher or the caller is already on
            // its thread. Otherwise Invoke blocks until the dispatcher thread has read it.
            if (_multiThreadingDispatcher == null || _multiThreadingDispatcher.CheckAccess())
            {
                _handle = _windowInteropHelper.Handle;
            }
            else
            {
                _ = _multiThreadingDispatcher.Invoke(() =>
                {
                    return _handle = _windowInteropHelper.Handle;
                });
            }
        }
        catch
        {
            // Any exception, including one thrown through Invoke, leaves the handle at zero, so
            // the next Handle access tries again.
            _handle = IntPtr.Zero;
        }
    }

    public void SetWindowInteropOwner(IntPtr owner)
    {
        // Skipping an identical owner avoids a cross-thread Invoke that would change nothing.
        if (owner == _ownerHandle)
        {
            // owner是一样的时候，不处理
            return;
        }

        if (_multiThreadingDispatcher == null || _multiThreadingDispatcher.CheckAccess())
        {
            _windowInteropHelper.Owner = owner;
            // _ownerHandle is recorded only after the helper accepts the owner. If the assignment
            // throws, the old value stays and a later call with the same owner retries.
            _ownerHandle = owner;
        }
        else
        {
            _multiThreadingDispatcher.Invoke(() =>
            {
                _windowInteropHelper.Owner = owner;
                _ownerHandle = owner;
            });
        }
    }

    /// <summary>
    /// With no handle yet, the result is a default RECT. Otherwise GetWindowRect fills it with the
    /// window's screen coordinates.
    /// </summary>
    public NativeStructs.RECT NativeBounds
    {
        get
        {
            var nativeBounds = new NativeStructs.RECT();
            if (Handle != IntPtr.Zero)
            {
                NativeMethods.GetWindowRect(Handle, ref nativeBounds);
            }
            return nativeBounds;
        }
    }

    /// <summary>
    /// Reading NativeBounds may marshal through the dispatcher via the Handle getter.
    /// </summary>
    public string GetDebugInfo()
    {
        var rect = NativeBounds;
        return $"{KeyWord},DpiValue:{DpiValue},Bounds:({rect.Left},{rect.Top},{rect.Width},{rect.Height})";
    }

    /// <summary>
    /// SetPosition stores the caller's dpiValue here.
    /// </summary>
    public int DpiValue { get; protected set; } = 0;
    /// <summary>
    /// Each design setter raises PropertyChanged under its own property name through
    /// CallerMemberName.
    /// </summary>
    public double DesignWidth { get => _designWidth; set => this.OnPropertyChanged(ref _designWidth, value); }
    public double DesignHeight { get => _designHeight; set => this.OnPropertyChanged(ref _designHeight, value); }
    public double DesignDpi { get => _designDpi; set => this.OnPropertyChanged(ref _designDpi, value); }
    public Stretch Stretch { get => _stretch; set => this.OnPropertyChanged(ref _stretch, value); }
    public bool IsEnableAutoAdjustResolution { get => _isEnableAutoAdjustResolution; set => this.OnPropertyChanged(ref _isEnableAutoAdjustResolution, value); }


    /// <summary>
    /// Removes the key registered in the constructor and in OnInitialized. It runs only when the
    /// collector finalizes the window, not when the window closes.
    /// </summary>
    ~RoomsBaseWindow()
    {
        LogWarn("Destruction,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Remove(HashCode);
    }

    protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
    {
        return new RoomsHost.Utils.Automation.RoomsWindowAutomationPeer(this);
    }

    /// <summary>
    /// Passes the current DesignDpi as the event argument, so call it only after DesignDpi has been
    /// stored.
    /// </summary>
    protected void RaiseDesignDpiChanged()
    {
        DesignDpiChanged?.Invoke(this, this.DesignDpi);
    }

    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected void OnPropertyChanged<T>(ref T propertyValue, T newValue, [CallerMemberName] string? propertyName = null)
    {
        propertyValue = newValue;
        OnPropertyChanged(propertyName);
    }

    /// <summary>
    /// The auto-adjust flag is read again from CacheHelper on every call, so a change to the
    /// setting takes effect on the next positioning.
    /// </summary>
    public virtual void SetPosition(LogTransInfo logTransInfo, int x, int y, int width, int height, int dpiValue)
    {
        LogTransInfo subLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start,x: {x}, y: {y}, width: {width}, height: {height}, dpiValue: {dpiValue}", subLogTransInfo);
        IsEnableAutoAdjustResolution = CacheHelper.Instance.IsEnableAutoAdjustResolution;
        DpiValue = dpiValue;
        // Both branches compute the design size from the same width, height and dpi. They differ
        // only in whether the window moves before or after that calculation, and in the stretch
        // mode. Stretch.None leaves content at its design size, while Stretch.Uniform scales it to
        // fit and keeps its aspect ratio.
        if (IsEnableAutoAdjustResolution)
        {
            this.SetWindowPos(subLogTransInfo, x, y, width, height);

            IOC.WindowManager.CalculateDesignSize(width, height, dpiValue, out double designWidth, out double designHeight, out double designDpi);
            DesignWidth = designWidth;
            DesignHeight = designHeight;
            DesignDpi = designDpi;
            Stretch = Stretch.None;
        }
        else
        {
            IOC.WindowManager.CalculateDesignSize(width, height, dpiValue, out double designWidth, out double designHeight, out double designDpi);

            this.SetWindowPos(subLogTransInfo, x, y, width, height);
            DesignWidth = designWidth;
            DesignHeight = designHeight;
            DesignDpi = designDpi;
            Stretch = Stretch.Uniform;
        }
        // Raised after all four design properties are updated, so handlers see a consistent set of
        // values.
        RaiseDesignDpiChanged();
        LogInfo($"End", subLogTransInfo);
    }

    /// <summary>
    /// This prefixing matches RoomsBaseClass. The window keeps its own copy because it derives from
    /// Window and cannot also inherit RoomsBaseClass.
    /// </summary>
    protected void LogError(string message,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Error(fullMessage, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(string message,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
            Log.Instance.Info(fullMessage, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(string message, LogTransInfo logTransInfo,
        [CallerMemberName] string? callerMemberName = null,
        [CallerFilePath] string? callerFilePath = null,
        [CallerLineNumber] int callerLineNumber = -1)
    {
        string fullMessage = KeyWord + "," + message;
        Log.Instance.Info(fullMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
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
    /// Only the LogTransInfo form of LogDebug exists here.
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
