/*
 * Wraps an action in a background thread and records every instance in a static list so StopAll
 * can interrupt them all. Construction only creates and registers the thread. Start runs the
 * thread, and Stop interrupts it and drops the reference, after which Start starts nothing.
 */
namespace RoomsHost.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public class ThreadHelper
    {
        /// <summary>
        /// Instances stay in this list after stopping. StopAll then finds their thread reference
        /// null, so Stop returns at once.
        /// </summary>
        private static readonly List<ThreadHelper> threadHelpers = new List<ThreadHelper>();

        public Thread CurrentThread { get; private set; }

        public bool IsRun { get; private set; }

        public ThreadHelper(Action action)
        {
            this.Init(action);
        }

        public static void RunOnce(Action action)
        {
            // Runs the action once on the thread pool without recording it, so StopAll never
            // reaches it.
            _ = Task.Factory.StartNew(action);
        }

        public static void StopAll()
        {
            for (int i = 0; i < threadHelpers.Count; i++)
            {
                threadHelpers[i]?.Stop();
            }
        }

        private void Init(Action action)
        {
            var temp = new ThreadStart(action.Invoke);
            // A background thread does not keep the process alive, so the process can exit while
            // this thread is still running.
            this.CurrentThread = new Thread(temp)
            {
                IsBackground = true,
            };

            threadHelpers.Add(this);
        }

        public void Start()
        {
            this.IsRun = true;
            this.CurrentThread?.Start();
        }

        public void Stop()
        {
            // A thread that was never started, has finished or was already stopped is left alone,
            // and IsRun keeps its value.
            if (this.CurrentThread == null || !this.CurrentThread.IsAlive)
            {
                return;
            }

            try
            {
                // Interrupt takes effect only when the thread blocks in a wait, sleep or join. A
                // thread that never blocks keeps running.
                this.CurrentThread?.Interrupt();
            }
            catch (Exception)
            {
                // Ignore...
            }
            finally
            {
                this.IsRun = false;
                // The reference is cleared whether or not Interrupt succeeded, so a second Stop
                // returns at the first check.
                this.CurrentThread = null;
            }
        }
    }
}
