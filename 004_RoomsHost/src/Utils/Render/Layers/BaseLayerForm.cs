/*
 * Provides the shared base for borderless, maximized layer windows that are bound to a display
 * device and log their own lifecycle. Each instance builds a KeyWord from its type name, hash code
 * and device binding, and every log helper puts that KeyWord in front of its message. SetLocation
 * stores the expected rectangle and DPI, rebinds the device, and then moves the window, which
 * raises DisplayChanged through the size and location overrides. Subclasses supply the work for
 * first show, Initialize and Clean; the public methods wrap those hooks with start and end logs.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Rectangle = System.Drawing.Rectangle;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using static RoomsHost.IOC;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;

namespace RoomsHost.Utils.Render.Layers;

public abstract class BaseLayerForm : Form, IRoomsBase
{
    #region Properties

    public string DeviceId { get; private set; } = string.Empty;

    /// <summary>
    /// Starts at 9 until UpdateDeviceId replaces it with the value WindowManager returns for the
    /// device.
    /// </summary>
    public int DisplayIndex { get; private set; } = 9;

    public bool IsPrimaryWindow { get; private set; }

    /// <summary>
    /// Identifies the window in logs and is also used as its Name. An unbound form gives something
    /// like "VideoRenderLayerForm&lt;123&gt;"; a bound one adds index and primary flag, e.g.
    /// "VideoRenderLayerForm&lt;123&gt;-1_True".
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

    public string TypeName { get; init; }

    public int HashCode { get; init; }

    public event EventHandler DisplayChanged;

    /// <summary>
    /// 窗口预期矩形区域
    /// </summary>
    public Rectangle TheoreticalRect { get; private set; } = new Rectangle(1, 1, 1, 1);

    /// <summary>
    /// 窗口预期dpi值
    /// </summary>
    public double DpiValue { get; private set; } = 1;

    /// <summary>
    /// 窗口原始dpi值
    /// </summary>
    public double OriginalDpiValue { get; private set; } = 1;

    /// <summary>
    /// Makes OnShown call OnFirstLoaded on the first successful show only; the flag is cleared only
    /// after the hook returns.
    /// </summary>
    private bool _isFirstLoaded = true;

    #endregion

    #region Constructor

    /// <summary>
    /// The window style is set here so that every layer starts without a frame, fills its screen
    /// and keeps out of the taskbar.
    /// </summary>
    public BaseLayerForm(string deviceId)
    {
        StartPosition = FormStartPosition.Manual;
        WindowState = FormWindowState.Maximized;
        FormBorderStyle = FormBorderStyle.None;
        ShowInTaskbar = false;
        AutoScaleMode = AutoScaleMode.None;
        BackColor = System.Drawing.ColorTranslator.FromHtml("#FF323439");

        // TypeName and HashCode must be set before UpdateDeviceId and LogWarn, because both read
        // KeyWord, which is built from them.
        TypeName = GetType().Name;
        // Captured once so that the finalizer can remove the same entry from the lifecycle debug
        // registry that the constructor inserted.
        HashCode = GetHashCode();
        UpdateDeviceId(deviceId);

        LogWarn("Constructor,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Insert(GetType().ToString(), HashCode);
    }


    /// <summary>
    /// Runs when the garbage collector finalizes the form, not when it closes; it only logs and
    /// removes the lifecycle registry entry.
    /// </summary>
    ~BaseLayerForm()
    {
        LogWarn("Destruction,[RoomsLifecycleMonitor]");
        RoomsLifecycleDebugManager.Remove(HashCode);
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams cp = base.CreateParams;
            //Style:WS_EX_TOOLWINDOW
            cp.ExStyle |= 0x80;
            return cp;
        }
    }

    #endregion

    #region Public Methods

    #region Interface

    /// <summary>
    /// Debug info
    /// </summary>
    public string GetDebugInfo()
    {
        return $"{KeyWord}," +
               $"Location:({Location.X},{Location.Y},{Width},{Height})," +
               $"TheoreticalRect:({TheoreticalRect.X},{TheoreticalRect.Y},{TheoreticalRect.Width},{TheoreticalRect.Height})," +
               $"WindowState={WindowState}," +
               $"deviceID:{DeviceId}";
    }

    public WinformsBounds GetWinformsBounds()
    {
        return new WinformsBounds(Left, Top, Width, Height);
    }

    /// <summary>
    /// Hook for subclasses, called after the device fields and Name have been updated.
    /// </summary>
    protected virtual void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
    }

    public void SetTopmost(bool isTopmost)
    {
        this.TopMost = isTopmost;
    }

    public void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        // The override receives a new LogTransInfo built from the caller's, not the caller's own
        // instance.
        var logTransInfo4Clone = new LogTransInfo(logTransInfo);

        UpdateDeviceId(deviceId);

        OnBindDisplayInfo(logTransInfo4Clone, deviceId);
    }

    /// <summary>
    /// Changing the device also changes DisplayIndex, IsPrimaryWindow and therefore KeyWord; Name
    /// is reassigned so that it stays in step.
    /// </summary>
    protected void UpdateDeviceId(string deviceId)
    {
        DeviceId = deviceId;
        DisplayIndex = WindowManager.GetDisplayIndex(DeviceId);
        IsPrimaryWindow = WindowManager.IsPrimaryWindow(DeviceId);
        Name = KeyWord;
    }

    /// <summary>
    /// 设置窗口位置和大小
    /// </summary>
    public void SetLocation(string deviceId, int left, int top, int width, int height, int dpiValue)
    {
        TheoreticalRect = new Rectangle(left, top, width, height);
        // Only the computed DPI is kept; the design width and height outputs are discarded.
        Windows.WindowManager.Instance.CalculateDesignSize(width, height, dpiValue, out _, out _, out double newDpi);
        DpiValue = newDpi;
        OriginalDpiValue = dpiValue;
        // Rebinds with a fresh LogTransInfo, so SetLocation never carries a caller's log context
        // into OnBindDisplayInfo.
        BindDisplayInfo(new LogTransInfo(), deviceId);

        LogInfo($"WindowSizeOrLocationChanged,SetLocation," +
                $"TheoreticalRect:({TheoreticalRect.X},{TheoreticalRect.Y},{TheoreticalRect.Width},{TheoreticalRect.Height})");

        // The window is switched to Normal first so that the new position and size are applied,
        // then maximized again at that position. Each step may raise DisplayChanged through the
        // overrides below.
        WindowState = FormWindowState.Normal;
        Location = new System.Drawing.Point(left, top);
        SetBounds(0, 0, width, height, BoundsSpecified.Width | BoundsSpecified.Height);
        WindowState = FormWindowState.Maximized;
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        LogInfo($"WindowSizeOrLocationChanged,OnSizeChanged," +
                $"Location:({Location.X},{Location.Y},{Width},{Height})," +
                $"TheoreticalRect:({TheoreticalRect.X},{TheoreticalRect.Y},{TheoreticalRect.Width},{TheoreticalRect.Height})," +
                $"WindowState={WindowState}");

        // Subscribers receive null rather than EventArgs.Empty as the event data.
        DisplayChanged?.Invoke(this, null);
    }

    protected override void OnLocationChanged(EventArgs e)
    {
        base.OnLocationChanged(e);
        LogInfo($"WindowSizeOrLocationChanged,OnLocationChanged" +
                $"Location:({Location.X},{Location.Y},{Width},{Height})," +
                $"TheoreticalRect:({TheoreticalRect.X},{TheoreticalRect.Y},{TheoreticalRect.Width},{TheoreticalRect.Height})," +
                $"WindowState={WindowState}");

        DisplayChanged?.Invoke(this, null);
    }

    /// <summary>
    /// If OnFirstLoaded throws, _isFirstLoaded stays true, so the hook runs again on the next show.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        var logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        if (_isFirstLoaded)
        {
            LogInfo("OnFirstLoaded-Start", logTransInfo);
            OnFirstLoaded(logTransInfo);
            LogInfo("OnFirstLoaded-End", logTransInfo);
            _isFirstLoaded = false;
        }

        LogInfo("End", logTransInfo);
    }

    protected abstract void OnFirstLoaded(LogTransInfo logTransInfo);

    /// <summary>
    /// Wraps the subclass hook with start and end logs and passes it a new LogTransInfo built from
    /// the caller's.
    /// </summary>
    public void Initialize(LogTransInfo logTransInfo)
    {
        var logTransInfo4Clone = new LogTransInfo(logTransInfo);
        LogInfo("Start", logTransInfo4Clone);
        OnInitialize(logTransInfo4Clone);
        LogInfo("End", logTransInfo4Clone);
    }

    protected abstract void OnInitialize(LogTransInfo logTransInfo);

    /// <summary>
    /// Same wrapping as Initialize, but around OnClean.
    /// </summary>
    public void Clean(LogTransInfo logTransInfo)
    {
        var logTransInfo4Clone = new LogTransInfo(logTransInfo);
        LogInfo("Start", logTransInfo4Clone);
        OnClean(logTransInfo4Clone);
        LogInfo("End", logTransInfo4Clone);
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        LogInfo("Start");
        // Handlers run inside base.OnClosing and may set e.Cancel; the End log is written whether
        // or not the close goes ahead.
        base.OnClosing(e);
        LogInfo("End");
    }

    protected override void OnClosed(EventArgs e)
    {
        var logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        base.OnClosed(e);
        LogInfo("End,Render layer closed", logTransInfo);
    }

    protected abstract void OnClean(LogTransInfo logTransInfo);


    /// <summary>
    /// Locking restores the maximized, borderless look from the constructor. Unlocking gives a
    /// resizable frame and a taskbar entry but leaves WindowState as it is.
    /// </summary>
    public void UpdateWindowState(bool isLock)
    {
        if (isLock)
        {
            WindowState = FormWindowState.Maximized;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
        else
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            ShowInTaskbar = true;
        }
    }

    /// <summary>
    /// 同步显示器如果是retina屏(缩放)，不能同步看到效果，格式化一下）
    /// </summary>
    public void ResetSize()
    {
        // Switching to Sizable and back to None makes WinForms reapply the border style, which
        // makes the window recompute its frame.
        FormBorderStyle = FormBorderStyle.Sizable;
        FormBorderStyle = FormBorderStyle.None;
    }


    /// <summary>
    /// Hide keeps the form and its handle alive; it is not a close.
    /// </summary>
    public void SetWindowState(bool isShow)
    {
        if (isShow)
        {
            this.Show();
        }
        else
        {
            this.Hide();
        }
    }


    #endregion


    #endregion

    #region Private methods

    #region Log

    /// <summary>
    /// The caller attributes are filled in by the compiler at each call site, so callers pass only
    /// the message and, where taken, a LogTransInfo. Every helper adds KeyWord and a comma in front
    /// of the message.
    /// </summary>
    protected void LogError(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string logMessage = KeyWord + "," + message;
        Log.Instance.Error(logMessage, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogError(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string logMessage = KeyWord + "," + message;
        Log.Instance.Error(logMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string logMessage = KeyWord + "," + message;
        Log.Instance.Info(logMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string logMessage = KeyWord + "," + message;
        Log.Instance.Info(logMessage, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogWarn(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string logMessage = KeyWord + "," + message;
        Log.Instance.Warn(logMessage, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogWarn(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string logMessage = KeyWord + "," + message;
        Log.Instance.Warn(logMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogDebug(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string logMessage = KeyWord + "," + message;
        Log.Instance.Debug(logMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
    }

    #endregion

    #endregion
}
