/*
 * Keeps this window's sub windows in a list ordered by WindowPriority and turns that order into a
 * stack of windows over the main window. Entries are added once per handle, removed by WPF window,
 * and re-sorted after each change. SyncAllSubWindows sizes entries to the main window, chains each
 * WPF entry to the one below it as child or owned window, and reapplies topmost. Syncing on add or
 * remove waits until SetPosition has set _isShown, and topmost is withheld while the splash screen
 * shows.
 */
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.Utils.Win32Api;
using NativeStructs = RoomsHost.Utils.Win32Api.NativeStructs;
using RoomsHost.Views.Bases;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace RoomsHost
{
    
    public partial class MainWindow
    {
        /// <summary>
        /// Set by SetPosition; until then add and remove only update the list, and the first
        /// SetPosition positions and chains everything.
        /// </summary>
        private bool _isShown;//是否已经显示

        private HwndSource _parentHwnd;

        /// <summary>
        /// WPF entries sync by default, so a child added after the window is shown is placed and
        /// chained at once.
        /// </summary>
        public void AddWpfSubWindow(RoomsWindow child, WindowPriority priority, LogTransInfo logTransInfo, bool isSyncAllWindows = true)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            AddSubWindow(new SubWindow(child.Handle, priority, child), transToken, isSyncAllWindows);
            LogInfo("End", transToken);
        }

        /// <summary>
        /// Native entries default to no sync; such an entry is picked up by the next SetPosition,
        /// ReorderSubWindowsZIndex or synced add or remove.
        /// </summary>
        public void AddNativeSubWindow(IntPtr handle, WindowPriority priority, LogTransInfo logTransInfo, bool isSyncAllWindows = false)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            AddSubWindow(new SubWindow(handle, priority), transToken, isSyncAllWindows);
            LogInfo("End", transToken);
        }

        /// <summary>
        /// 添加子窗口
        /// </summary>
        private void AddSubWindow(SubWindow subWindow, LogTransInfo logTransInfo, bool isSyncAllWindows = true)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,Handle: {subWindow.Handle}, Priority: {subWindow.Priority}", transToken);
            // An entry is ignored if the same object or the same handle is already listed, so
            // registering a window twice keeps one entry with its first priority.
            if (_subWindows.Where(item => item == subWindow || item.Handle == subWindow.Handle).Count() == 0)
            {
                _subWindows.Add(subWindow);
                // Sorting on every insertion keeps the list in ascending priority order whenever
                // SyncAllSubWindows walks it.
                SortSubWindows(transToken);
                if (isSyncAllWindows && _isShown)
                {
                    SyncAllSubWindows(transToken);
                }
            }
            LogInfo("End", transToken);

        }
        public void RemoveSubWindow(RoomsWindow window, LogTransInfo logTransInfo, bool isSyncAllWindows = true)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            // The entry is found by its WPF window reference, and only the first match is removed.
            var roomsWindow = _subWindows.FirstOrDefault(roomsWindow => roomsWindow.WPFWindow == window);
            if (roomsWindow != null)
            {
                LogInfo($"Handle: {roomsWindow.Handle}, Priority: {roomsWindow.Priority}");
                _subWindows.Remove(roomsWindow);
                SortSubWindows(transToken);
                if (isSyncAllWindows && _isShown)
                {
                    SyncAllSubWindows(transToken);
                }
                LogInfo("End", transToken);
                return;
            }
            LogInfo("Return,this window not in list", transToken);
        }



        private void SortSubWindows(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            // Ascending by enum value; List.Sort is not stable, so entries with equal priority may
            // swap places on each sort.
            _subWindows.Sort((x, y) =>
            {
                if (x.Priority > y.Priority)
                {
                    return 1;
                }
                if (x.Priority < y.Priority)
                {
                    return -1;
                }

                return 0;
            });
            LogInfo("End", transToken);
        }
        /// <summary>
        /// Re-sorts and re-syncs regardless of _isShown, for callers that need the stacking rebuilt
        /// outside add and remove.
        /// </summary>
        public void ReorderSubWindowsZIndex(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            SortSubWindows(transToken);
            SyncAllSubWindows(transToken);
            LogInfo("End", transToken);

        }


        private void SyncAllSubWindows(LogTransInfo logTransInfo)
        {
            // Send runs the work synchronously on the current synchronization context, so the
            // caller waits until every entry is positioned and chained; each WPF entry is also
            // handled through its own dispatcher.
            SynchronizationContext.Current.Send((obj) =>
                 {
                     var transToken = new LogTransInfo(logTransInfo);
                     LogInfo("Start", transToken);
                     // Every resized entry gets this rectangle, the main window's current
                     // position.
                     var rect = this.GetWindowPos(transToken);
                     for (int i = 0; i < _subWindows.Count; i++)
                     {
                         bool ignore;
                         var subWindow = _subWindows[i];
                         var wpfWindow = subWindow.WPFWindow;
                         if (wpfWindow != null)
                         {
                             // Debug panel, movable, mask and main content entries keep their own
                             // placement and are only brought to the foreground; any other WPF
                             // entry is resized over the main window and maximised first.
                             switch (subWindow.Priority)
                             {
                                 case WindowPriority.DebugPanel:
                                 case WindowPriority.MoveableWindow:
                                 case WindowPriority.MaskWindow:
                                 case WindowPriority.MainContent:
                                     ignore = true;
                                     break;
                                 default:
                                     ignore = false;
                                     break;
                             }
                             wpfWindow.Dispatcher.Invoke(() =>
                             {
                                 if (!ignore)
                                 {
                                     //解决窗口为normal状态下最大化事件没有触发的问题
                                     wpfWindow.WindowState = WindowState.Normal;
                                     //设置窗口位置
                                     wpfWindow.SetPosition(transToken, rect.Left, rect.Top, rect.Width, rect.Height, this.DpiValue);
                                     //进入全屏
                                     wpfWindow.WindowState = WindowState.Maximized;
                                 }
                                 wpfWindow.ShowForeground(transToken);
                             });
                         }
                         else
                         {
                             NativeStructs.RECT windowRect = new NativeStructs.RECT();
                             NativeMethods.GetWindowRect(subWindow.Handle, ref windowRect);//获取窗口位置
                             // A native window is moved only when its rectangle differs from the
                             // main window's, and the video layer entry is skipped in any case.
                             if ((rect.Left != windowRect.Left || rect.Top != windowRect.Top || rect.Width != windowRect.Width || rect.Height != windowRect.Height)
                                 && subWindow.Priority != WindowPriority.NativeVideoLayer//暂时屏蔽NativeVideoLayer
                                 )
                             {
                                 //解决窗口为normal状态下最大化事件没有触发的问题
                                 NativeMethods.ShowWindow(subWindow.Handle, 1);//SW_SHOWNORMAL    1
                                 //设置窗口位置
                                 NativeMethods.SetWindowPos(subWindow.Handle, IntPtr.Zero, rect.Left, rect.Top, rect.Width, rect.Height, 0);
                                 //进入全屏
                                 NativeMethods.ShowWindow(subWindow.Handle, 3);//SW_MAXIMIZE       3
                             }
                         }
                         //不是第一层的窗口
                         if (subWindow.Priority != WindowPriority.NativeVideoLayer)
                         {
                             var instance = subWindow.WPFWindow;
                             if (instance != null)
                             {
                                 var preInstance = _subWindows[i - 1].WPFWindow;
                                 if (preInstance != null)
                                 {
                                     preInstance.SetChild(transToken, instance);
                                     LogInfo($"{_subWindows[i - 1].Priority} SetChild {subWindow.Priority}");
                                 }
                                 else
                                 {
                                     instance.SetOwner(transToken, _subWindows[i - 1].Handle);
                                     LogInfo($"MainWindow SetOwner {subWindow.Priority}");
                                 }
                             }
                         }
                     }
                     // Topmost is reapplied to every entry after the ownership chain has been
                     // rebuilt.
                     SetTopmost(true, transToken);
                     LogInfo("End", transToken);
                 }, null);
        }

        /// <summary>
        /// 设置置顶窗口
        /// </summary>
        /// <param name="enable"></param>
        public void SetTopmost(bool enable, LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            //正在显示启动界面，不设置窗口置顶
            if (HostSplashManager.IsShowing)
            {
                LogInfo("Return,Splash is showing, do not set topmost.", transToken);
                return;
            }
            for (int i = 0; i < _subWindows.Count; i++)
            {
                var subWindow = _subWindows[i];
                Log.Instance.Info($"{subWindow.Priority}");
                var result = false;
                switch (subWindow.Priority)
                {
                    // Both the layer form and its handle are set; when enabling while
                    // RoomsApplication.IsWindowTopMost is false, both are set straight back to
                    // non-topmost, so the final state follows that flag.
                    case WindowPriority.NativeVideoLayer:
                        VideoRenderLayer.SetTopmost(enable);
                        result = NativeMethods.SetTopmost(subWindow.Handle, enable);
                        if (enable && !RoomsApplication.IsWindowTopMost)
                        {
                            VideoRenderLayer.SetTopmost(false);
                            result = NativeMethods.SetTopmost(subWindow.Handle, false);
                        }
                        break;
                    // Mask entries are left untouched, so their logged result stays false.
                    case WindowPriority.MaskWindow:
                        //Masks don't need to do anything.
                        break;
                    // Same enable-then-revert rule as the video layer, applied to the handle only.
                    default:
                        result = NativeMethods.SetTopmost(subWindow.Handle, enable);
                        if (enable && !RoomsApplication.IsWindowTopMost)
                        {
                            result = NativeMethods.SetTopmost(subWindow.Handle, false);
                        }
                        break;
                }
                LogInfo($"SetTopmost, {subWindow.Priority} set topmost result: {result}", transToken);
            }
            LogInfo("End", transToken);

        }



        /// <summary>
        /// 启动界面隐藏后需要调用这个方法重置下层窗口的置顶状态，否则导致会议界面置底异常
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void OnSplashHiden(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            // Works only if HostSplashManager.IsShowing is already false; otherwise SetTopmost
            // returns without changing anything.
            SetTopmost(true, transToken);

            LogInfo("End", transToken);
        }

        /// <summary>
        /// 子窗口
        /// </summary>
        private class SubWindow
        {
            /// <summary>
            /// One entry of the stack: its native handle, its priority and, for WPF entries, the
            /// RoomsWindow.
            /// </summary>
            public SubWindow(IntPtr handle, WindowPriority priority, RoomsWindow window = null)
            {
                Handle = handle;
                Priority = priority;
                WPFWindow = window;
            }
            #region 属性
            /// <summary>
            /// Null for native entries, which makes SyncAllSubWindows and SetWindowState use
            /// ShowWindow and SetWindowPos on Handle instead of WPF calls.
            /// </summary>
            public RoomsWindow WPFWindow { get; private set; }
            /// <summary>
            /// 句柄
            /// </summary>
            public IntPtr Handle { get; private set; }

            /// <summary>
            /// 窗口优先级
            /// </summary>
            public WindowPriority Priority { get; private set; }
            #endregion
        }














    }
}
