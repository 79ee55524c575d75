/*
 * Hosts a meeting display as a maximised WPF window that anchors a stack of sub windows. On
 * initialisation it registers its own handle as the MainContent entry and opens its floating
 * toolbar window, and only the main monitor window hooks Win32 messages to catch shutdown.
 * InitVideoRenderLayer later adds the native video layer as another entry. SetPosition first marks
 * the window as shown and lines the stack up over it, and OnClean undoes the hook, toolbar and
 * video layer set up here.
 */
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Interop;
using RoomsHost.Utils.Win32Api;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels;
using CommunityToolkit.Mvvm.Messaging;
using Render.Core;
using RoomsHost.Utils.Render.Layers;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Windows;
using RoomsHost.Common.Models;
using RoomsHost.Common.Enums;
using System.Windows.Automation;
using System.Windows.Media;


namespace RoomsHost {
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : RoomsWindowLifecycle<MainWindowViewModel>
    {
        /// <summary>
        /// Brush the window had when OnInitialize ran; UpdateBackground(false) puts it back after a
        /// switch to transparent.
        /// </summary>
        private Brush defaultBackgroundBrushes;

        /// <summary>
        /// 会议工具栏置顶窗口
        /// </summary>
        private MainWindowFloatingInfoWindow mainWindowFloating;


        /// <summary>
        /// Assigned by InitVideoRenderLayer; the reset, resize, exit and show paths call it through
        /// ?. so they do nothing before that.
        /// </summary>
        public VideoRenderLayerForm VideoRenderLayer { get; private set; }

        /// <summary>
        /// 子窗口列表
        /// </summary>
        private readonly List<SubWindow> _subWindows = [];


        public MainWindow()
        {
            InitializeComponent();
            Name = "MainWindow";


            // Created together with the window, but shown only in OnInitialize and bound to a
            // display in OnBindDisplayInfo.
            mainWindowFloating = MainWindowFloatingInfoWindow.CreateInstance(this);
        }


        public void UpdateBackground(bool isTransparent)
        {
            Log.Instance.Info($"{KeyWord},isTransparent:{isTransparent}");
            if (isTransparent)
            {
                this.Background = Brushes.Transparent;
            }
            else
            {
                this.Background = defaultBackgroundBrushes;
            }
        }


        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);


            // Captured before UpdateBackground(true) can run, so the value kept is the window's
            // own brush.
            defaultBackgroundBrushes = this.Background;

            // The HwndSource exists once the window has a native handle; it is kept for the
            // MainContent entry and for adding and removing the message hook.
            _parentHwnd = (HwndSource)PresentationSource.FromVisual(this);
            AddSubWindow(new SubWindow(_parentHwnd.Handle, WindowPriority.MainContent, this), transToken);


            MainWindowFloatingInfoWindow.ShowWindow(logTransInfo, this, mainWindowFloating);


            // Only the main monitor window hooks messages, so a shutdown query leads to one
            // application exit rather than one per window; OnClean removes the hook under the same
            // test.
            if (this == WindowManager.Instance.MainMonitorWindow)
            {
                _parentHwnd.AddHook(WndProc);
            }

            LogInfo("End", transToken);
        }



        /// <summary>
        /// Win32 message sent to top-level windows when the session ends by shutdown or log-off.
        /// </summary>
        private readonly int WM_QUERYENDSESSION = 0x0011;

        /// <summary>
        /// handled is never set and IntPtr.Zero is returned, so every message, the shutdown query
        /// included, still gets default processing after Exit returns.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            //紧急备案：Windows关机，发送给rooms-host关闭会议和退出应用DEV-42874
            if (msg == WM_QUERYENDSESSION)
            {
                var transToken = new LogTransInfo();
                LogInfo("Start", transToken);
                LogWarn($"hwnd={hwnd},msg=WM_QUERYENDSESSION,wParam={wParam},lParam={lParam},handled={handled}", transToken);
                //标记已接收到关机/注销通知
                CacheHelper.Instance.IsGotQueryEndSession = true;
                //退出到344
                RoomsApplication.Instance.Exit(transToken, Common.Enums.ExitType.CloseByQueryEndSession);
                LogInfo("End", transToken);
            }
            return IntPtr.Zero;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            Log.Instance.Info(KeyWord);

            if (this == WindowManager.Instance.MainMonitorWindow)
            {
                _parentHwnd.RemoveHook(WndProc);
            }

            // Teardown mirrors OnInitialize: hook removed, toolbar closed, video layer cleaned,
            // then the toolbar field cleared.
            MainWindowFloatingInfoWindow.CloseWindow(logTransInfo, this, mainWindowFloating);
            VideoRenderLayer.Clean(logTransInfo);
            mainWindowFloating = null;
            base.OnClean(logTransInfo);
        }

        protected override void OnExit(LogTransInfo logTransInfo)
        {
            VideoRenderLayer?.Close();
            base.OnExit(logTransInfo);
        }
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // The automation name is set after the base call, so it is "MainWindow_" followed by
            // DeviceId as it stands once binding has run.
            MainWindowFloatingInfoWindow.BindDisplayInfo(mainWindowFloating, logTransInfo, deviceId);
            //绑定后设置UI自动化属性
            AutomationProperties.SetName(this, "MainWindow_" + DeviceId);
        }


        public async Task InitVideoRenderLayer(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            // The layer is looked up by DeviceId, and its handle is added as a NativeVideoLayer
            // entry without a sync, since AddNativeSubWindow defaults isSyncAllWindows to false.
            this.VideoRenderLayer = await VideoViewLayerProvider.GetVideoViewLayerAsyncTask(DeviceId);

            AddNativeSubWindow(VideoRenderLayer.Handle, WindowPriority.NativeVideoLayer, transToken);

            LogInfo("End", transToken);
        }

        /// <summary>
        /// 远程桌面 
        /// 创建透明背景的窗体 
        /// </summary>
        public void UpdateWindowState(bool isLock, LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,isLock={isLock}", transToken);

            VideoRenderLayer.UpdateWindowState(isLock);

            // Locking hides secondary monitor windows from the taskbar and makes their stack
            // topmost, while the main monitor window keeps its taskbar entry and z-order;
            // unlocking restores both on every window.
            if (isLock)
            {
                if (this != WindowManager.Instance.MainMonitorWindow)
                {
                    this.ShowInTaskbar = false;
                    SetTopmost(true, transToken);
                }
            }
            else
            {
                this.ShowInTaskbar = true;
                SetTopmost(false, transToken);
            }

            LogInfo("End", transToken);
        }

        public void ResetWindows(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            // Switching to unlocked and then locked re-applies the layer's locked state.
            VideoRenderLayer?.UpdateWindowState(false);
            VideoRenderLayer?.UpdateWindowState(true);
            LogInfo("End", transToken);
        }

        public void ResizeLayerForm(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            VideoRenderLayer?.ResetSize();
            LogInfo("End", transToken);
        }

        public override void SetPosition(LogTransInfo logTransInfo, int left, int top, int width, int height, int dpiValue)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,left: {left}, top: {top}, width: {width}, height: {height}", transToken);


            //解决窗口为normal状态下最大化事件没有触发的问题
            WindowState = WindowState.Normal;


            // The base call moves the window while it is Normal; setting Maximized afterwards
            // makes it fill the monitor at the new position.
            base.SetPosition(transToken, left, top, width, height, dpiValue);

            WindowState = WindowState.Maximized;

            // All entries are aligned to the placed window, and _isShown lets later add and remove
            // calls with sync enabled realign the stack themselves.
            SyncAllSubWindows(transToken);
            _isShown = true;
            LogInfo("End", transToken);
        }

        public void SetWindowState(bool isShow, LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,isShow={isShow}", transToken);
            VideoRenderLayer?.SetWindowState(isShow);

            for (int i = 0; i < _subWindows.Count; i++)
            {
                var subWindow = _subWindows[i];
                var wpfWindow = subWindow.WPFWindow;
                if (wpfWindow != null)
                {
                    // The main monitor window and mask entries keep their visibility; other WPF
                    // entries are shown or hidden on their own dispatcher, which Invoke waits for,
                    // while native entries such as the video layer go through ShowWindow directly.
                    if (wpfWindow != WindowManager.Instance.MainMonitorWindow && subWindow.Priority != WindowPriority.MaskWindow)
                    {
                        wpfWindow.Dispatcher.Invoke(() =>
                        {
                            if (isShow)
                            {
                                wpfWindow.Show();
                            }
                            else
                            {
                                wpfWindow.Hide();
                            }
                        });
                    }
                }
                else
                {
                    if (isShow)
                    {
                        NativeMethods.ShowWindow(subWindow.Handle, 5);//SW_SHOW          5
                    }
                    else
                    {
                        NativeMethods.ShowWindow(subWindow.Handle, 0);//SW_HIDDEN        0
                    }
                }
            }
            LogInfo("End", transToken);
        }
    }
}
