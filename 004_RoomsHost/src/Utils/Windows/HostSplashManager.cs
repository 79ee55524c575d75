/*
 * Keeps a static pool of full-screen splash windows, one per monitor for up to two monitors, and
 * shows, hides or closes them together. Init must run first to fill the pool. ShowAll compares the
 * current screens with those seen at its previous call and opens a pooled window only on a newly
 * appeared screen. HideAll keeps the windows for reuse, while CloseAll empties the pool through
 * the Closing handler. GetRoomsMonitors separately reports the current screens as monitor records.
 */
using RoomsHost.Utils.Base;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using RoomsHost.Utils.Logger;
using Color = System.Windows.Media.Color;
using System.Windows;
using System.Windows.Forms;
using DranoNex;
using System;

namespace RoomsHost.Utils.Windows
{
    internal class HostSplashManager
    {
        #region Fields

        /// <summary>
        /// Window index i serves screen index i in ShowAll. Windows leave this list only through
        /// Window_Closing.
        /// </summary>
        private static readonly List<HostSplashWindow> s_hostSplashWindows = new List<HostSplashWindow>();

        /// <summary>
        /// Screens seen at the previous ShowAll; HideAll does not clear it.
        /// </summary>
        private static List<Screen> s_lastScreens = new List<Screen>();
        #endregion

        /// <summary>
        /// Pool size, so any screen after the second gets no splash window.
        /// </summary>
        private const int ScreenMaxCount = 2;
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            for (int index = 0; index < ScreenMaxCount; index++)
            {
                var window = new HostSplashWindow(true)
                {
                    WindowState = WindowState.Normal,
                };
                window.Closing += Window_Closing;
                s_hostSplashWindows.Add(window);
                Log.Instance.Info($"Add SplashWindow HashCode:{window.GetHashCode()}");
            }
        }

        public static bool IsShowing { get; private set; }

        /// <summary>
        /// 显示所有
        /// </summary>
        public static void ShowAll(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            Log.Instance.Info("Start", transToken);

            Screen[] screens = Screen.AllScreens;
            // Example: one screen at the last call and two now. Screen 0 matches by device name
            // and is skipped; screen 1 is new and gets window 1. An equal or smaller count opens
            // nothing, but the stored screen list is still replaced below.
            if (screens.Length > s_lastScreens.Count)
            {
                IsShowing = true;
                for (int i = 0; i < screens.Length; i++)
                {
                    Screen screen = screens[i];
                    if (i < s_hostSplashWindows.Count && screen != null && s_lastScreens.Find(o => o.DeviceName == screen.DeviceName) == null)
                    {
                        HostSplashWindow window = s_hostSplashWindows[i];
                        Log.Instance.Info($"screen: {screen}");
                        OpenSplashWindow(transToken, window, screen.Bounds);
                    }
                }
            }
            s_lastScreens = screens.ToList();
            Log.Instance.Info("End", transToken);
        }

        public static List<RoomsMonitorInfo> GetRoomsMonitors()
        {
            List<RoomsMonitorInfo> list = new List<RoomsMonitorInfo>();
            var screens = Screen.AllScreens;
            foreach (var screen in screens)
            {
                // DPI and touch are fixed values here rather than read from the screen, and the
                // device name fills both the name and the id.
                list.Add(new RoomsMonitorInfo()
                {
                    isPrimary = screen.Primary,
                    x = screen.Bounds.X,
                    y = screen.Bounds.Y,
                    height = screen.Bounds.Height,
                    width = screen.Bounds.Width,
                    displayName = screen.DeviceName,
                    displayId = screen.DeviceName,
                    dpiValue = 96,
                    isTouchDisplay = false
                });
            }
            return list;
        }

        /// <summary>
        /// 显示指定的窗体
        /// </summary>
        private static void OpenSplashWindow(LogTransInfo logTransInfo, HostSplashWindow window, Rectangle rectangle)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            Log.Instance.Info("Start", transToken);

            window.ShowWindow(transToken);
            // The window is positioned before it is maximised, so it maximises on the target
            // screen.
            window.SetWindowPos(transToken, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            window.WindowState = WindowState.Maximized;
            window.ShowForeground(transToken);
            window.Topmost = RoomsApplication.IsWindowTopMost;

            Log.Instance.Info("End", transToken);
        }

        /// <summary>
        /// 隐藏所有
        /// </summary>
        public static void HideAll(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            Log.Instance.Info("Start", transToken);

            IsShowing = false;

            // Windows stay in the pool and go back to Normal, so the next OpenSplashWindow can
            // position them again before maximising.
            s_hostSplashWindows.ForEach(hostSplashWindow =>
            {
                hostSplashWindow.HideWindow(transToken);
                hostSplashWindow.WindowState = WindowState.Normal;
            });
            Log.Instance.Info("End", transToken);
        }

        /// <summary>
        /// 关闭所有
        /// </summary>
        public static void CloseAll(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            Log.Instance.Info("Start", transToken);
            // Always closes the last entry. The loop advances only as Window_Closing removes that
            // window from the list, and afterwards Init is needed before ShowAll can show
            // anything.
            while (s_hostSplashWindows.Count > 0)
            {
                s_hostSplashWindows[s_hostSplashWindows.Count - 1].CloseWindow(transToken);
            }
            Log.Instance.Info("End", transToken);
        }

        private static void Window_Closing(object sender, EventArgs e)
        {
            HostSplashWindow hostSplashWindow = sender as HostSplashWindow;
            if(hostSplashWindow != null)
            {
                // Unsubscribing and removing here is what lets CloseAll move on; a window closed
                // any other way also leaves the pool.
                hostSplashWindow.Closing -=Window_Closing;
                if(s_hostSplashWindows.Contains(hostSplashWindow))
                {
                    s_hostSplashWindows.Remove(hostSplashWindow);
                }
            }
        }
    }
}
