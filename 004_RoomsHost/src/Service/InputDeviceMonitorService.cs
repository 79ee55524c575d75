/*
 * Uses global keyboard and mouse hooks to run two hotkeys and to manage the cursor. The hook
 * handler counts mouse moves, and a task on the main dispatcher reads the count every 500 ms.
 * Movement reports activity to the screen saver service; no movement can hide the cursor, and the
 * next move shows it again. Hotkeys act only while the application is in the foreground. OnClean
 * detaches both hooks, removes the task and cleans the debug panel.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.Common.Utils.Hook;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;
using RoomsHost.Utils.Windows;
using System;
using System.Windows.Input;

namespace RoomsHost.Service;

public class InputDeviceMonitorService : ServiceBase
{
    private enum HotKeyCommond
    {
        None,
        ShowDebugPanel,
        HideApp
    }
    /// <summary>
    /// Exposes the running mouse hook to other code.
    /// </summary>
    public MouseHook MouseHookHelper => _mouseHook;

    private readonly KeyboardHook _keyboardHook = new();
    private readonly MouseHook _mouseHook = new();
    /// <summary>
    /// Reset by every 500 ms tick, so it only tells whether the mouse moved since the last tick.
    /// </summary>
    private int _mouseMoveCount = 0;
    /// <summary>
    /// Accumulates across ticks and is logged and cleared by PrintCounter once its 5000 ms check
    /// passes.
    /// </summary>
    private int _logMouseMoveCount = 0;
    /// <summary>
    /// Stamped only when the hide path completes, so hiding is attempted again only after the 3000
    /// ms check passes.
    /// </summary>
    private DateTime _lastTriggerMouseMoveDateTime = DateTime.UtcNow;
    private DateTime _lastPrintMouseMoveCountDateTime = DateTime.UtcNow;
    private readonly int _triggerMouseMoveInterval = 3 * 1000;
    private readonly int _triggerPrintMouseMoveInterval = 5 * 1000;

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        _keyboardHook.KeyDown += OnKeyboardHookKeyDown;
        _keyboardHook.Start(logTransInfo);

        _mouseHook.MouseMove += OnMouseHookMouseMove;
        _mouseHook.Start(logTransInfo);

        CommonServiceCenter.TaskScheduleService.AddAction(logTransInfo, RoomsDispatcherManager.MainDispatcher, TimerTaskMouseMonitor, TaskScheduleInterval.Interval_500ms);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        _keyboardHook.KeyDown -= OnKeyboardHookKeyDown;
        _keyboardHook.Stop(logTransInfo);

        _mouseHook.MouseMove -= OnMouseHookMouseMove;
        _mouseHook.Stop(logTransInfo);
        CommonServiceCenter.TaskScheduleService.RemoveAction(logTransInfo, TimerTaskMouseMonitor);

        DebugPanelManger.Instance.Clean();
    }

    /// <summary>
    /// Any movement restores the arrow cursor that TriggeMouserHide may have replaced with none.
    /// </summary>
    private void OnMouseHookMouseMove(object? sender, MouseHookEventArgs e)
    {
        _mouseMoveCount++;
        _logMouseMoveCount++;
        if ( Mouse.OverrideCursor != Cursors.Arrow )
        {
            Mouse.OverrideCursor = Cursors.Arrow;
        }
    }

    /// <summary>
    /// F6 maps to the debug panel and Ctrl+Alt+Shift+M to minimising the app; any other key returns
    /// at once.
    /// </summary>
    private void OnKeyboardHookKeyDown(object? sender, KeyboardHookEventArgs e)
    {
        HotKeyCommond hotKeyCommond = HotKeyCommond.None;

        if ( e.Key == Key.F6 )
        {
            hotKeyCommond = HotKeyCommond.ShowDebugPanel;
        }
        else if ( e.Key == Key.M && e.IsAltKeyDown && e.IshiftKeyDown && e.IsControlKeyDown )
        {
            hotKeyCommond = HotKeyCommond.HideApp;
        }

        if(hotKeyCommond == HotKeyCommond.None)
        {
            return;
        }

        // Hotkeys pressed while another application has focus are logged and ignored.
        bool isApplicationInForeground = WindowsHelper.IsApplicationInForeground($"{nameof(InputDeviceMonitorService)}.{nameof(OnKeyboardHookKeyDown)}");
        if (!isApplicationInForeground)
        {
            LogInfo($"Return,{nameof(isApplicationInForeground)}={isApplicationInForeground},{nameof(HotKeyCommond)}={hotKeyCommond}");
            return;
        }

        DoHotKeyCommond(hotKeyCommond);
    }

    private void DoHotKeyCommond(HotKeyCommond commond)
    {
        // A fresh LogTransInfo ties together the start and end log lines of this command.
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Start,{nameof(HotKeyCommond)}={commond}", logTransInfo);

        switch (commond)
        {
            case HotKeyCommond.ShowDebugPanel:
                DebugPanelManger.Instance.Show();
                break;
            case HotKeyCommond.HideApp:
                WindowManager.Instance.SetAppStateMinimized();
                break;
            default:
                break;
        }

        LogInfo($"End,{nameof(HotKeyCommond)}={commond}", logTransInfo);
    }

    /// <summary>
    /// Reads and clears the tick counter, then either reports activity or tries to hide the cursor,
    /// and finally checks whether the log counter is due.
    /// </summary>
    private void TimerTaskMouseMonitor(LogTransInfo logTransInfo)
    {
        LogTransInfo transInfo = new LogTransInfo(logTransInfo);
        bool isMouseMove = _mouseMoveCount > 0;
        _mouseMoveCount = 0;

        if (isMouseMove)
        {
            TriggerMouseMove(transInfo);
        }
        else
        {
            TriggeMouserHide(transInfo);
        }

        PrintCounter(transInfo);
    }

    private void TriggerMouseMove(LogTransInfo logTransInfo)
    {
        LogTransInfo transInfo = new LogTransInfo(logTransInfo);
        ServiceCenter.ScreenSaverService.RoomsActive($"InputDeviceMonitorService.TriggerMouseMove,{transInfo.TransInfo}");
    }

    private void TriggeMouserHide(LogTransInfo logTransInfo)
    {
        LogTransInfo transInfo = new LogTransInfo(logTransInfo);
        // The check against the 3000 ms interval gates the hide, and the timestamp is stamped only
        // at the end, after the debugger check.
        bool isRegular = DateTimeUtil.CheckUtcTimeoutByMilliseconds(_lastTriggerMouseMoveDateTime, _triggerMouseMoveInterval);
        if (!isRegular)
        {
            return;
        }

        // With a debugger attached, the cursor stays visible and the timestamp is not updated.
        if ( Global.DebugAttached ) {
            return;
        }

        if ( Mouse.OverrideCursor != Cursors.None ) {
            Mouse.OverrideCursor = Cursors.None;
            LogInfo("Set Mouse.OverrideCursor = Cursors.None", transInfo);
        }

        _lastTriggerMouseMoveDateTime = DateTime.UtcNow;
    }

    /// <summary>
    /// When the 5000 ms check passes, logs the total move events since the last print, then resets
    /// that total and its timestamp.
    /// </summary>
    private void PrintCounter(LogTransInfo logTransInfo)
    {
        bool isRegular = DateTimeUtil.CheckUtcTimeoutByMilliseconds(_lastPrintMouseMoveCountDateTime, _triggerPrintMouseMoveInterval);
        if (!isRegular)
        {
            return;
        }

        LogTransInfo transInfo = new LogTransInfo(logTransInfo);
        LogInfo($"MouseMoveEventsCount={_logMouseMoveCount}", transInfo);

        _logMouseMoveCount = 0;
        _lastPrintMouseMoveCountDateTime = DateTime.UtcNow;
    }
}
