/*
 * Runs one action on a dispatcher after a few rendering callbacks have passed, with a one-second
 * fallback. InvokeAsync registers OnRendering, which skips the first two callbacks and posts the
 * action at Send priority on the third. Whichever of that post or the timeout reaches
 * ExecuteAction first runs the action, unregisters the listener and drops the dispatcher
 * reference. The skip counter, the finish flag and the completion source are never reset, so a
 * second InvokeAsync on the same instance runs nothing.
 */
using RoomsHost.Common.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Helpers
{
    public class RenderingDispatcherHelper
    {
        /// <summary>
        /// Keyed by the dispatcher thread's managed ID. An entry is created with the first listener
        /// for that thread and removed once its listener count drops to zero.
        /// </summary>
        private readonly Dictionary<int, RenderingEventSource> s_dispatcherActionDic
            = new Dictionary<int, RenderingEventSource>();

        private readonly object _lockObj = new object();
        private Action? _action;
        private Dispatcher? _dispatcher;
        private int _skipFrames;
        private bool _executeFinish;
        private readonly int _maxSkipFrameLimit = 2;
        private DateTime _timeSpan;
        private readonly TaskCompletionSource<int> _taskCompletionSource = new();

        public RenderingDispatcherHelper(Dispatcher? dispatcher, Action action)
        {
            _dispatcher = dispatcher;
            _action = action;
        }

        public async Task InvokeAsync()
        {
            _timeSpan = DateTime.UtcNow;
            Log.Instance.Debug($"HashCode: {GetHashCode()}, AddRenderingListener");
            AddRenderingListener(OnRendering, _dispatcher);

            // Whichever task finishes first wins. If the render path has not completed within 1000
            // ms, the action runs from this method's continuation instead.
            var result = await Task.WhenAny(_taskCompletionSource.Task, Task.Delay(1000));
            if (result != _taskCompletionSource.Task)
            {
                Log.Instance.Debug($"ExecuteAction by timeout" +
                                   $" time: {(DateTime.UtcNow - _timeSpan).TotalMilliseconds}");
                ExecuteAction();
            }
        }

        private void OnRendering()
        {
            // Counts callbacks: at 0 and 1 it returns early, at 2 it calls Execute and moves to 3,
            // and every later callback then does nothing.
            if (_skipFrames < _maxSkipFrameLimit)
            {
                _skipFrames++;
                return;
            }

            if (_skipFrames == _maxSkipFrameLimit)
            {
                _skipFrames++;
                Execute();
            }
        }

        private void Execute()
        {
            Log.Instance.Debug($"HashCode: {GetHashCode()}, Execute");
            // With no dispatcher nothing is posted, so only the timeout can run the action. The
            // completion source is set only when this call actually ran the action.
            _dispatcher?.InvokeAsync(() =>
            {
                Log.Instance.Debug($"ExecuteAction: {(DateTime.UtcNow - _timeSpan).TotalMilliseconds}");
                if (ExecuteAction())
                {
                    _taskCompletionSource.TrySetResult(1);
                }
            }, DispatcherPriority.Send);
        }

        private void RemoveRendering()
        {
            if (_dispatcher == null)
            {
                return;
            }
            Log.Instance.Debug($"HashCode: {GetHashCode()}, RemoveRenderingListener");
            RemoveRenderingListener(OnRendering, _dispatcher);
            _dispatcher = null;
        }

        private bool ExecuteAction()
        {
            // The flag makes the render path and the timeout path share a single run; whichever
            // calls second gets false.
            if (_executeFinish)
            {
                return false;
            }

            _executeFinish = true;
            _action?.Invoke();
            _action = null;
            RemoveRendering();
            return true;
        }

        public void AddRenderingListener(Action action, Dispatcher? dispatcher = null)
        {
            lock (_lockObj)
            {
                // A null dispatcher falls back to the calling thread's dispatcher.
                dispatcher ??= Dispatcher.CurrentDispatcher;
                if (dispatcher == null)
                {
                    return;
                }

                if (s_dispatcherActionDic.TryGetValue(dispatcher.Thread.ManagedThreadId, out var source))
                {
                    if (source == null)
                    {
                        return;
                    }

                    source.AddListener(action);
                }
                else
                {
                    source = new RenderingEventSource(dispatcher.Thread.ManagedThreadId);
                    s_dispatcherActionDic.Add(dispatcher.Thread.ManagedThreadId, source);

                    source.AddListener(action);
                }
            }
        }

        public void RemoveRenderingListener(Action action, Dispatcher? dispatcher = null)
        {
            lock (_lockObj)
            {
                dispatcher ??= Dispatcher.CurrentDispatcher;
                if (dispatcher == null)
                {
                    return;
                }

                if (s_dispatcherActionDic.TryGetValue(dispatcher.Thread.ManagedThreadId, out var source)
                    && source != null)
                {
                    source.RemoveListener(action);
                    if (source.ListenerCount == 0)
                    {
                        s_dispatcherActionDic.Remove(dispatcher.Thread.ManagedThreadId);
                    }
                }
            }
        }
    }
}
