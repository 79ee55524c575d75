/*
 * Keeps one full-screen MainWindow per attached monitor and keeps them placed on their monitors.
 * Display-setting changes arrive through OnDisplaySettingsChanged and are queued so that only one
 * is handled at a time. Each change runs DisplaySettingsChangedHandler, then ChangeDisplayInfo,
 * which sorts the monitors so the primary comes first, then SyncWindows, which pairs windows with
 * monitors in windowDic, then SetAllWindowToScreen, which places and shows every window. A
 * 10-second timer started when the main window loads re-checks window positions and foreground
 * state. The class also passes bulk commands (topmost, lock, z-order, reset, resize) to every
 * window and handles minimizing and restoring the app.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using RoomsHost.Common;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Models;
using static RoomsHost.Service.ServiceCenter;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.Layers;
using RoomsHost.Utils.Win32Api;
using RoomsHost.Views.Bases;
using DranoNex.ViewModels;

namespace RoomsHost.Utils.Windows
{
    /// <summary>
    /// Shared singleton through Instance. windowDic and RoomsWindows are read and changed from
    /// window events, the timer tasks and the display-change flow, so the handlers rely on all of
    /// these running on the UI dispatcher.
    /// </summary>
    internal class WindowManager : RoomsBaseClass, IWindowManager
    {
        /// <summary>
        /// Acts as a simple busy flag for OnDisplaySettingsChanged. While it is Changing, new
        /// monitor lists are only queued and not handled.
        /// </summary>
        private enum DisplaySettingsChangedStatus
        {
            Idel = 0,
            Changing
        }

        /// <summary>
        /// Stays true until the first SetAllWindowToScreen finishes. Until then SetWindowPosition
        /// skips its IsClosed check.
        /// </summary>
        private bool firstRun = true;
        /// <summary>
        /// Holds the window-to-monitor pairing that SyncWindows builds. Every lookup by window or
        /// device id, the position checks and the screen placement read from this map, so it is
        /// only valid after a SyncWindows call.
        /// </summary>
        private readonly Dictionary<MainWindow, RoomsMonitor> windowDic = new();
        /// <summary>
        /// Holds monitor lists that arrive while a change is still being handled. They are handled
        /// in arrival order by the loop in OnDisplaySettingsChanged.
        /// </summary>
        private readonly Queue<List<RoomsMonitor>> monitorsQueue = [];
        /// <summary>
        /// It rises by one for each 10-second tick that had to move a window and goes back to zero
        /// on a clean tick. After it reaches 6, the check does nothing from then on.
        /// </summary>
        private int tryFixWindowPositionCount = 0; //连续检查窗口位置错误次数
        private DisplaySettingsChangedStatus displaySettingsChangedStatus = DisplaySettingsChangedStatus.Idel;
        /// <summary>
        /// Makes sure AllWindowsInited is raised only once, after the first display change is fully
        /// handled.
        /// </summary>
        private bool _isInitAllWindows = false;
        private event EventHandler? AllWindowsInited;
        public event EventHandler? MonitorChanged;

        /// <summary>
        /// Eagerly built singleton. The constructor does no work, and Initialize must be called to
        /// start listening for display changes.
        /// </summary>
        public static WindowManager Instance { get; } = new WindowManager();

        public List<RoomsMonitor> RoomsMonitors { get; private set; } = [];

        public List<MainWindow> RoomsWindows { get; } = [];

        /// <summary>
        /// Counts windows, not monitors. After SyncWindows the two numbers match, but before the
        /// first change the list may hold only the main window.
        /// </summary>
        public bool IsMultipleMonitor => RoomsWindows.Count >= 2;

        /// <summary>
        /// Looks up the monitor by device id in RoomsMonitors and returns its IsPrimary flag. An
        /// unknown id gives false.
        /// </summary>
        public bool IsPrimaryWindow(string deviceId)
        {
            if (RoomsMonitors == null) return false;

            switch (RoomsMonitors.Count)
            {
                // With no monitor info yet, as before the first display change, every caller is
                // treated as the primary window.
                case 0:
                    return true;
                default:
                    {
                        foreach (var item in RoomsMonitors)
                        {
                            if (item.DeviceId == deviceId)
                            {
                                if (item.IsPrimary)
                                    return true;
                                else
                                    return false;
                            }
                        }

                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// It is created once by the first ChangeDisplayInfo and always paired with the primary
        /// monitor. This works because monitors are sorted primary-first and this window sits at
        /// index 0 of RoomsWindows.
        /// </summary>
        public MainWindow? MainMonitorWindow { get; private set; } = null;

        /// <summary>
        /// Gives RoomsMonitor.Empty instead of null when there is no main window yet or it has no
        /// entry in windowDic.
        /// </summary>
        public RoomsMonitor MainMonitorInfo
        {
            get
            {
                if (MainMonitorWindow != null && windowDic.TryGetValue(MainMonitorWindow, out RoomsMonitor monitorInfo)) return monitorInfo;
                else return RoomsMonitor.Empty;
            }
        }

        public RoomsWindow? GetCurrentRoomsWindow(UIElement element)
        {
            Window window = Window.GetWindow(element);
            if (window is RoomsWindow currentWindow)
                return currentWindow;

            
            return null;
        }

        /// <summary>
        /// Finds the MainWindow that hosts the element, then its monitor in windowDic. If the
        /// element is in another kind of window or is not yet in one, the result is
        /// RoomsMonitor.Empty.
        /// </summary>
        public RoomsMonitor GetCurrentMonitorInfo(UIElement element)
        {
            return GetScreen(GetCurrentWindow(element));
        }

        public List<string> GetAllWindowDebugInfo()
        {
            List<string> infos = [];
            for (int i = 0; i < RoomsWindows.Count; i++)
            {
                MainWindow? window = RoomsWindows[i];
                if (window != null)
                {
                    infos.Add($"Index:{i},{window.GetDebugInfo()}");
                    infos.Add($"Index:{i},{window.VideoRenderLayer?.GetDebugInfo()}");
                }
            }
            return infos;
        }

        /// <summary>
        /// Returns the index of the window bound to the device id in RoomsWindows. An unknown id
        /// also returns 0, which is the main window's index, so callers cannot tell it apart from
        /// the primary.
        /// </summary>
        public int GetDisplayIndex(string deviceId)
        {
            for (int i = 0; i < RoomsWindows.Count; i++)
            {
                if (windowDic.TryGetValue(RoomsWindows[i], out RoomsMonitor monitorInfo))
                {
                    if (monitorInfo.DeviceId == deviceId) return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// async void handler that the application calls on display changes. Reentrant calls that
        /// arrive while a change is being handled only queue their monitor list. The loop that is
        /// already running then handles it using its own beforeShowWindows and ignoreNoChange
        /// arguments.
        /// </summary>
        private async void OnDisplaySettingsChanged(LogTransInfo logTransInfo, List<RoomsMonitor> roomsMonitors, Action beforeShowWindows, bool ignoreNoChange = false)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            // The list is queued before the busy check, so a call that returns early still has its
            // monitors handled by the loop already running.
            monitorsQueue.Enqueue(roomsMonitors);
            if (displaySettingsChangedStatus == DisplaySettingsChangedStatus.Changing)
            {
                LogInfo($"Return,displaySettingsChangedStatus: {displaySettingsChangedStatus}", transToken);
                return;
            }
            else displaySettingsChangedStatus = DisplaySettingsChangedStatus.Changing; //加锁

            LogInfo($"set displaySettingsChangedStatus: {displaySettingsChangedStatus}.", transToken);
            // Because each await lets other calls enqueue, the loop runs until the queue is truly
            // empty before the flag is released. For example, two changes in quick succession are
            // handled one after the other, not at the same time.
            while (monitorsQueue.TryDequeue(out List<RoomsMonitor>? monitorInfos))
            {
                LogInfo($"Dequeue success.", transToken);
                monitorInfos.ForEach(monitorInfo => Log.Instance.Info($"{monitorInfo}", transToken));
                await DisplaySettingsChangedHandler(transToken, monitorInfos, beforeShowWindows, ignoreNoChange);
            }
            LogInfo($"monitorsQueue is emtpy, break.", transToken);

            // The flag is cleared only after the queue is drained. Clearing it earlier would let a
            // new call start a second loop alongside this one.
            displaySettingsChangedStatus = DisplaySettingsChangedStatus.Idel; //解锁
            LogInfo($"set displaySettingsChangedStatus: {displaySettingsChangedStatus}.", transToken);

            #region 通知窗口刷新RoomsMonitors
            //确保更新完成后通知sidebar监听方
            BindAllWindowDisplayInfo(transToken);
            // This is raised once per drained queue, not once per queued list, and only after
            // BindAllWindowDisplayInfo, so listeners read display info that is already rebound.
            MonitorChanged?.Invoke(null, null);
            HardwareDataTracking.TrackingAdjustMonitor();
            #endregion

            LogInfo($"End", transToken);
        }

        /// <summary>
        /// Gives the touch flag of the monitor whose id matches. No monitors, or no match, gives
        /// false. Unlike IsPrimaryWindow, an empty list here gives false.
        /// </summary>
        public bool IsTouchDisplay(string deviceId)
        {
            if (RoomsMonitors == null) return false;

            switch (RoomsMonitors.Count)
            {
                case 0:
                    return false;
                default:
                    {
                        foreach (var item in RoomsMonitors)
                            if (item.DeviceId == deviceId) return item.IsTouchDisplay;
                        break;
                    }
            }
            
            return false;
        }

        /// <summary>
        /// Compares by reference with MainMonitorWindow. An element outside any MainWindow gives
        /// null, which is only equal while MainMonitorWindow is still null.
        /// </summary>
        public bool IsPrimaryWindow(UIElement element)
        {
            MainWindow? window = GetCurrentWindow(element);
            return window == MainMonitorWindow;
        }

        /// <summary>
        /// Window.GetWindow finds the window that hosts the element. Any host that is not a
        /// MainWindow, for example a dialog, gives null and a log line.
        /// </summary>
        public MainWindow? GetCurrentWindow(UIElement element)
        {
            Window window = Window.GetWindow(element);
            if (window is MainWindow currentWindow)
                return currentWindow;

            LogInfo("GetCurrentWindow window = null");

            return null;
        }

        public VideoRenderLayerForm? GetCurrentVideoViewLayer(UIElement element)
        {
            var window = GetCurrentWindow(element);
            if (window is null) Log.Instance.Info("GetCurrentVideoViewLayer window = null");
            return window?.VideoRenderLayer;
        }

        // 添加方法用于按索引获取 VideoRenderLayerForm（用于多窗口独立渲染）
        public VideoRenderLayerForm? GetVideoViewLayerByIndex(int index)
        {
            // Indexes follow RoomsWindows order, so index 0 is the main window on the primary
            // monitor after a sync.
            if (index < 0 || index >= RoomsWindows.Count)
            {
                Log.Instance.Warn($"GetVideoViewLayerByIndex: index {index} out of range, count={RoomsWindows.Count}");
                return null;
            }
            return RoomsWindows[index].VideoRenderLayer;
        }

        /// <summary>
        /// Runs for every window made by CreateNewWindow, so closing any window removes it from the
        /// list, and closing the last one exits the app.
        /// </summary>
        private void Window_Closed(object? sender, EventArgs e)
        {
            RemoveWindow((MainWindow)sender);
        }

        /// <summary>
        /// Relies on Window_Closed to remove each closed window from RoomsWindows. Without that,
        /// the loop would keep closing the same last window forever.
        /// </summary>
        public void CloseAllWindows()
        {
            while (RoomsWindows.Count > 0)
            {
                RoomsWindows[^1].Close();
            }
        }

        /// <summary>
        /// Forwards to MainWindow.SetPosition. After the first run it skips windows that are
        /// already closed, which can happen when a change comes in while windows are being torn
        /// down.
        /// </summary>
        private void SetWindowPosition(LogTransInfo logTransInfo, Window window, int left, int top, int width, int height, int dpiValue)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,window: {window.GetHashCode()}, " +
                $"Left: {left}, Top: {top},SetWindowPosition Start"
                , transToken);

            if (firstRun)
            {
                (window as MainWindow).SetPosition(transToken, left, top, width, height, dpiValue);
                LogInfo($"SetPosition,Normal,End", transToken);
            }
            else
            {
                // Only checked after the first run, because during the first placement every
                // window has just been created.
                if (window is MainWindow mainWindow && !mainWindow.IsClosed)
                {
                    (window as MainWindow).SetPosition(transToken, left, top, width, height, dpiValue);
                }
                else
                {
                    LogInfo($"SetPosition,window is null or window is closed,End", transToken);
                }
            }
            LogInfo($"End", transToken);
        }

        /// <summary>
        /// Null-safe version of a windowDic lookup. A window not paired with a monitor gives Empty.
        /// </summary>
        private RoomsMonitor GetScreen(MainWindow window)
        {
            if (window == null) return RoomsMonitor.Empty;
            if (windowDic.ContainsKey(window)) return windowDic[window];
            return RoomsMonitor.Empty;
        }

        /// <summary>
        /// The render layer is set up before the window is returned, so SetWindowToScreen can use
        /// VideoRenderLayer right away.
        /// </summary>
        private async Task<MainWindow> CreateNewWindow(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transToken);

            var window = new MainWindow();
            await window.InitVideoRenderLayer(transToken);

            // Unsubscribing before subscribing keeps Window_Closed attached only once for this
            // window.
            window.Closed -= Window_Closed;
            window.Closed += Window_Closed;

            LogInfo($"End,window: {window.GetHashCode()}", transToken);

            return window;
        }

        /// <summary>
        /// The order matters here. The video layer is moved and display info is bound before Show,
        /// then the WPF window is moved to the same rectangle.
        /// </summary>
        private void SetWindowToScreen(LogTransInfo logTransInfo, Window window, RoomsMonitor roomsMonitorInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transToken);
            LogInfo($"window: {window.GetHashCode()}, " +
                $"Left: {roomsMonitorInfo.X}, Top: {roomsMonitorInfo.Y}, " +
                $"Width: {roomsMonitorInfo.Width}, Height: {roomsMonitorInfo.Height}, " +
                $"deviceId: {roomsMonitorInfo.DeviceId}"
                , transToken);
            var deviceId = roomsMonitorInfo.DeviceId;
            (window as MainWindow).VideoRenderLayer.SetLocation(deviceId, roomsMonitorInfo.X, roomsMonitorInfo.Y, roomsMonitorInfo.Width, roomsMonitorInfo.Height, roomsMonitorInfo.DpiValue);
            (window as MainWindow).BindDisplayInfo(transToken, deviceId);

            // Show comes before SetWindowPosition, so the position is applied to a window that is
            // already shown.
            window.Show();

            SetWindowPosition(transToken, window, roomsMonitorInfo.X, roomsMonitorInfo.Y, roomsMonitorInfo.Width, roomsMonitorInfo.Height, roomsMonitorInfo.DpiValue);
            
            LogInfo($"End", transToken);
        }
        
        /// <summary>
        /// Ignores windows not in the list. This covers both SyncWindows removing a window itself
        /// and a second Closed call.
        /// </summary>
        private void RemoveWindow(MainWindow window)
        {
            if (!RoomsWindows.Contains(window)) return;
            
            RoomsWindows.Remove(window);
            // Closing the last window, whether by the user or by CloseAllWindows, exits the whole
            // application.
            if (RoomsWindows.Count == 0)
            {
                LogTransInfo transToken = new();
                LogInfo($"Start,RoomsWindows.Count == 0", transToken);
                RoomsApplication.Instance.Exit(transToken, ExitType.CloseAllWindows);
                LogInfo($"End", transToken);
            }
        }
        
        /// <summary>
        /// SortMonitors sorts monitorInfos in place and returns it, so RoomsMonitors and the list
        /// passed to SyncWindows are the same primary-first list.
        /// </summary>
        public async Task ChangeDisplayInfo(LogTransInfo logTransInfo, List<RoomsMonitor> monitorInfos)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            RoomsMonitors = SortMonitors(monitorInfos);
            RoomsMonitors.ForEach(monitorInfo => LogInfo($"WindowSizeOrLocationChanged,WindowManager.ChangeDisplayInfo {monitorInfo}"));
            RoomsWindows.ForEach(window => LogInfo($"window: {window.GetHashCode()}", transToken));
            // The main window is created only once and added first, so it takes index 0 and is
            // paired with the primary monitor in SyncWindows.
            if (MainMonitorWindow == null)
            {
                MainMonitorWindow = await CreateNewWindow(transToken);
                MainMonitorWindow.Loaded += MainMonitorWindow_Loaded;
                MainMonitorWindow.Closing += MainMonitorWindow_Closing;
                // 多窗口模式：确保主窗口在任务栏显示，否则OpenOrActiveDeviceByPrimary等操作会导致该窗口隐藏
                MainMonitorWindow.ShowInTaskbar = true;
                RoomsWindows.Add(MainMonitorWindow);
            }
            await SyncWindows(transToken, monitorInfos, RoomsWindows);
            LogInfo($"End", transToken);
        }

        /// <summary>
        /// Stops the position-check task and ends Windows session-change notifications for the main
        /// window's handle. These undo what MainMonitorWindow_Loaded set up.
        /// </summary>
        private void MainMonitorWindow_Closing(object? sender, EventArgs e)
        {
            MainWindow? mainWindow = sender as MainWindow;
            if (mainWindow is not null)
            {
                LogTransInfo transToken = new();
                LogInfo($"Start", transToken);
                CommonServiceCenter.TaskScheduleService.RemoveAction(transToken, RunCheckWindowPositionTask);

                mainWindow.Closing -= MainMonitorWindow_Closing;

                // The handle is taken from the still-open window during Closing, before it is
                // destroyed.
                WindowInteropHelper windowInterop = new WindowInteropHelper(mainWindow);
                if (windowInterop is not null)
                {
                    NativeMethods.WTSUnRegisterSessionNotification(windowInterop.Handle);
                }
                LogInfo($"End", transToken);
            }
        }

        /// <summary>
        /// Runs once, since it unsubscribes itself. The window handle exists only after loading,
        /// which is why the timers and the session registration start here.
        /// </summary>
        private void MainMonitorWindow_Loaded(object? sender, RoutedEventArgs? e)
        {
            LogTransInfo transToken = new();
            LogInfo($"Start", transToken);

            MainWindow? mainWindow = sender as MainWindow;
            if (mainWindow is not null)
            {
                mainWindow.Loaded -= MainMonitorWindow_Loaded;
                // Both checks run every 10 seconds on the main dispatcher, so they never run at
                // the same time as UI-thread changes to windowDic.
                CommonServiceCenter.TaskScheduleService.AddAction(transToken, RoomsDispatcherManager.MainDispatcher, RunCheckWindowPositionTask, TaskScheduleInterval.Seconds10);
                //由于处于滑动和创建房间界面??分钟后RunCheckWindowPositionTask状态会被冲掉，需要注册一个遍历检测IsReleaseMode，但IsTopMost不为True，则修复状态
                CommonServiceCenter.TaskScheduleService.AddAction(transToken, RoomsDispatcherManager.MainDispatcher, RunCheckApplicationInForeground, TaskScheduleInterval.Seconds10);
                WindowInteropHelper windowInterop = new WindowInteropHelper(mainWindow);
                if (windowInterop is not null)
                {
                    // Flag 0 asks for session notifications only for this session.
                    NativeMethods.WTSRegisterSessionNotification(windowInterop.Handle, 0);
                }
            }

            LogInfo($"End", transToken);
        }

        /// <summary>
        /// Finds the monitor through windows that are paired in windowDic, so it returns Empty for
        /// a monitor that has no window yet.
        /// </summary>
        public RoomsMonitor GetRoomsMonitorInfo(string deviceId)
        {
            for (int i = 0; i < RoomsWindows.Count; i++)
            {
                if (windowDic.TryGetValue(RoomsWindows[i], out RoomsMonitor monitorInfo))
                {
                    if (monitorInfo.DeviceId == deviceId) return monitorInfo;
                }
            }
            return RoomsMonitor.Empty;
        }

        /// <summary>
        /// Each window applies the topmost change itself. The manager only passes it on to all
        /// current windows.
        /// </summary>
        public void SetAllTopmost(bool isTopmost)
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start,isTopmost={isTopmost}", transToken);

            foreach (var window in RoomsWindows.OfType<MainWindow>())
            {
                window.SetTopmost(isTopmost, transToken);
            }

            LogInfo($"End", transToken);
        }

        public void UpdateWindowsState(bool isWindowsLocked)
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start,isWindowsLocked={isWindowsLocked}", transToken);

            foreach (var window in RoomsWindows.OfType<MainWindow>())
            {
                window.UpdateWindowState(isWindowsLocked, transToken);
            }

            LogInfo($"End", transToken);
        }

        public void ReorderWindowZIndex()
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start", transToken);
            foreach (var window in RoomsWindows.OfType<MainWindow>())
            {
                window?.ReorderSubWindowsZIndex(transToken);
            }
            LogInfo($"End", transToken);
        }

        public void ResetWindows()
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start", transToken);
            foreach (var window in RoomsWindows.OfType<MainWindow>())
            {
                window?.ResetWindows(transToken);
            }
            LogInfo($"End", transToken);
        }

        public void ResizeLayerForm()
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start", transToken);
            foreach (var window in RoomsWindows.OfType<MainWindow>())
            {
                window?.ResizeLayerForm(transToken);
            }
            LogInfo($"End", transToken);
        }

        /// <summary>
        /// Reports whether both lists have the same size and every item in the first has an Equals
        /// match in the second, in any order. A null list always counts as different.
        /// </summary>
        private bool CompareMonitorInfoList(List<RoomsMonitor> monitorInfos1, List<RoomsMonitor> monitorInfos2)
        {
            bool sameList = true;
            if (monitorInfos1 == null || monitorInfos2 == null)
            {
                sameList = false;
            }
            else if (monitorInfos1.Count == monitorInfos2.Count)
            {
                foreach (var monitorInfo in monitorInfos1)
                {
                    // For example, [A,B] against [B,A] counts as the same, so swapping the primary
                    // flag alone changes the result only if Equals compares that flag.
                    if (monitorInfos2.Where(item => item.Equals(monitorInfo)).Count() == 0)
                    {
                        sameList = false;
                        break;
                    }
                }
            }
            else
            {
                sameList = false;
            }
            return sameList;
        }

        /// <summary>
        /// Asks WPF to redraw the main window. It does nothing until ChangeDisplayInfo has created
        /// that window.
        /// </summary>
        public void TryRequestMainWindowManualRefresh(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            if (MainMonitorWindow == null)
            {
                LogInfo($"Return,MainMonitorWindow == null", transToken);
                return;
            }
            LogInfo($"Start,InvalidateVisual", transToken);
            MainMonitorWindow?.InvalidateVisual();
            LogInfo($"End,InvalidateVisual", transToken);
        }
        
        /// <summary>
        /// Timer callback that moves every window that has left its monitor rectangle back in
        /// place.
        /// </summary>
        private void RunCheckWindowPositionTask(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transToken);
            // After five ticks in a row that needed fixing, the sixth tick gives up on local
            // repair and asks the view model to handle the display count again. It does this once.
            if(tryFixWindowPositionCount == 5)
            {
                tryFixWindowPositionCount++;
                UIRoomApplicationViewModel.Instance.doDisplayNumChanged();
                LogInfo($"Call doDisplayNumChanged,tryFixWindowPositionCount={tryFixWindowPositionCount}", transToken);
                return;
            }
            // Past that point the method always returns here. The counter is reset to zero only
            // further down, which is never reached again.
            if (tryFixWindowPositionCount > 5)
            {
                LogInfo($"Return,tryFixWindowPositionCount={tryFixWindowPositionCount}", transToken);
                return;
            }
            // Tracks whether any window needed moving on this tick. For example, fixes on three
            // ticks and then a clean one bring the counter 1, 2, 3 and back to 0.
            var shouldFix = false;
            foreach (var item in windowDic)
            {
                var window = item.Key;
                var monitor = item.Value;
                if (!window.CheckWindowPosition(transToken, monitor.X, monitor.Y, monitor.Width, monitor.Height))
                {
                    shouldFix = true;
                    LogWarn($"Fix-Window-Position,FixWindowPositionCount={tryFixWindowPositionCount},Start", transToken);
                    SetWindowToScreen(transToken, window, monitor);
                    LogWarn($"Fix-Window-Position,FixWindowPositionCount={tryFixWindowPositionCount},End", transToken);
                }
            }
            if (shouldFix) tryFixWindowPositionCount++;
            else tryFixWindowPositionCount = 0;
            LogInfo($"End,shouldFix={shouldFix},tryFixWindowPositionCount={tryFixWindowPositionCount}", transToken);
        }

        /// <summary>
        /// Timer callback that brings the app back to the front. It only does so in release mode,
        /// while it should be topmost, not minimized, and not already in the foreground.
        /// </summary>
        private void RunCheckApplicationInForeground(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transToken);
            if (!Global.IsReleaseMode)
            {
                LogInfo($"Return,IsReleaseMode=false", transToken);
                return;
            }
            if (!RoomsApplication.IsWindowTopMost)
            {
                LogInfo($"Return,IsWindowTopMost=false", transToken);
                return;
            }
            if (RoomsApplication.Instance.IsAppMinimized)
            {
                LogInfo($"Return,AppMinimized", transToken);
                return;
            }
            if (WindowsHelper.IsApplicationInForeground("WindowManager.RunCheckApplicationInForeground"))
            {
                LogInfo($"Return,Application in foreground", transToken);
                return;
            }
            // The main window is used as the one to activate, which brings the application
            // forward.
            WindowsHelper.SetApplicationInForeground(MainMonitorWindow);
            LogInfo($"End", transToken);
        }

        /// <summary>
        /// Final step of a display change. It places every window on its monitor, then hides the
        /// splash and brings the windows forward.
        /// </summary>
        private void SetAllWindowToScreen(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transToken);

            // Misplaced windows are made transparent before they move, so the jump to the new
            // position is not visible.
            foreach (var item in windowDic)
            {
                if (!item.Key.CheckWindowPosition(transToken, item.Value.X, item.Value.Y, item.Value.Width, item.Value.Height))
                {
                    item.Key.Opacity = 0;  //继续黑屏
                }
            }
            foreach (var item in windowDic)
            {
                SetWindowToScreen(transToken, item.Key, item.Value);
            }
            // After this, SetWindowPosition starts skipping closed windows.
            firstRun = false;
            // The splash is hidden only once the windows are placed, and each window is told
            // afterwards so it can react.
            if (HostSplashManager.IsShowing)
            {
                HostSplashManager.HideAll(transToken);
                foreach (var item in windowDic)
                {
                    item.Key?.OnSplashHiden(transToken);
                }
            }
            // This runs last, after placement and splash handling, so the windows come forward in
            // their final positions.
            foreach (var item in windowDic)
            {
                item.Key.ShowForeground(transToken);
            }

            LogInfo($"End", transToken);
        }

        /// <summary>
        /// Rebinds each window to its paired device id. Windows that are not IRoomsViewLifecycle
        /// are skipped.
        /// </summary>
        private void BindAllWindowDisplayInfo(LogTransInfo logTransInfo)
        {
            foreach (var item in windowDic)
            {
                var window = item.Key;
                var deviceId = item.Value.DeviceId;
                (window as IRoomsViewLifecycle)?.BindDisplayInfo(logTransInfo, deviceId);
            }
        }

        private List<RoomsMonitor> SortMonitors(List<RoomsMonitor> roomsMonitors)
        {
            //Primary排在首位
            roomsMonitors.Sort((x, y) =>
            {
                // The comparer only separates primary from non-primary. List.Sort is not stable,
                // so the order of the other monitors may change between calls.
                if (x.IsPrimary && !y.IsPrimary)
                    return -1; //x is primary
                if (!x.IsPrimary && y.IsPrimary) //y is primary
                    return 1;
                return 0;
            });
            return roomsMonitors;
        }

        /// <summary>
        /// Rebuilds windowDic from scratch. Pairing is by index, so windows[i] gets monitors[i].
        /// </summary>
        private async Task SyncWindows(LogTransInfo logTransInfo, List<RoomsMonitor> monitors, List<MainWindow> windows)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transToken);

            var monitorCount = monitors.Count;
            windowDic.Clear();

            // 1.屏幕数小于窗口数, 销毁多余的窗口（保留主窗口）
            while (monitorCount < windows.Count)
            {
                // Windows are removed from the end. The loop stops at the main window, so at least
                // one window always remains even with zero monitors.
                MainWindow window = windows[^1];
                // For example, with one monitor and three windows, the last two are closed and the
                // main window at index 0 stays.
                if (window == MainMonitorWindow) break;
                window.Close();
                windows.Remove(window);
            }

            // 2.屏幕数大于窗口数, 创建新的窗口
            for (int i = 0; i < monitors.Count; i++)
            {
                RoomsMonitor monitorInfo = monitors[i];
                MainWindow? window = null;
                // Extra windows are created only for indexes past the current window count. For
                // example, two windows and three monitors create one new window for index 2.
                if (i >= windows.Count)
                {
                    window = await CreateNewWindow(transToken);
                    windows.Add(window);
                }
                else window = windows[i];

                // Each window is added once, because the index pairing is one-to-one.
                windowDic.Add(window, monitorInfo);
            }

            LogInfo($"End", transToken);

        }
        
        /// <summary>
        /// Handles one queued monitor list. An unchanged list is skipped unless ignoreNoChange
        /// forces a full rebuild.
        /// </summary>
        private async Task DisplaySettingsChangedHandler(LogTransInfo logTransInfo, List<RoomsMonitor> monitors, Action beforeShowWindows, bool ignoreNoChange = false)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,roomsMonitorInfos.Count: {monitors.Count},WindowSizeOrLocationChanged", transToken);

            // The comparison runs before ChangeDisplayInfo replaces RoomsMonitors, so it compares
            // the new list with the previous state.
            var sameList = CompareMonitorInfoList(monitors, RoomsMonitors);
            if (ignoreNoChange)
            {
                LogInfo($"ignoreNoChange=true", transToken);
            }
            else if (sameList)
            {
                LogInfo($"Return,roomsMonitorInfos equals than before.,WindowSizeOrLocationChanged", transToken);
                return;
            }

            bool isSwap = false;
            // Two monitors before and after, with a changed list, is treated as a possible swap of
            // the two screens. For example, the primary moving from the left screen to the right
            // screen.
            if (RoomsMonitors.Count == 2 && monitors.Count == 2 && !sameList)
            {
                LogInfo($"Show Swap Mask Window--Start", transToken);
                isSwap = true;
            }
            // Mirroring is paused while windows are rebuilt and moved, and resumed only after
            // placement.
            MirrorDisplayService.PauseMirror(transToken);
            await ChangeDisplayInfo(transToken, monitors);
            // The caller's hook runs after windows exist and are paired, but before any of them is
            // shown or moved.
            beforeShowWindows?.Invoke();
            
            if (isSwap)
            {
                // The mask windows are built from the new windowDic pairing, so each covers its
                // monitor while the windows move.
                MaskWindowManager.Instance.ShowMaskWindows(transToken, windowDic); //为了防止屏幕交换导致闪动产生遮罩
            }
            SetAllWindowToScreen(transToken);
            if (isSwap && MaskWindowManager.Instance.IsShowing)
            {
                MaskWindowManager.Instance.CloseAll(transToken); //30ms淡出
                LogInfo($"Show Swap Mask Window--End", transToken);
            }
            MirrorDisplayService.RecoverMirror(transToken);
            // Only the first handled change raises AllWindowsInited. Later changes skip this.
            if (!_isInitAllWindows)
            {
                _isInitAllWindows = true;
                AllWindowsInited?.Invoke(null, EventArgs.Empty);
            }
            LogInfo($"End", transToken);
        }

        /// <summary>
        /// Must be called before any display change can be handled, because it is the only place
        /// the handler is registered.
        /// </summary>
        public void Initialize()
        {
            Log.Instance.Info("Start");
            RoomsApplication.Instance.RegisterDisplaySettingsChanged(OnDisplaySettingsChanged);
            Log.Instance.Info("End");
        }

        // 计算窗口的 Design Size 和 Design DPI
        public void CalculateDesignSize(int width, int height, int dpiValue, out double designWidth, out double designHeight, out double designDpi)
        {

            // With auto-adjust, the design size is the physical size divided by the DPI scale. For
            // example, 2880x1620 at 150 gives a scale of 1.5 and a design size of 1920x1080.
            if (CacheHelper.Instance.IsEnableAutoAdjustResolution)
            {
                var scale = Math.Round(dpiValue / 100.0, 2);
                designWidth = width / scale;
                designHeight = height / scale;
                designDpi = scale;
            }
            else
            {
                // Without auto-adjust, the short side relative to 16:9 is fixed (width 1920 for
                // narrower screens, height 1080 for wider ones) and the other side follows the
                // aspect ratio.
                double aspectRatio = width / (double)height;
                // Exactly 16:9 takes the else branch. For example, 3840x2160 gives a design size
                // of 1920x1080 and a designDpi of 2.
                if (aspectRatio < (1920.0 / 1080.0))
                {
                    designWidth = 1920.0;
                    designHeight = designWidth / aspectRatio;
                }
                else
                {
                    designHeight = 1080.0;
                    designWidth = designHeight * aspectRatio;
                }
                // designDpi is the scale from the design width to the physical width. 1280x1024
                // gives about 0.667, and 2560x1080 gives 1.
                designDpi = width / designWidth;
            }
            Log.Instance.Info($"width: {width}, height: {height}, designWidth: {designWidth}, designHeight: {designHeight}, designDpi: {designDpi}");
        }

    #region Splash等特殊窗口接口
        /// <summary>
        /// It minimizes only the main window, tells every window it is hidden, and then waits for
        /// the user to restore the main window.
        /// </summary>
        public void SetAppStateMinimized()
        {
            LogTransInfo transToken = new();
            LogInfo($"Start,[HideAppEvent]", transToken);
            RoomsApplication.Instance.IsAppMinimized = true;
            Instance.MainMonitorWindow.WindowState = WindowState.Minimized;
            foreach (var item in RoomsWindows)
            {
                item?.SetWindowState(false, transToken);
            }
            // The handler is added here and removed in UserChangeMainWindowState, so each minimize
            // gets exactly one restore.
            MainMonitorWindow.StateChanged += UserChangeMainWindowState;
            LogInfo($"End,[HideAppEvent]", transToken);
        }

        /// <summary>
        /// Undoes SetAppStateMinimized. The windows are marked visible before the flag is cleared
        /// and the application starts its windows again.
        /// </summary>
        private void RecoverAppState()
        {
            LogTransInfo transToken = new();
            LogInfo($"Start", transToken);

            foreach (var item in RoomsWindows)
            {
                item?.SetWindowState(true, transToken);
            }

            RoomsApplication.Instance.IsAppMinimized = false;
            RoomsApplication.Instance.StartupWindows(transToken, true);
            
            LogInfo($"End,[HideAppEvent]", transToken);
        }

        /// <summary>
        /// StateChanged also fires for the minimize that SetAppStateMinimized itself causes, so
        /// minimized states are ignored and only a real restore triggers recovery.
        /// </summary>
        private void UserChangeMainWindowState(object? sender, EventArgs? e)
        {
            if(MainMonitorWindow.WindowState == WindowState.Minimized)
            {
                LogInfo($"[HideAppEvent],WindowState=Minimized,Return");
                return;
            }
            LogInfo($"[HideAppEvent],Show All Windows Start");
            MainMonitorWindow.StateChanged -= UserChangeMainWindowState;
            RecoverAppState();
        }
    #endregion
    }
}
