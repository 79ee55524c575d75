/*
 * Runs registered actions from one shared 250 ms System.Timers.Timer. AddAction wraps an action in
 * a DispatcherTimerEventEntity with the caller's dispatcher, caller name and interval, and
 * RemoveAction takes it out again; both change the list under _lockObj. Each tick snapshots the
 * entries whose CheckReadyToRun is true while holding that lock, then runs them outside it through
 * RunItem, which skips dead entries and logs exceptions. A system clock change stops the timer,
 * forces one immediate pass and restarts it.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using Timer = System.Timers.Timer;


namespace RoomsHost.Common.Services
{
    public class TaskScheduleService : ServiceBase
    {
        #region constructor

        #endregion

        #region fields

        /// <summary>
        /// Polling period in milliseconds; each entry's own interval is checked by CheckReadyToRun
        /// on every tick.
        /// </summary>
        private const int TIMER_INTERVAL = 250;
        private readonly object _lockObj = new object();
        private readonly List<DispatcherTimerEventEntity> _dispatcherTimerEventEntities = new List<DispatcherTimerEventEntity>();
        private readonly Timer _timer = new Timer(TIMER_INTERVAL);

        #endregion

        #region props

        #endregion

        #region delegates

        #endregion

        #region methods

        #region methods override

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // Elapsed runs on thread-pool threads and the timer auto-resets, so ticks can overlap
            // when a pass runs long.
            _timer.Elapsed += Timer_Elapsed;
            Microsoft.Win32.SystemEvents.TimeChanged += OnTimeChanged;
            _timer.Start();
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // The timer is stopped before its handlers are detached and before it is closed.
            _timer.Stop();
            Microsoft.Win32.SystemEvents.TimeChanged -= OnTimeChanged;
            _timer.Elapsed -= Timer_Elapsed;
            _timer.Close();
        }

        #endregion

        #region methods private

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                var logTransInfo = new LogTransInfo();

                List<DispatcherTimerEventEntity> entitys;
                lock (_lockObj)
                {
                    // ToList copies the ready entries so actions run without holding the lock, and
                    // the list can change during the pass.
                    entitys = _dispatcherTimerEventEntities.Where(item => item.CheckReadyToRun()).ToList();
                }
                foreach (var item in entitys)
                {
                    RunItem(logTransInfo, item);
                    System.Threading.Thread.Sleep(1);
                }
            }
            catch (Exception ex)
            {
                LogError($"{ex}");
            }
        }

        private void OnTimeChanged(object sender, EventArgs e)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            _timer.Stop();

            // The Elapsed arguments are never read, so null is passed. This pass runs
            // synchronously on the thread that raised TimeChanged while the timer is stopped.
            Timer_Elapsed(this, null);

            _timer.Start();
            LogInfo("End", logTransInfo);
        }

        private void RunItem(LogTransInfo logTransInfo, DispatcherTimerEventEntity item)
        {
            try
            {
                var _logTransInfo = new LogTransInfo(logTransInfo);

                if (!item.IsAlive)
                {
                    LogInfo("Return,caller=" + item.Caller + ",IsAlive=false", _logTransInfo);
                    return;
                }

                item.Run(_logTransInfo);
            }
            catch (Exception ex)
            {
                LogInfo($"caller={item.Caller},{ex}");
            }
        }

        #endregion

        public void AddAction(LogTransInfo logTransInfo, DispatcherEntity dispatcher, Action<LogTransInfo> action, TaskScheduleInterval intervalMs, bool runNow = false, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var _logTransInfo = new LogTransInfo(logTransInfo);
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo("Start,Caller=" + callerMethodName, _logTransInfo);

            lock (_lockObj)
            {
                // Delegate equality compares target and method, so registering the same method on
                // the same object again is ignored, even with a different interval or dispatcher.
                var item = _dispatcherTimerEventEntities.Where(x => x.Action == action).FirstOrDefault();
                if (item != null)
                {
                    LogInfo("Return,Already has action", _logTransInfo);
                    return;
                }

                item = new DispatcherTimerEventEntity(dispatcher.CurrentDispatcher, callerMethodName, action, (int)intervalMs);
                _dispatcherTimerEventEntities.Add(item);

                // RunItem is called here while _lockObj is still held.
                if (runNow)
                {
                    RunItem(_logTransInfo, item);
                }
            }

            LogInfo("End", _logTransInfo);
        }

        public void RemoveAction(LogTransInfo logTransInfo, Action<LogTransInfo> action, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var _logTransInfo = new LogTransInfo(logTransInfo);
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo("Start,Caller=" + callerMethodName, _logTransInfo);

            lock (_lockObj)
            {
                var item = _dispatcherTimerEventEntities.Where(x => x.Action == action).FirstOrDefault();
                if (item == null)
                {
                    LogInfo("Return,Can not found this action", _logTransInfo);
                    return;
                }

                // A pass that already took its snapshot may still hold this entry; RunItem checks
                // IsAlive before running it.
                item.SetDisposed();
                _dispatcherTimerEventEntities.Remove(item);
            }

            LogInfo("End", _logTransInfo);
        }

        #endregion
    }
}
