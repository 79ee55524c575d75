/*
 * Coalesces repeated calls into fewer runs of an action. When no dispatcher is given it uses
 * System.Timers timers; otherwise it uses DispatcherTimers that tick on that dispatcher. Debounce
 * restarts its timer on every call, so only the last action runs, after a quiet interval. Throttle
 * keeps the first timer and swaps in the newest action, running it once when the interval ends.
 * InvokeActionFirstThrottle runs at once and then ignores calls until its own one-shot timer
 * expires. Debounce and Throttle store their pending timer in the same _timer and _dispatcherTimer
 * fields, and Clean stops every timer and drops the pending action.
 */
namespace RoomsHost.Utils
{
    using System;
    using System.Threading.Tasks;
    using System.Timers;
    using System.Windows.Threading;

    public class RateLimiter
    {
        private DispatcherTimer _dispatcherTimer;
        private Timer _timer;
        /// <summary>
        /// One-shot timer used only by InvokeActionFirstThrottle. While it exists, calls to that
        /// method do nothing.
        /// </summary>
        private Timer _timerTrt;
        /// <summary>
        /// Latest action given to Throttle, read when its timer fires.
        /// </summary>
        private Action _action;
        /// <summary>
        /// Guards the timer fields in Debounce and Throttle and inside the Throttle tick handlers.
        /// </summary>
        private object rateLimiterLock = new object();
        private DispatcherPriority _priority = DispatcherPriority.Background;

        public RateLimiter(DispatcherPriority priority = DispatcherPriority.Background)
        {
            this._priority = priority;
        }

        /// <summary>
        /// After Clean, a Debounce or Throttle tick that was already raised finds its field null
        /// and returns without running anything.
        /// </summary>
        public void Clean()
        {
            this._action = null;

            if (this._dispatcherTimer != null)
            {
                this._dispatcherTimer.Stop();
                this._dispatcherTimer = null;
            }

            if (this._timer != null)
            {
                this._timer.Stop();
                this._timer = null;
            }

            if (this._timerTrt != null)
            {
                this._timerTrt.Stop();
                this._timerTrt.Close();
                this._timerTrt = null;
            }
        }

        public void Debounce(int interval, Action action, Dispatcher dispatcher = null)
        {
            if (dispatcher == null)
            {
                lock (this.rateLimiterLock)
                {
                    // Cancels any pending run first, so a null action only cancels and schedules
                    // nothing.
                    this._timer?.Stop();
                    this._timer = null;

                    if (action == null)
                    {
                        return;
                    }

                    // Elapsed is raised on a thread-pool thread, so the action runs there and not
                    // on a UI thread.
                    this._timer = new Timer(interval);
                    this._timer.Elapsed += (s, e) =>
                    {
                        // Returns if the field was cleared, for example by Clean, after this tick
                        // was raised.
                        if (this._timer == null)
                        {
                            return;
                        }

                        this._timer?.Stop();
                        this._timer = null;
                        action.Invoke();
                    };
                    this._timer.Start();
                }
            }
            else
            {
                // The DispatcherTimer is created only when the caller is off the dispatcher's
                // thread, and only while the lock is held.
                if (!dispatcher.CheckAccess())
                {
                    lock (this.rateLimiterLock)
                    {
                        this._dispatcherTimer?.Stop();
                        this._dispatcherTimer = null;

                        this._dispatcherTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), this._priority, (s, e) =>
                        {
                            if (this._dispatcherTimer == null)
                            {
                                return;
                            }

                            this._dispatcherTimer?.Stop();
                            this._dispatcherTimer = null;
                            action?.Invoke();
                        }, dispatcher);
                        this._dispatcherTimer.Start();
                    }
                }
                else
                {
                    // On the dispatcher thread, the call is repeated from the thread pool so that
                    // it takes the branch above. This call returns before the new timer exists.
                    Task.Run(() => this.Debounce(interval, action, dispatcher));
                }
            }
        }

        public void Throttle(int interval, Action action, Dispatcher dispatcher = null)
        {
            if (dispatcher == null)
            {
                lock (this.rateLimiterLock)
                {
                    // The first call in a window starts the timer. Later calls before it fires
                    // only replace _action, so the last action given runs once at the end of the
                    // interval. Example: calls at 0, 40 and 80 ms with interval 100 give a single
                    // run, near 100 ms, of the action passed at 80 ms.
                    if (this._timer == null)
                    {
                        this._action = action;
                        this._timer = new Timer(interval);
                        this._timer.Elapsed += (s, e) =>
                        {
                            // The tick takes the same lock, so a racing call either swaps the
                            // action before it runs or starts a new window after the timer is
                            // cleared.
                            lock (this.rateLimiterLock)
                            {
                                if (this._timer == null)
                                {
                                    return;
                                }

                                this._timer?.Stop();
                                this._timer = null;

                                this._action.Invoke();
                                this._action = null;
                            }
                        };
                        this._timer.Start();
                    }
                    else
                    {
                        this._action = action;
                    }
                }
            }
            else
            {
                lock (this.rateLimiterLock)
                {
                    if (this._dispatcherTimer == null)
                    {
                        this._action = action;
                        this._dispatcherTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), this._priority, (s, e) =>
                        {
                            lock (this.rateLimiterLock)
                            {
                                if (this._dispatcherTimer == null)
                                {
                                    return;
                                }

                                this._dispatcherTimer?.Stop();
                                this._dispatcherTimer = null;
                                this._action.Invoke();
                            }
                        }, dispatcher);
                        this._dispatcherTimer.Start();
                    }
                    else
                    {
                        this._action = action;
                    }
                }
            }
        }

        /// <summary>
        /// Leading-edge throttle. The first call runs the action at once and starts a one-shot
        /// timer. Calls made while that timer exists return without running anything. The next call
        /// after it elapses runs the action again.
        /// </summary>
        public void InvokeActionFirstThrottle(int interval, Action action, Dispatcher dispatcher = null)
        {
            // Locks on the instance itself, not on rateLimiterLock, so this method does not wait
            // on Debounce or Throttle.
            System.Threading.Monitor.Enter(this);
            var flag = true;
            try
            {
                if (this._timerTrt == null)
                {
                    this._timerTrt = new Timer(interval)
                    {
                        AutoReset = false,
                    };
                    this._timerTrt.Elapsed += (o, e) =>
                    {
                        this._timerTrt.Stop();
                        this._timerTrt.Close();
                        this._timerTrt = null;
                    };
                    this._timerTrt.Start();
                    // The lock is released before the action runs, and clearing flag stops the
                    // finally block from releasing it a second time. Other callers do not wait
                    // during a long action; they see the timer and return.
                    System.Threading.Monitor.Exit(this);
                    flag = false;
                    if (dispatcher is null || dispatcher.CheckAccess())
                    {
                        action?.Invoke();
                        return;
                    }

                    // Off the dispatcher thread, the action runs synchronously on the dispatcher,
                    // so this call blocks until the action finishes.
                    dispatcher.Invoke(() => { action?.Invoke(); });
                }
            }
            finally
            {
                if (flag)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
