/*
 * Runs a countdown on the WPF application dispatcher: Init creates a one-second DispatcherTimer,
 * Start resets the tick count and runs it, and each tick adds one second. When the count reaches
 * TimeoutSeconds, the TimeOutHandle event is raised and the timer stops itself. Init must run
 * before Start, because Start uses the timer without a null check. Clean stops the timer and drops
 * it, so Init has to run again before the next Start. Tick handlers and the event run on the
 * application dispatcher's thread.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace RoomsHost.Utils.Threading
{
    public class DispatcherTimeoutHandleTimerHelper
    {
        public event EventHandler TimeOutHandle;
        private DispatcherTimer _dispatcherTimeoutHandleTimer;
        public readonly int TimeoutSeconds = 60;
        public readonly string KeyWord = string.Empty;
        /// <summary>
        /// Whole seconds counted since the last Start. Both Start and Stop reset it to 0.
        /// </summary>
        private int _timeoutClock = 0;

        public DispatcherTimeoutHandleTimerHelper(string keyword, int timeout)
        {
            this.KeyWord = keyword;
            this.TimeoutSeconds = timeout;
        }

        public void Init()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            _dispatcherTimeoutHandleTimer = new DispatcherTimer(DispatcherPriority.Normal, Application.Current.Dispatcher);
            _dispatcherTimeoutHandleTimer.Tick += new EventHandler(TimeoutHandle);
            _dispatcherTimeoutHandleTimer.Interval = new TimeSpan(0, 0, 1);
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        public void Clean()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            this.Stop();
            _dispatcherTimeoutHandleTimer = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void TimeoutHandle(object sender, EventArgs e)
        {
            _timeoutClock++;
            // With a timeout of 60, the event fires on the 60th tick, about 60 seconds after
            // Start. A timeout of 0 or less fires on the first tick.
            if (_timeoutClock >= TimeoutSeconds)
            {
                Logger.Log.Instance.Error($"{KeyWord},Timeout,WaitSecond={_timeoutClock}s,Start");
                TimeOutHandle?.Invoke(this, EventArgs.Empty);
                // The event is raised before Stop runs, so a handler that calls Start is then
                // stopped again here. Stop also resets the clock, so the End log below reports 0s.
                this.Stop();
                Logger.Log.Instance.Error($"{KeyWord},Timeout,WaitSecond={_timeoutClock}s,End");
            }
            else
            {
                // Writes a progress log every fifth second while waiting, for example at 5, 10 and
                // 15 seconds.
                if (_timeoutClock % 5 == 0)
                {
                    Logger.Log.Instance.Info($"{KeyWord},WaitTargetEvent,Timeout,WaitSecond={_timeoutClock}s,Threshold={TimeoutSeconds}");
                }
            }
        }

        public void Start()
        {
            // Stopping first makes a second Start restart the countdown from zero, even if the
            // timer is already running.
            _dispatcherTimeoutHandleTimer.Stop();
            _timeoutClock = 0;
            _dispatcherTimeoutHandleTimer.Start();
            Logger.Log.Instance.Info($"{KeyWord},timeoutClock={this._timeoutClock}");
        }

        public void Stop()
        {
            _dispatcherTimeoutHandleTimer?.Stop();
            _timeoutClock = 0;
            Logger.Log.Instance.Info($"{KeyWord},timeoutClock={_timeoutClock}");
        }
    }

}
