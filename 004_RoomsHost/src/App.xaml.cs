/*
 * Sets up the WPF application process. The constructor applies process-wide rendering and
 * animation settings, registers the application and window manager singletons with IOC, and
 * initialises the application. Outside debugging, or in release mode, it also hooks the UI-thread
 * unhandled exception handler. OnStartup then subscribes to render tier changes, initialises the
 * dispatcher manager and indicator images, strips navigation shortcuts and opens the startup
 * windows, passing one LogTransInfo through each step so their log entries share it. OnExit
 * removes the tier subscription again.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.Win32Api;
using RoomsHost.Utils.Windows;
using RoomsHost.Common.Utils.Win32Api.NativeStructs;

namespace RoomsHost
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            Log.Instance.Info($"Start");
            
            // Runs first in the constructor, so the frame rate metadata override and rendering
            // mode are in place before any window or animation exists.
            ApplyPerformanceOptimizations();
            
            ConfigIOC();
            // IOC is populated before this call, so the registrations already exist by the time
            // Init runs.
            RoomsApplication.Instance.Init();

            // With a debugger attached in a non-release build the handler is left off, so
            // UI-thread exceptions reach the debugger instead of being logged here.
            if (!System.Diagnostics.Debugger.IsAttached||Global.IsReleaseMode)
            {
                this.DispatcherUnhandledException += App_DispatcherUnhandledException;
            }
            Log.Instance.Info($"End");
        }
        
        /// <summary>
        /// 应用性能优化设置
        /// </summary>
        private void ApplyPerformanceOptimizations()
        {
            // Default lets WPF use hardware rendering where the tier allows and fall back to
            // software otherwise.
            RenderOptions.ProcessRenderMode = RenderMode.Default;

            // The tier number sits in the high word of RenderCapability.Tier, so shifting right by
            // 16 gives 0, 1 or 2; only 2 is logged as hardware rendering.
            int tier = RenderCapability.Tier >> 16; 
            Log.Instance.Info($"RenderCapability,Tier={tier},Use HardwareRender={tier >= 2}");
            
            // 设置动画帧率为60fps
            Timeline.DesiredFrameRateProperty.OverrideMetadata(
                typeof(Timeline),
                new FrameworkPropertyMetadata(60));
            
            Log.Instance.Info($"Animation capped at {60} FPS");

            // 禁用窗口动画
            if (DisableWindowAnimations())
            {
                Log.Instance.Info($"Window animations disabled");
            }
            else
            {
                Log.Instance.Warn($"Failed to disable window animations");
            }
        }
        
        /// <summary>
        /// SPI_SETANIMATION
        /// 系统参数API调用禁用窗口动画
        /// </summary>
        /// <returns></returns>
        private bool DisableWindowAnimations()
        {
            try
            {
                // cbSize must hold the structure's own marshalled size for the call to accept it.
                // iMinAnimate 0 turns off the minimise and restore animation as a system-wide
                // setting, not only for this process.
                var animationInfo = new ANIMATIONINFO
                {
                    cbSize = Marshal.SizeOf(typeof(ANIMATIONINFO)),
                    iMinAnimate = 0 // 0表示禁用最小化动画
                };

                // The native result is returned as the success flag. An exception from the interop
                // call is caught below and reported as false, so startup continues either way.
                return NativeMethods.SystemParametersInfo(
                    0x0049, // SPI_SETANIMATION
                    animationInfo.cbSize,
                    ref animationInfo,
                    0x0002) // SPIF_SENDCHANGE
                ;
            }
            catch (Exception ex)
            {
                Log.Instance.Error($"Cannot disable animations: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// IOC设置
        /// </summary>
        private void ConfigIOC()
        {
            IOC.SetRoomsApplication(RoomsApplication.Instance);
            IOC.SetWindowManager(WindowManager.Instance);
        }

        /// <summary>
        /// UI线程未处理到的异常处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Runs only when the handler was hooked in the constructor. It does not set e.Handled,
            // so after the logging below the exception still goes on to WPF's default handling.
            RoomsLogHistoryHelper.Instance.Disable();
            ExceptionInfo.GetAppRuntimeInfo("CurrentDomain_UnhandledException");
            CommonServiceCenter.MicrosoftSystemService.PrintAllHistoryLogs();
            CommonServiceCenter.MicrosoftSystemService.PrintSystemInfoHistory();
            // The exception text is stored on ExceptionInfo before it is logged, so it stays
            // available after this handler returns.
            ExceptionInfo.AppDispatcherUnhandledException = e.Exception.ToString();
            Log.Instance.Error("[App][Exception]::DispatcherUnhandledException-" + ExceptionInfo.AppDispatcherUnhandledException);
        }


        /// <summary>
        /// 应用程序启动后，处理所有启动项
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var logTransInfo = new LogTransInfo();
            Log.Instance.Info($"Start", logTransInfo);

            // RenderCapability.TierChanged is a static event, which is why OnExit removes this
            // subscription.
            RenderCapability.TierChanged += OnRenderCapabilityTierChanged;
            
            //初始化RoomsDispatcherManager
            RoomsDispatcherManager.Init(logTransInfo);
            //启动时初始化一次指示图资源
            VideoRenderEngine.InitializeIndicatorSource();
            
            //清除应用程序导航命令前进和回退的快捷键
            NavigationCommands.BrowseBack.InputGestures.Clear();
            // Clearing the gestures removes default keys such as Alt+Left and Alt+Right for every
            // element in the application, so they no longer trigger back or forward navigation.
            NavigationCommands.BrowseForward.InputGestures.Clear();
            
            RoomsApplication.Instance.StartupWindows(logTransInfo, false);
            Log.Instance.Info($"End", logTransInfo);
        }

        /// <summary>
        /// 渲染等级变化处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRenderCapabilityTierChanged(object sender, EventArgs e)
        {
            // Uses the same high-word shift as at startup, so both log lines report the tier as 0,
            // 1 or 2.
            int tier = RenderCapability.Tier >> 16;
            Log.Instance.Info($"RenderCapability,Render tier changed to: {tier},UseHardwareRender={tier >= 2}");
        }

        protected override void OnExit(ExitEventArgs e)
        {
            RenderCapability.TierChanged -= OnRenderCapabilityTierChanged;
            base.OnExit(e);
        }
    }
}
