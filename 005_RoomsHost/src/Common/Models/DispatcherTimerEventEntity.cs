using RoomsHost.Common.Helpers;
using RoomsHost.Utils.Logger;
using System;
using System.Windows.Threading;

namespace RoomsHost.Common.Models
{
    public class DispatcherTimerEventEntity
    {
        public Action<LogTransInfo> Action { get; private set; }

        public int IntervalMs { get; private set; }

        public DateTime LastExecuteTime { get; private set; }

        public string Caller { get; private set; }

        public bool IsRunning { get; private set; }

        public bool IsAlive { get; private set; } = true;

        public Dispatcher Dispatcher { get; private set; }

        public DispatcherTimerEventEntity(Dispatcher dispatcher, string caller, Action<LogTransInfo> action, int intervalMs)
        {
            this.Caller = caller;
            this.Action = action;
            this.IntervalMs = intervalMs;
            this.Dispatcher = dispatcher;

            // The first interval is counted from construction.
            this.LastExecuteTime = DateTime.UtcNow;
        }

        public bool CheckReadyToRun()
        {
            return DateTimeUtil.CheckUtcTimeoutByMilliseconds(this.LastExecuteTime, this.IntervalMs);
        }

        public void SetDisposed()
        {
            this.IsAlive = false;
        }

        public void Run(LogTransInfo logTransInfo)
        {
            // A call arriving while a run is in progress is dropped, not queued.
            if(this.IsRunning)
            {
                return;
            }

            this.IsRunning = true;

            Dispatcher.Invoke(() =>
            {
                Action(logTransInfo);
            });

            // Stamped after the action returns: a 1000 ms interval with a 300 ms action puts the
            // next run about 1300 ms after the previous start.
            this.LastExecuteTime = DateTime.UtcNow;

            this.IsRunning = false;
        }
    }
}
