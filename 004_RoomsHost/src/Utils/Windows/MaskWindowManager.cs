/*
 * Covers each given monitor with a splash mask window and later removes them all. ShowMaskWindows
 * creates one mask per MainWindow/monitor pair, attaches it to that main window as a mask-priority
 * sub-window, sizes it to the monitor and records the pair. CloseAll walks those records to detach
 * and close each mask, then empties them. IsShowing is true from the start of ShowMaskWindows
 * until CloseAll finishes.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System.Collections.Generic;
using System.Windows;

namespace RoomsHost.Utils.Windows
{
    internal class MaskWindowManager : RoomsBaseClass
    {
        public static MaskWindowManager Instance { get; } = new MaskWindowManager();
        public bool IsShowing { get; private set; } = false;
        /// <summary>
        /// Maps each live mask to the main window it was attached to, so CloseAll can detach it
        /// from the same owner; entries stay until CloseAll clears them.
        /// </summary>
        readonly Dictionary<HostSplashWindow, MainWindow> s_hostSplashWindows = new Dictionary<HostSplashWindow, MainWindow>();
        public void ShowMaskWindows(LogTransInfo logTransInfo, Dictionary<MainWindow, RoomsMonitor> windowDic)
        {
            LogTransInfo logTransInfoNew = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTransInfoNew);

            bool isWaiting = false;
            IsShowing = true;

            foreach (KeyValuePair<MainWindow, RoomsMonitor> item in windowDic)
            {
                MainWindow mainWindow = item.Key;
                RoomsMonitor monitor = item.Value;

                int left = monitor.X;
                int top = monitor.Y;
                int width = monitor.Width;
                int height = monitor.Height;

                HostSplashWindow hostSplashWindow = new HostSplashWindow(isWaiting);
                hostSplashWindow.Owner = mainWindow;
                LogInfo($"MaskWindow Left: {left}, Top: {top}", logTransInfoNew);

                hostSplashWindow.ShowWindow(logTransInfoNew);
                mainWindow.AddWpfSubWindow(hostSplashWindow, WindowPriority.MaskWindow, logTransInfoNew);

                // Placing the mask on the monitor bounds before maximizing below makes WPF
                // maximize it onto that monitor rather than wherever it first appeared.
                hostSplashWindow.SetWindowPos(logTransInfoNew, left, top, width, height);

                hostSplashWindow.ShowForeground(logTransInfoNew);
                hostSplashWindow.Topmost = RoomsApplication.IsWindowTopMost;

                hostSplashWindow.WindowState = WindowState.Maximized;

                s_hostSplashWindows.Add(hostSplashWindow, mainWindow);
            }

            LogInfo("End", logTransInfoNew);
        }

        public void CloseAll(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfoNew = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTransInfoNew);

            foreach (KeyValuePair<HostSplashWindow, MainWindow> item in s_hostSplashWindows)
            {
                HostSplashWindow hostSplashWindow = item.Key;
                MainWindow mainWinodw = item.Value;

                // Detach only when an owner was recorded; the mask is closed either way.
                if (mainWinodw != null)
                {
                    mainWinodw.RemoveSubWindow(hostSplashWindow, logTransInfoNew);
                }

                hostSplashWindow.CloseWindow(logTransInfoNew);
            }

            s_hostSplashWindows.Clear();
            IsShowing = false;

            LogInfo("End", logTransInfoNew);
        }
    }
}
