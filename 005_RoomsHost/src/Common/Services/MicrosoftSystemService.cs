/*
 * Subscribes to Windows SystemEvents for session, power, time, preference, display and low-memory
 * changes. Each notification is logged as a warning and kept in a short in-memory history, and
 * lock and unlock are re-raised as this service's own events. OnInit also schedules two repeating
 * background tasks. One collects system information every minute and keeps the latest five
 * snapshots. The other calls SystemPowerHelper.PreventSleep every thirty seconds. OnClean detaches
 * everything and allows sleep again, and the Print methods write the buffers to the OS application
 * event log on demand.
 */
using Microsoft.Win32;
using RoomsHost.Common;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Service.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Text;

namespace RoomsHost.Common.Services
{
    public class MicrosoftSystemService : ServiceBase
    {
        /// <summary>
        /// Raised from OnSessionSwitch only for SessionLock, and its pair only for SessionUnlock.
        /// </summary>
        public event EventHandler OnSessionLocked;
        public event EventHandler OnSessionUnLocked;

        #region 系统事件记录
        /// <summary>
        /// Caps the number of system-information snapshots kept in _roomSystemInfoist.
        /// </summary>
        private const int MaxCount = 5;
        /// <summary>
        /// Recent system-event lines, each prefixed with its UTC time. InsertHistory keeps at most
        /// 20.
        /// </summary>
        private List<string> _historyLogs = new List<string>();
        #endregion

        #region 系统信息记录
        /// <summary>
        /// Guards _roomSystemInfoist, which the background collection task writes and
        /// PrintSystemInfoHistory reads.
        /// </summary>
        private readonly object _lockObj = new object();
        private readonly List<string> _roomSystemInfoist = new List<string>();
        #endregion

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            SystemEvents.SessionSwitch += OnSessionSwitch;
            SystemEvents.SessionEnding += OnSessionEnding;
            SystemEvents.PowerModeChanged += OnPowerModeChanged;
            SystemEvents.TimeChanged += OnTimeChanged;
            SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
            SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
            SystemEvents.LowMemory += OnLowMemory;
            // Both tasks run on the background dispatcher. The same method references must be
            // passed to RemoveAction in OnClean, because that is how the tasks are found and
            // removed.
            CommonServiceCenter.TaskScheduleService.AddAction(logTransInfo, RoomsDispatcherManager.BackgroundTaskDispatcher, TimerTaskPrintCollectSystemInfo, TaskScheduleInterval.Min1, true);
            CommonServiceCenter.TaskScheduleService.AddAction(logTransInfo, RoomsDispatcherManager.BackgroundTaskDispatcher, TimerTaskCheckPreventSleep, TaskScheduleInterval.Sec30, true);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            SystemEvents.SessionSwitch -= OnSessionSwitch;
            SystemEvents.SessionEnding -= OnSessionEnding;
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
            SystemEvents.TimeChanged -= OnTimeChanged;
            SystemEvents.UserPreferenceChanged -= OnUserPreferenceChanged;
            SystemEvents.DisplaySettingsChanged -= OnDisplaySettingsChanged;
            SystemEvents.LowMemory -= OnLowMemory;
            CommonServiceCenter.TaskScheduleService.RemoveAction(logTransInfo, TimerTaskPrintCollectSystemInfo);
            CommonServiceCenter.TaskScheduleService.RemoveAction(logTransInfo, TimerTaskCheckPreventSleep);
            // Runs after the prevent-sleep task is removed so the repeating task cannot re-apply
            // the sleep block once it has been released.
            SystemPowerHelper.AllowSleep(logTransInfo);
        }

        private void OnLowMemory(object sender, EventArgs e)
        {
            string result = "LowMemory,Data=Unknow";
            LogWarn(result);
            InsertHistory(result);
        }

        private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (e == null)
            {
                LogWarn("SystemEvent=SessionSwitch,Data=Unknow(e is null)");
                return;
            }
            // The reason is cached for every kind of switch, not only lock and unlock.
            CacheHelper.Instance.SessionEndReasons = e.Reason.ToString();
            string result = $"SystemEvent=SessionSwitch,Data={e.Reason}";
            // Reasons other than lock and unlock, such as logon or remote connect, are only logged
            // and recorded.
            switch (e.Reason)
            {
                case SessionSwitchReason.SessionLock:
                    OnSessionLocked?.Invoke(this, EventArgs.Empty);
                    break;
                case SessionSwitchReason.SessionUnlock:
                    OnSessionUnLocked?.Invoke(this, EventArgs.Empty);
                    break;
            }
            LogWarn(result);
            InsertHistory(result);
        }

        private void OnSessionEnding(object sender, SessionEndingEventArgs e)
        {
            // The null-conditional turns a null argument into the text "Unknow" instead of
            // throwing.
            string result = "SystemEvent=SessionEnding,Data=" + (e?.Reason.ToString() ?? "Unknow");
            LogWarn(result);
            InsertHistory(result);
        }

        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            string result = "SystemEvent=PowerModeChanged,Data=" + (e?.Mode.ToString() ?? "Unknow");
            LogWarn(result);
            InsertHistory(result);
        }

        private void OnTimeChanged(object sender, EventArgs e)
        {
            string result = "SystemEvent=TimeChanged,Data=Unknow";
            LogWarn(result);
            // Logs both local and UTC time right after the clock change, so the log shows the new
            // clock values.
            LogInfo("[Time]Local Time:" + DateTimeUtil.GetNowLocalTimeStamp());
            LogInfo("[Time]Utc Time:" + DateTimeUtil.GetNowUtcTimeStamp());
            InsertHistory(result);
        }

        private void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            string result = "SystemEvent=DisplaySettingsChanged,Data=Unknow";
            LogWarn(result);
            InsertHistory(result);
        }

        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            string result = "SystemEvent=UserPreferenceChanged,Data=" + (e?.Category.ToString() ?? "Unknow");
            LogWarn(result);
            InsertHistory(result);
        }

        private void TimerTaskPrintCollectSystemInfo(LogTransInfo logTransInfo)
        {
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            // Each line is logged on its own and also added to a single newline-joined snapshot
            // for the history.
            var systemInfoList = ProscessHelper.CollectSystemInfo();
            StringBuilder sb = new StringBuilder();
            foreach (var item in systemInfoList)
            {
                LogInfo(item, logTrans);
                sb.AppendLine(item);
            }
            InsertSystemInfoHistory(sb.ToString());
        }

        /// <summary>
        /// Calling this every thirty seconds keeps sleep prevention applied even if something else
        /// resets it in between.
        /// </summary>
        private void TimerTaskCheckPreventSleep(LogTransInfo logTransInfo)
        {
            SystemPowerHelper.PreventSleep(new LogTransInfo(logTransInfo));
        }

        private void InsertSystemInfoHistory(string systemInfo)
        {
            lock (_lockObj)
            {
                _roomSystemInfoist.Add(systemInfo);
                // Example: when the sixth snapshot arrives, the count becomes 6, which is greater
                // than 5, so the oldest is removed. The list keeps the latest five, oldest first.
                if (_roomSystemInfoist.Count > MaxCount)
                {
                    _roomSystemInfoist.RemoveAt(0);
                }
            }
        }

        public void PrintSystemInfoHistory()
        {
            try
            {
                // The lock is held while writing so the timer task cannot change the list
                // mid-enumeration. A failure writing to the event log is caught and logged rather
                // than propagated.
                lock (_lockObj)
                {
                    foreach (var item in _roomSystemInfoist)
                    {
                        OSApplicationEventLogHelper.LogWarn(item, OSApplicationEventLogType.CollectSystemInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.ToString());
            }
        }

        private void InsertHistory(string msg)
        {
            try
            {
                // Example: at 20 entries the oldest is dropped before the new one is added, so the
                // count stays at 20.
                if (_historyLogs.Count == 20)
                {
                    _historyLogs.RemoveAt(0);
                }
                _historyLogs.Add($"UTC Time={DateTime.UtcNow},{msg}\n");
            }
            catch (Exception ex)
            {
                LogError(ex.ToString());
            }
        }

        public void PrintAllHistoryLogs()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (var item in _historyLogs)
                {
                    // Entries already end with "\n", so appending them with no separator gives one
                    // event per line. With an empty history the log gets only "SystemEvents,".
                    sb.Append(item);
                }
                string result = sb.ToString();

                LogWarn("SystemEvents," + result);
                OSApplicationEventLogHelper.LogWarn(result, OSApplicationEventLogType.MicrosoftSystemEvents);
            }
            catch (Exception ex)
            {
                LogError(ex.ToString());
            }
        }
    }
}
