using System.Windows.Media;
using System.Windows.Threading;

namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Hands each rendered frame of one UI thread to its listeners. It holds the thread's
    /// CompositionTarget.Rendering subscription while it has listeners.
    /// </summary>
    public class RenderingEventSource
    {
        /// <summary>
        /// A listener added twice is called twice per frame and needs two removals.
        /// </summary>
        private readonly List<Action> _listeners = new List<Action>();
        private readonly object _lock = new object();
        private Dispatcher _dispatcher;

        public RenderingEventSource(int managedThreadId)
        {
            ManagedThreadId = managedThreadId;
        }

        public int ManagedThreadId { get; }

        public int ListenerCount
        {
            get { lock (_lock) { return _listeners.Count; } }
        }

        /// <summary>
        /// Subscribes on the calling thread, which must be the UI thread of <see cref="ManagedThreadId"/>.
        /// </summary>
        public void AddListener(Action action)
        {
            lock (_lock)
            {
                _listeners.Add(action);
                // Only the first listener subscribes. The stored dispatcher marks the live
                // subscription and the thread it must be undone on.
                if (_dispatcher == null)
                {
                    _dispatcher = Dispatcher.CurrentDispatcher;
                    // CompositionTarget.Rendering belongs to the calling thread, so this must run
                    // on the thread whose frames are wanted.
                    CompositionTarget.Rendering += OnRendering;
                }
            }
        }

        public void RemoveListener(Action action)
        {
            Dispatcher dispatcher = null;
            lock (_lock)
            {
                _listeners.Remove(action);
                if (_listeners.Count == 0 && _dispatcher != null)
                {
                    dispatcher = _dispatcher;
                    _dispatcher = null;
                }
            }
            // There is nothing to undo while listeners remain or when no subscription is held.
            if (dispatcher == null)
            {
                return;
            }
            if (dispatcher.CheckAccess())
            {
                CompositionTarget.Rendering -= OnRendering;
            }
            else
            {
                // The unsubscribe must run on the subscribing thread, so from elsewhere it is
                // queued to that dispatcher.
                dispatcher.InvokeAsync(() => CompositionTarget.Rendering -= OnRendering);
            }
        }

        private void OnRendering(object sender, EventArgs e)
        {
            Action[] listeners;
            lock (_lock)
            {
                // A copy, so a listener may add or remove listeners during a frame without
                // changing the list being walked.
                listeners = _listeners.ToArray();
            }
            foreach (var listener in listeners)
            {
                listener();
            }
        }
    }
}
