/*
 * Shows TContent in a separate borderless, transparent WPF window that is registered as a
 * sub-window of MainWindow. Show and Close only act on the main dispatcher thread; otherwise they
 * log an error and return. Show builds a new FloatingWindow around the shared content each time,
 * cleaning any leftover window first, and Close removes the window from the owner, closes it and
 * drops the reference. The nested FloatingWindow tracks whether it is shown, forwards positioning
 * and display binding to the content, and clears its flag when cleaned up or exited.
 */
using System;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using RoomsHost.Common.Managers;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.Floating
{
    /// <summary>
    /// 以独立窗口的形式作为浮窗需要继承的基类
    /// </summary>
    /// <typeparam name="TContent"></typeparam>
    public abstract class WindowFloatingControl<TContent> : FloatingControlBase<MainWindow, TContent> where TContent : FloatingContent, new()
    {
        /// <summary>
        /// Show sets IsShow to true after the base window is shown; OnClean and OnExit set it to
        /// false, and OnClean also unregisters the window from the owner before the base cleanup
        /// runs.
        /// </summary>
        class FloatingWindow : RoomsWindow
        {
            private readonly TContent _content;
            private readonly MainWindow ownerWindow;
            public bool IsShow { get; private set; }

            public FloatingWindow(MainWindow window, TContent content)
            {
                Name = nameof(FloatingWindow);
                _content = content;
                ownerWindow = window;
            }

            public override void SetPosition(LogTransInfo logTransInfo, int x, int y, int width, int height, int dpiValue)
            {
                // A copy of the caller's LogTransInfo is built and used for every log line of this
                // call.
                LogTransInfo logInfo = new LogTransInfo(logTransInfo);
                LogInfo($"Start,Type={_content?.GetType()}", logInfo);
                // The base window is positioned first; the content then derives its design size
                // from the same width, height and DPI.
                base.SetPosition(logInfo, x, y, width, height, dpiValue);
                (_content as FloatingContent)?.SetPosition(width, height, dpiValue);
                LogInfo($"End", logInfo);
            }

            protected override void OnClean(LogTransInfo logTransInfo)
            {
                IsShow = false;
                ownerWindow?.RemoveSubWindow(this, logTransInfo);
                base.OnClean(logTransInfo);
            }

            protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
            {
                base.OnBindDisplayInfo(logTransInfo, deviceId);
                (_content as RoomsUserControlBase)?.BindDisplayInfo(logTransInfo, deviceId);
            }

            protected override void OnExit(LogTransInfo logTransInfo)
            {
                IsShow = false;
                base.OnExit(logTransInfo);
            }

            public void Show()
            {
                base.Show();
                IsShow = true;
            }
        }
        private FloatingWindow? _windowInstance;

        #region Properties
        /// <summary>
        /// This is false when no window exists, which is the state before the first Show and after
        /// Close.
        /// </summary>
        public bool IsShow => _windowInstance?.IsShow ?? false;
        /// <summary>
        /// Alpha is 1 out of 255, so the default is a black background that is almost fully
        /// transparent.
        /// </summary>
        protected Color BackgroundColor { get; set; } = Color.FromArgb(1, 0, 0, 0);
        protected double BackgroundOpacity { get; set; } = 1;
        #endregion

        public WindowFloatingControl(MainWindow window) : base(window)
        {
        }

        private void ShowFloatingWindow()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);

            // Show only gets here when no window is showing, so a window present at this point is
            // a leftover that is not showing. It is cleaned before a new window replaces the
            // reference.
            if (_windowInstance != null)
            {
                LogInfo($"_windowInstance != null",logTransInfo);
                CleanFloatingWindow(nameof(ShowFloatingWindow));
            }

            // The window is created with Opacity 0 and with the same content instance the base
            // class holds, so the new window displays that content without recreating it.
            _windowInstance = new FloatingWindow(OwnerWindow, content)
            {
                WindowState = WindowState.Normal,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                AllowsTransparency = true,
                Background = new SolidColorBrush
                {
                    Color = BackgroundColor,
                    Opacity = BackgroundOpacity
                },
                ShowInTaskbar = false,
                Content = content,
                Opacity = 0,
            };

            _windowInstance.Show();

            LogInfo($"Show Success", logTransInfo);

            // The window is registered with the owner at floating priority only after it has been
            // shown.
            OwnerWindow?.AddWpfSubWindow(_windowInstance, WindowPriority.Floating, logTransInfo);
            LogInfo($"End", logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // Without a window, only the base device fields change; when a window exists, it also
            // forwards the binding to the content.
            _windowInstance?.BindDisplayInfo(logTransInfo, deviceId);
        }

        /// <summary>
        /// 清理浮窗
        /// </summary>
        /// <param name="callerMemberName"></param>
        /// <param name="callerFilePath"></param>
        private void CleanFloatingWindow([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start,caller={caller}", logTransInfo);

            // The owner's registration is removed before the window is closed. The field is
            // cleared afterwards, so IsShow reads false and the next Show starts fresh.
            OwnerWindow.RemoveSubWindow(_windowInstance, logTransInfo);
            LogInfo($"RemoveSubWindow", logTransInfo);

            _windowInstance?.Close();
            LogInfo($"Close");
            _windowInstance = null;
            LogInfo($"End,caller={caller}", logTransInfo);
        }

        public override void Show([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            if (!RoomsDispatcherManager.MainDispatcher.CheckAccess())
            {
                Log.Instance.Error($"{KeyWord},caller={caller},Not In Main Thread,Error");
                return;
            }

            Log.Instance.Info($"{KeyWord},caller={caller},Start");

            // A second Show while the window is visible is ignored, so repeated calls never stack
            // windows.
            if (_windowInstance != null && _windowInstance.IsShow)
            {
                Log.Instance.Warn($"{KeyWord},isShow=true,Return");
                return;
            }

            ShowFloatingWindow();

            Log.Instance.Info($"{KeyWord},caller={caller},End");
        }

        public override void Close([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            if (!RoomsDispatcherManager.MainDispatcher.CheckAccess())
            {
                Log.Instance.Error($"{KeyWord},caller={caller},Not In Main Thread,Error");
                return;
            }

            Log.Instance.Info($"{KeyWord},caller={caller},Start");

            // Close does nothing when nothing is showing, including when the window is still
            // referenced but has already been cleaned or exited on its own.
            if (_windowInstance == null || !_windowInstance.IsShow)
            {
                Log.Instance.Warn($"{KeyWord},isShow=false,_windowInstance is null {_windowInstance == null},Return");
                return;
            }

            CleanFloatingWindow();
            Log.Instance.Info($"{KeyWord},caller={caller},End");
        }
    }
}
