/*
 * Shows a per-display indicator that is visible only when the system has several monitors and the
 * indicator service has asked for it to be shown. Each instance learns its display index from the
 * bound device id; edit requests carry a target index, and only the matching instance enters edit
 * mode. The last show request is cached so that a monitor change can recompute visibility without
 * a new service event. Handlers are registered in OnInitialize and removed in OnClean.
 */
using RoomsHost.Common.Models;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
using System.Windows;

namespace RoomsHost.UserControls;
/// <summary>
/// DisplaysIndicator.xaml 的交互逻辑
/// </summary>
public partial class DisplaysIndicator : RoomsUserControlLifecycle
{
    #region DepeendencyProperty

    /// <summary>
    /// Index of the display this control sits on, filled from WindowManager when display info is
    /// bound and compared against edit requests.
    /// </summary>
    public static readonly DependencyProperty DisplayIndexProperty =
        DependencyProperty.Register(
            nameof(DisplayIndex),
            typeof(int),
            typeof(DisplaysIndicator));

    public static readonly DependencyProperty EditModeProperty =
        DependencyProperty.Register(
            nameof(EditMode),
            typeof(bool),
            typeof(DisplaysIndicator),
            new PropertyMetadata(false));

    public int DisplayIndex
    {
        get { return (int)GetValue(DisplayIndexProperty); }
        set { SetValue(DisplayIndexProperty, value); }
    }

    public bool EditMode
    {
        get { return (bool)GetValue(EditModeProperty); }
        set { SetValue(EditModeProperty, value); }
    }

    #endregion

    /// <summary>
    /// Last show flag from the service, combined with the multi-monitor state on every monitor
    /// change.
    /// </summary>
    bool _isShow = false;

    public DisplaysIndicator()
    {
        InitializeComponent();

        // Hidden, not Collapsed, so the control keeps its layout space while invisible.
        Visibility = Visibility.Hidden; // defualt is hidden until Display notification event is received
    }

    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        base.OnBindDisplayInfo(logTransInfo, deviceId);
        // get display index
        DisplayIndex = WindowManager.Instance.GetDisplayIndex(deviceId);
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        ServiceCenter.DisplayIndicatorService.OnShowStatusChanged += OnDisplayChanged;
        // subscribe 
        ServiceCenter.DisplayIndicatorService.OnEditDisplayIndicator += OnEditDisplayIndicator;
        WindowManager.Instance.MonitorChanged += OnMonitorChanged;
    }

    private void OnMonitorChanged(object? sender, EventArgs e)
    {
        var lfo = new LogTransInfo();
        // set visibility based on whether the system is in multiple monitor mode or not
        LogInfo($"OnMonitorChanged triggered, isMultipleMonitor:{WindowManager.Instance.IsMultipleMonitor} ",
                   lfo);
        // A single-monitor setup always hides the indicator, whatever _isShow holds.
        UpdateIndicatorVisibility(lfo, WindowManager.Instance.IsMultipleMonitor && _isShow);
    }


    private void OnEditDisplayIndicator(object? sender, TransEntity<int> e)
    {
        if (e is null)
        {
            EditMode = false;
            LogWarn("OnEditDisplayIndicator received null TransEntity");
            // If the TransEntity is null, we can not determine whether the indicator should be in edit mode or not
            // so we just turn off the edit mode.
            return;
        }

        // DisplayIndex and EditMode are dependency properties, so the comparison and the update
        // run on the control's dispatcher.
        Dispatcher.BeginInvoke(() =>
        {
            var LogTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start, target display index:{e.Data}, current display index:{DisplayIndex}", LogTransInfo);
            // Every indicator receives the same event; all except the one with the matching index
            // leave edit mode, so a target of 2 turns edit mode on only for display 2.
            if (e.Data != DisplayIndex)
            {
                // not target indicator
                EditMode = false;
                LogInfo("End, not target display index, return", LogTransInfo);
                return;
            }

            // target indicator
            EditMode = true;
            LogInfo($"End, set EditMode true, displayIndex:{DisplayIndex}", LogTransInfo);
        });
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        WindowManager.Instance.MonitorChanged -= OnMonitorChanged;
        ServiceCenter.DisplayIndicatorService.OnEditDisplayIndicator -= OnEditDisplayIndicator;
        ServiceCenter.DisplayIndicatorService.OnShowStatusChanged -= OnDisplayChanged;
        base.OnClean(logTransInfo);
    }

    private void OnDisplayChanged(object? sender, TransEntity<bool> e)
    {
        var LogTransInfo = new LogTransInfo(e.LogTransInfo);
        LogInfo($"Start, show:{e.Data}", LogTransInfo);

        _isShow = e.Data;
        // Same rule as OnMonitorChanged: the indicator is shown only with multiple monitors and a
        // show request.
        UpdateIndicatorVisibility(LogTransInfo, WindowManager.Instance.IsMultipleMonitor ? _isShow : false);

        LogInfo("End", LogTransInfo);
    }

    private void UpdateIndicatorVisibility(LogTransInfo logTransInfo, bool show)
    {
        LogTransInfo newLogTransInfo = new(logTransInfo);
        LogInfo($"Start, show:{show}", newLogTransInfo);
        // Invoke blocks until the UI thread applies the visibility, so the change is in place when
        // this method returns.
        Dispatcher.Invoke(() =>
        {
            Visibility = show ? Visibility.Visible : Visibility.Hidden;
        });
    }
}
