/*
 * Gives a WPF UserControl a one-shot view lifecycle with overridable hooks. The first Loaded event
 * binds display info for the monitor the control is on, when that lookup is not empty, and then
 * runs OnViewFirstLoaded. Outside callers call Initialize and Clean, which alternate under the
 * isInit and isCleaned flags and wrap OnInitialize and OnClean. Each entry point opens its own
 * LogTransInfo, so the hooks in one phase log under one token.
 */
using System.Windows;
using RoomsHost.Common.Models;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Bases;

/// <summary>
/// 提供标准View生命周期的UserControl
/// Load OnStarted OnInit OnBindDisplayInfo OnClean
/// </summary>
public class RoomsUserControl : RoomsUserControlBase
{
    /// <summary>
    /// Read by subclasses; true only between a completed Initialize and the next Clean.
    /// </summary>
    protected bool isInit;
    private bool isCleaned;
    public RoomsUserControl()
    {
        Loaded += RoomsViewLifecycle_Loaded;
    }

    private void RoomsViewLifecycle_Loaded(object sender, RoutedEventArgs e)
    {
        // Detached at once because Loaded fires each time the control re-enters a visual tree, and
        // the first-load work must not repeat.
        Loaded -= RoomsViewLifecycle_Loaded;
        ViewFirstLoaded();
    }

    protected virtual void OnViewFirstLoaded(LogTransInfo logTransInfo) { }

    private void ViewFirstLoaded()
    {
        LogTransInfo logTransInfo = new();
        LogInfo("Start,[RoomsLifecycleMonitor]", logTransInfo);
        var resMonitor = IOC.WindowManager.GetCurrentMonitorInfo(this);
        if (!resMonitor.IsEmpty)
        {
            BindDisplayInfo(logTransInfo, resMonitor.DeviceId);
        }

        LogInfo("OnStarted,Start", logTransInfo);
        OnViewFirstLoaded(logTransInfo);
        LogInfo("OnStarted,End", logTransInfo);
        LogInfo("End,[RoomsLifecycleMonitor]", logTransInfo);
    }


    protected virtual void OnInitialize(LogTransInfo logTransInfo) { }

    public void Initialize(LogTransInfo logTransInfo)
    {
        var resMonitor = IOC.WindowManager.GetCurrentMonitorInfo(this);
        Initialize(logTransInfo, resMonitor.DeviceId);
    }

    public void Initialize(LogTransInfo logTransInfo, string deviceId)
    {
        if (isInit)
        {
            LogInfo("Return,[RoomsLifecycleMonitor],This View has been inited,return");
            return;
        }

        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start,[RoomsLifecycleMonitor]", transToken);

        if (!string.IsNullOrEmpty(deviceId))
            BindDisplayInfo(transToken, deviceId);

        LogInfo("OnInit,Start", transToken);
        OnInitialize(transToken);
        LogInfo("OnInit,End", transToken);

        // The flags change only after OnInitialize returns, so if the hook throws, the view stays
        // uninitialised and a later Initialize runs again.
        isInit = true;
        isCleaned = false;
        LogInfo("End,[RoomsLifecycleMonitor]", transToken);
    }

    protected virtual void OnClean(LogTransInfo logTransInfo) { }

    public void Clean(LogTransInfo logTransInfo)
    {
        if (!isInit)
        {
            if (isCleaned)
                LogInfo("Return,[RoomsLifecycleMonitor],This View already cleaned,return");
            else
                LogInfo("Return,[RoomsLifecycleMonitor],This View should init first,return");

            return;
        }

        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start,[RoomsLifecycleMonitor]", transToken);
        // Removing the handler here stops a view that is cleaned before its first Loaded from
        // running the first-load work afterwards.
        Loaded -= RoomsViewLifecycle_Loaded;

        LogInfo("OnClean,Start", transToken);
        OnClean(transToken);
        LogInfo("OnClean,End", transToken);

        isInit = false;
        isCleaned = true;

        LogInfo("End,[RoomsLifecycleMonitor]", transToken);
    }
}
