using System.Diagnostics;

namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Counts the native core's tasks queued on the UI thread and times the one running, so a
    /// blocked dispatcher can be traced to the task that holds it.
    /// </summary>
    public class NativeDispatchMonitor
    {
        public static NativeDispatchMonitor Instance { get; } = new NativeDispatchMonitor();

        private readonly Stopwatch _stopwatch = new Stopwatch();
        private int _taskCount;
        private string _currentTransInfo = string.Empty;

        public int TaskCount => Volatile.Read(ref _taskCount);

        public long TaskElapsedMilliseconds => _stopwatch.ElapsedMilliseconds;

        public void IncrementTaskCount() => Interlocked.Increment(ref _taskCount);

        public void DecrementTaskCount() => Interlocked.Decrement(ref _taskCount);

        public void StartTask(string transInfo)
        {
            _currentTransInfo = transInfo;
            _stopwatch.Restart();
        }

        public void StopTask()
        {
            _stopwatch.Stop();
            _currentTransInfo = string.Empty;
        }

        /// <summary>
        /// The running task's trans info and time so far, or "Idle"; with the queued count.
        /// </summary>
        public string GetCurrentTaskInfo()
        {
            var transInfo = _currentTransInfo;
            var running = string.IsNullOrEmpty(transInfo) ? "Idle" : $"{transInfo}({_stopwatch.ElapsedMilliseconds}ms)";
            return $"Task={running},TaskCount={TaskCount}";
        }
    }
}
