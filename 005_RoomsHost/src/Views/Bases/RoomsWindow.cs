/*
 * Window base that cancels any close not started through Close, unless the system is exiting, and
 * runs a fixed lifecycle over itself and its IRoomsViewLifecycle descendants. The first Loaded
 * disables stylus press-and-hold and flicks, then Initialize runs OnInitialize before initializing
 * the children. Close sets AllowClose and the shared close token; OnClosing then runs Clean
 * (children, then OnClean), and OnClosed runs Exit, both only while AutoClean is true. Initialize
 * and Clean each run at most once per instance, since their flags are never reset.
 */
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Event;
using System;

namespace RoomsHost.Views.Bases;
public abstract class RoomsWindow : RoomsBaseWindow
{
    /// <summary>
    /// Set by Close; while false, OnClosing cancels the close unless CacheHelper reports that the
    /// system is exiting.
    /// </summary>
    protected bool AllowClose = false;
    protected bool AutoClean = true;

    public RoomsWindow()
    {
        //Loaded
        Name = "RoomsWindowLifecycle";
        Loaded += RoomsWindowLifecycle_Loaded;
    }
    void RoomsWindowLifecycle_Loaded(object sender, RoutedEventArgs e)
    {
        LogTransInfo logTransInfo = new();
        LogInfo("Start", logTransInfo);

        Loaded -= RoomsWindowLifecycle_Loaded;

        Stylus.SetIsPressAndHoldEnabled(this, false);
        Stylus.SetIsFlicksEnabled(this, false);

        Initialize(logTransInfo);

        LogInfo("End", logTransInfo);
    }
    protected override void OnClosed(EventArgs e)
    {
        // Reuses the token set by Close so the whole close sequence logs under one trace.
        LogTransInfo logTransInfo = _closeLogTransInfo;
        LogInfo("Start", logTransInfo);

        if (AutoClean) Exit(logTransInfo);

        base.OnClosed(e);
        LogInfo("End", logTransInfo);
    }

    private bool _isClosing = false;
    protected override void OnClosing(CancelEventArgs e)
    {
        LogTransInfo logTransInfo = _closeLogTransInfo;
        LogInfo("Start", logTransInfo);

        if (!AllowClose && !CacheHelper.Instance.IsSystemExiting)
        {
            LogError("[RoomsLifecycleMonitor],illegal operation,return");
            e.Cancel = true;
            // Published through InvokeAsync so the handler runs after this Closing callback has
            // returned rather than inside it.
            Dispatcher.InvokeAsync(() => RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.AltF4ExitApplication)));
            return;
        }

        // Marks the closing phase so that a Close call made during Clean skips the re-entrant
        // base.Close.
        _isClosing = true;

        if (AutoClean) Clean(logTransInfo);

        base.OnClosing(e);
        _isClosing = false;
        LogInfo("End", logTransInfo);
    }

    public void Close()
    {
        LogTransInfo logTransInfo = new();
        // Stored before base.Close so that OnClosing and OnClosed, which read this field, share
        // the token.
        _closeLogTransInfo = logTransInfo;
        LogInfo("Start", logTransInfo);

        AllowClose = true;
        if (!_isClosing)
        {
            base.Close();
            LogInfo("End", logTransInfo);
        }
        else
        {
            LogInfo("Retrun,is Closing", logTransInfo);
        }
    }

    protected virtual void OnClean(LogTransInfo logTransInfo) { }
    protected virtual void OnInitialize(LogTransInfo logTransInfo) { }

    protected virtual void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId) { }

    protected virtual void OnExit(LogTransInfo logTransInfo) { }

    private bool _isClean = false;
    /*Outside methods*/
    public void Clean(LogTransInfo logTransInfo)
    {

        if (_isClean)
        {
            LogWarn("[RoomsLifecycleMonitor],This View should init first,return");
            return;
        }
        // Set before the work so that a nested Clean call during the walk returns at once.
        _isClean = true;
        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start,[RoomsLifecycleMonitor]", transToken);
        Loaded -= RoomsWindowLifecycle_Loaded;
        // Children are cleaned before OnClean, the reverse of Initialize, which runs OnInitialize
        // before the children; the callback skips the window itself.
        VisualTreeUtil.ExecuteVisualChildRecursive(this, (dp) =>
        {
            if (dp == this) return;
            (dp as IRoomsViewLifecycle)?.Clean(transToken);
        });

        OnClean(transToken);
        LogInfo("End,[RoomsLifecycleMonitor]", transToken);
    }

    private bool _isInitialize = false;
    /*Outside methods*/
    public void Initialize(LogTransInfo logTransInfo)
    {
        if (_isInitialize)
        {
            LogWarn("[RoomsLifecycleMonitor],This View has been inited,return");
            /*Exit*/
            return;
        }
        _isInitialize = true;
        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start,[RoomsLifecycleMonitor]", transToken);
        OnInitialize(transToken);
        VisualTreeUtil.ExecuteVisualChildRecursive(this, (dp) =>
        {
            if (dp == this) return;
            (dp as IRoomsViewLifecycle)?.Initialize(transToken);
        });

        LogInfo("End,[RoomsLifecycleMonitor]", transToken);
    }


    public void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start,[RoomsLifecycleMonitor]", transToken);

        // No flag guards this, so it can run any number of times; the children bind before the
        // window's own hook.
        UpdateDeviceId(deviceId);

        VisualTreeUtil.ExecuteVisualChildRecursive(this, (dp) =>
        {
            if (dp == this) return;
            (dp as IRoomsViewLifecycle)?.BindDisplayInfo(transToken, deviceId);
        });

        OnBindDisplayInfo(transToken, deviceId);

        LogInfo("End,[RoomsLifecycleMonitor]", transToken);
    }

    public void Exit(LogTransInfo logTransInfo)
    {
        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start,[RoomsLifecycleMonitor]", transToken);
        OnExit(transToken);
        LogInfo("End,[RoomsLifecycleMonitor]", transToken);
    }
}
