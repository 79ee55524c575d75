/*
 * Watches a WPF Dispatcher for stalls using two heartbeats and offers helpers that run work on its
 * thread. A DispatcherTimer on that dispatcher stamps _normalHeartbeatTime every 500 ms at Normal
 * priority, while a thread-pool timer posts a Send-priority stamp of _sendHeartbeatTime every 500
 * ms. The Is...Blocked getters measure the age of each stamp, store it in the matching ElapsedMs
 * property and report blocked past 3000 ms. A stale Send stamp means the dispatcher thread is not
 * running queued work at all, whereas a stale Normal stamp alone points to higher-priority work
 * holding the queue.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.Utils.Logger;

using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace RoomsHost.Common.Models
{
    public class DispatcherEntity
    {
        /// <summary>
        /// Either heartbeat older than this counts as blocked; that is six missed 500 ms intervals.
        /// </summary>
        private const double BlockedThresholdMs = 3000;

        private readonly DispatcherTimer _dispatcherTimer;

        private readonly System.Threading.Timer _backgroundProbeTimer;

        public readonly Dispatcher CurrentDispatcher;

        private DateTime _normalHeartbeatTime = DateTime.UtcNow;

        private DateTime _sendHeartbeatTime = DateTime.UtcNow;

        /// <summary>
        /// Holds -1 until IsNormalPriorityBlocked is first read, and afterwards the rounded elapsed
        /// milliseconds from the latest read.
        /// </summary>
        public double NormalHeartbeatElapsedMs { get; private set; } = -1;

        public double SendHeartbeatElapsedMs { get; private set; } = -1;

        public bool IsNormalPriorityBlocked
        {
            get
            {
                // Math.Abs keeps the value positive if the clock steps backwards. For example, a
                // last tick 3200 ms ago gives 3200 > 3000, so the getter reports blocked.
                this.NormalHeartbeatElapsedMs = Math.Abs(Math.Round((DateTime.UtcNow - this._normalHeartbeatTime).TotalMilliseconds));
                return this.NormalHeartbeatElapsedMs > BlockedThresholdMs;
            }
        }

        public bool IsSendHeartbeatBlocked
        {
            get
            {
                this.SendHeartbeatElapsedMs = Math.Abs(Math.Round((DateTime.UtcNow - this._sendHeartbeatTime).TotalMilliseconds));
                return this.SendHeartbeatElapsedMs > BlockedThresholdMs;
            }
        }

        /// <summary>
        /// Dispatcher进程是否已经结束
        /// </summary>
        /// <remarks>https://learn.microsoft.com/en-us/dotnet/api/system.windows.threading.dispatcher?view=windowsdesktop-9.0</remarks>
        public bool HasShutdown { get => this.CurrentDispatcher.HasShutdownStarted || this.CurrentDispatcher.HasShutdownFinished; }

        public DispatcherEntity(LogTransInfo logTransInfo, Dispatcher dispatcher)
        {
            var transInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start", transInfo);

            CurrentDispatcher = dispatcher;

            // Ticks run on the watched dispatcher at Normal priority, so they land only when that
            // queue reaches Normal work.
            _dispatcherTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, dispatcher);
            _dispatcherTimer.Interval = System.TimeSpan.FromMilliseconds(500);
            _dispatcherTimer.Tick += OnNormalTimerTick;
            _dispatcherTimer.Start();

            // The thread-pool timer keeps firing while the dispatcher thread is stuck, posting a
            // fresh Send-priority stamp on each tick.
            _backgroundProbeTimer = new System.Threading.Timer(OnBackgroundProbe, null, System.TimeSpan.FromMilliseconds(500), System.TimeSpan.FromMilliseconds(500));

            Log.Instance.Info($"End", transInfo);
        }

        private void OnNormalTimerTick(object? sender, EventArgs e)
        {
            _normalHeartbeatTime = DateTime.UtcNow;
        }

        private void OnBackgroundProbe(Object? state)
        {
            // Once shutdown starts, nothing further is posted to the dispatcher.
            if (this.CurrentDispatcher.HasShutdownStarted)
            {
                return;
            }

            CurrentDispatcher.InvokeAsync(() =>
            {
                this._sendHeartbeatTime = DateTime.UtcNow;
            },
                DispatcherPriority.Send
                );
        }

        public void DispatchToInvoke(Action action)
        {
            // Runs inline on the dispatcher thread; from any other thread, the caller blocks until
            // the dispatcher has run the action.
            if (CurrentDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                CurrentDispatcher.Invoke(action);
            }
        }

        public TResult DispatchToInvoke<TResult>(Func<TResult> callback)
        {
            if (CurrentDispatcher.CheckAccess())
            {
                return callback();
            }
            else
            {
                return CurrentDispatcher.Invoke(callback);
            }
        }

        /// <summary>
        /// Queues the action without waiting and discards the returned operation, so the caller
        /// cannot tell when or whether it ran.
        /// </summary>
        public void DispatchToInvokeAsync(Action action, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            CurrentDispatcher.InvokeAsync(action, dispatcherPriority); 
        }

        public async Task DispatchAfterRendering(Action action)
        {
            var helper = new RenderingDispatcherHelper(CurrentDispatcher, action);
            await helper.InvokeAsync();
        }

        public bool CheckAccess()
        {
            return CurrentDispatcher.CheckAccess();
        }
    }
}
