namespace RoomsHost.I18N
{
    /// <summary>
    /// Listens to I18NManager.Culture.CultureChanged without being kept alive by it: the culture
    /// holds one static handler, which calls ReceiveWeakEvent on every listener still alive.
    /// </summary>
    internal abstract class CultureChangedWeakEventListenerAbstract
    {
        private static readonly List<WeakReference<CultureChangedWeakEventListenerAbstract>> listeners = new();
        private static bool subscribed;

        protected CultureChangedWeakEventListenerAbstract()
        {
            lock (listeners)
            {
                if (!subscribed)
                {
                    subscribed = true;
                    // The lambda captures no listener, so subscribing once for the process and
                    // never unsubscribing keeps none of them alive.
                    I18NManager.Culture.CultureChanged += (s, e) => NotifyAll();
                }
                listeners.Add(new WeakReference<CultureChangedWeakEventListenerAbstract>(this));
            }
        }

        private static void NotifyAll()
        {
            // Handlers run on a copy after the lock is released, so a handler that creates a
            // listener does not change the list being walked; the new one hears the next change.
            List<CultureChangedWeakEventListenerAbstract> alive = new();
            lock (listeners)
            {
                // Dead references are pruned only here, so the list keeps growing until the
                // culture next changes.
                listeners.RemoveAll(w => !w.TryGetTarget(out _));
                foreach (var weak in listeners)
                {
                    if (weak.TryGetTarget(out var listener))
                    {
                        alive.Add(listener);
                    }
                }
            }
            foreach (var listener in alive)
            {
                listener.ReceiveWeakEvent();
            }
        }

        public abstract void ReceiveWeakEvent();
    }
}
