/*
 * Sets up and watches the application's dispatcher threads. Init names the WPF main thread and
 * starts two more dispatcher threads, one for floating info and one for background tasks, falling
 * back to the main dispatcher if creation fails. It wraps each in a DispatcherEntity and schedules
 * a periodic check on the background dispatcher. That check logs blocked dispatchers, asks for a
 * main-window refresh when the main thread is blocked, and warns on low average FPS. Init must run
 * before Clean or the check, since both use the static properties it assigns.
 */
using System;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Threading;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Common.Utils.Threading;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;

namespace RoomsHost.Common.Managers
{
    /// <summary>
    /// 线程管理
    /// </summary>
    public class RoomsDispatcherManager
    {
        /// <summary>
        /// Read on each access from Application.Current, so a running WPF Application is needed. It
        /// is also the fallback when a new dispatcher thread cannot be created.
        /// </summary>
        private static Dispatcher _mian => Application.Current.Dispatcher;

        /// <summary>
        /// 主线程
        /// </summary>
        public static DispatcherEntity MainDispatcher { get; private set; }

        /// <summary>
        /// 悬浮信息显示线程
        /// </summary>
        public static DispatcherEntity FloatingInfoDispatcher { get; private set; }

        /// <summary>
        /// 后台策略任务线程
        /// </summary>
        public static DispatcherEntity BackgroundTaskDispatcher { get; private set; }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="logTransInfo"></param>
        public static void Init(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            Log.Instance.Info("Start", transToken, "Init");

            _mian.Thread.Name = "RoomsHost-Main";
            MainDispatcher = new DispatcherEntity(transToken, _mian);

            var floatInfo = CreateDispatcher(transToken, "RoomsHost-FloatingInfo");
            FloatingInfoDispatcher = new DispatcherEntity(transToken, floatInfo);

            var backgroundTask = CreateDispatcher(transToken, "RoomsHost-BackgroundTask");
            BackgroundTaskDispatcher = new DispatcherEntity(transToken, backgroundTask);

            // Receives the raw background dispatcher. If that thread could not be created, this is
            // the main dispatcher.
            RoomsLifecycleDebugManager.StartTimer4Log(backgroundTask);

            // runNow asks for a first check right away rather than after the first Sec5 interval.
            // The check runs on the background dispatcher, so it is off the main thread unless
            // creation fell back to it.
            CommonServiceCenter.TaskScheduleService.AddAction(transToken,
                BackgroundTaskDispatcher,
                TimerTaskCheckDispatcherIsBlocked, TaskScheduleInterval.Sec5,
                runNow: true);
            // RoomsMoniter is initialized on the background thread. Until it has data, the FPS
            // part of the check returns early.
            BackgroundTaskDispatcher.DispatchToInvoke(() => RoomsMoniter.Instance.Init(transToken));

            Log.Instance.Info("End", transToken, "Init");
        }

        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="logTransInfo"></param>
        public static void Clean(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            Log.Instance.Info("Start", transToken, "Clean");
            // Only the monitor is cleaned here; the dispatcher properties and the scheduled check
            // are left in place.
            BackgroundTaskDispatcher.DispatchToInvoke(() => RoomsMoniter.Instance.Clean(transToken));
            Log.Instance.Info("End", transToken, "Clean");
        }

        /// <summary>
        /// 定时任务监测线程是否被阻塞
        /// </summary>
        /// <param name="logTransInfo"></param>
        private static void TimerTaskCheckDispatcherIsBlocked(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            // The floating dispatcher's result is only logged; just a blocked main dispatcher
            // leads to a refresh request.
            CheckDispatcherBlocked(transToken, "Floating", FloatingInfoDispatcher);
            if (CheckDispatcherBlocked(transToken, "Main", MainDispatcher))
            {
                TryRequestManualRefresh(transToken);
            }

            // 监测FPS
            if (!RoomsMoniter.Instance.HasDate)
            {
                return;
            }

            var fps = RoomsMoniter.Instance.AverageFps;
            var fpsMsg = $"[DispatcherError],Low FPS,Average Fps={fps}";
            // There are two thresholds. For example, an average of 20 fps only writes a log
            // warning, while 12 fps also writes an OS event log warning.
            if (fps <= 25d)
            {
                Log.Instance.Warn(fpsMsg, transToken, "TimerTaskCheckDispatcherIsBlocked");
            }

            // 极低帧率升级为 EventLog 告警
            if (fps < 15d)
            {
                OSApplicationEventLogHelper.LogWarn(fpsMsg, OSApplicationEventLogType.RuntimeWarning);
            }
        }

        /// <summary>
        /// Returns true whenever the normal-priority heartbeat is blocked. If the send-priority
        /// heartbeat is blocked too, it goes to both the warning log and the OS event log;
        /// otherwise only an info line is written. Each message carries the elapsed time and the
        /// native dispatch monitor's current task.
        /// </summary>
        private static bool CheckDispatcherBlocked(LogTransInfo logTransInfo, string name, DispatcherEntity dispatcher)
        {
            if (!dispatcher.IsNormalPriorityBlocked)
            {
                return false;
            }

            if (dispatcher.IsSendHeartbeatBlocked)
            {
                var warnInfo = $"[DispatcherError],{name} SendPriority is blocked," +
                               $"BlockedFor={FormatDuration(dispatcher.SendHeartbeatElapsedMs)}," +
                               $"NativeDispatchMonitor={NativeDispatchMonitor.Instance.GetCurrentTaskInfo()}";
                Log.Instance.Warn(warnInfo, logTransInfo, "CheckDispatcherBlocked");
                OSApplicationEventLogHelper.LogWarn(warnInfo, OSApplicationEventLogType.RuntimeWarning);
                return true;
            }

            var infoInfo = $"[DispatcherError],{name} NormalPriority is blocked," +
                           $"BlockedFor={FormatDuration(dispatcher.NormalHeartbeatElapsedMs)}," +
                           $"NativeDispatchMonitor={NativeDispatchMonitor.Instance.GetCurrentTaskInfo()}";
            Log.Instance.Info(infoInfo, logTransInfo, "CheckDispatcherBlocked");
            return true;
        }

        // 心跳超阈值触发主线程手动刷新
        private static void TryRequestManualRefresh(LogTransInfo logTransInfo)
        {
            try
            {
                // No refresh is queued onto a main dispatcher that has shut down.
                if (MainDispatcher.HasShutdown)
                {
                    return;
                }

                var transToken = new LogTransInfo(logTransInfo);
                Log.Instance.Info("[DispatcherError],Enqueue Refresh TASK", transToken, "TryRequestManualRefresh");
                // Queued at Send, the highest dispatcher priority, so it runs ahead of ordinary
                // queued work once the thread frees up. The try block keeps a failing enqueue from
                // escaping into the timer check.
                MainDispatcher.DispatchToInvokeAsync(() =>
                        IOC.WindowManager.TryRequestMainWindowManualRefresh(transToken),
                    DispatcherPriority.Send);
            }
            catch (Exception error)
            {
                Log.Instance.Warn($"[DispatcherError],Manual refresh failed,Error={error}", logTransInfo, "TryRequestManualRefresh");
            }
        }

        private static string FormatDuration(double milliseconds)
        {
            // Converts milliseconds to seconds with up to three decimals in invariant culture. For
            // example, 1234.5678 ms becomes "1.235s" and 2000 ms becomes "2s".
            return Math.Round(milliseconds / 1000, 3).ToString("0.###", CultureInfo.InvariantCulture) + "s";
        }

        /// <summary>
        /// 创建应用线程
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="name"></param>
        private static Dispatcher CreateDispatcher(LogTransInfo logTransInfo, string name)
        {
            var transToken = new LogTransInfo(logTransInfo);
            Dispatcher dispatcher = null;
            Log.Instance.Info("Start", transToken, "CreateDispatcher");
            try
            {
                var _dispatcher = UIDispatcher.Instance.RunNew(transToken, name);
                if (_dispatcher != null)
                {
                    dispatcher = _dispatcher;
                    dispatcher.UnhandledException += OnUnhandledException;
                    Log.Instance.Info("End,Create " + name + " Dispatcher Success", transToken, "CreateDispatcher");
                }
                else
                {
                    Log.Instance.Warn("Create " + name + " Dispatcher Fail", transToken, "CreateDispatcher");
                }
            }
            catch (Exception e)
            {
                Log.Instance.Error($"Create {name} Dispatcher Error:{e}", transToken, "CreateDispatcher");
            }

            if (dispatcher == null)
            {
                dispatcher = _mian;
                Log.Instance.Info("End," + name + " Dispatcher use Main Dispatcher", transToken, "CreateDispatcher");
            }

            return dispatcher;
        }

        private static void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Log.Instance.Error($"DispatcherUnhandledException-{e.Exception}", "OnUnhandledException");

            // 异常直接抛出，否则此异常不会触底层兜底
            MainDispatcher.DispatchToInvokeAsync(() => { ExceptionDispatchInfo.Capture(e.Exception).Throw(); },
                DispatcherPriority.Render);
            // Setting Handled keeps the worker dispatcher alive, while the rethrow queued above
            // keeps the original stack trace through ExceptionDispatchInfo.
            e.Handled = true;
        }
    }
}
