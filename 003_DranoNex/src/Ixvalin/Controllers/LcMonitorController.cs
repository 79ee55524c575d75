/*
 * Wraps an Ixvalin.ILcMonitorController, forwards initialize, clean, setDelegate and
 * shouldAlertDisconnection to it, and republishes its alert-status callback as the
 * OnLcAlertStatusChanged event. The constructor registers a nested delegate object on the source.
 * When the source calls that object's onLcAlertStatusChanged, it calls
 * raise_OnLcAlertStatusChanged on this wrapper, which runs the event's subscribers. Calls on a
 * wrapper without a source do nothing, and the getter then reports false. ReleaseSource, reached
 * through Dispose(true), cleans the source and drops it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers
{
    public class LcMonitorController : ILcMonitorController, IDisposable
    {
        /// <summary>
        /// This multicast backing field for the event is null while nobody is subscribed.
        /// </summary>
        private ILcMonitorController.OnLcAlertStatusChangedDelegate m_onLcAlertStatusChanged;

        private LcMonitorControllerDelegate m_delegate;

        private global::Ixvalin.ILcMonitorController m_source;

        public LcMonitorController(global::Ixvalin.ILcMonitorController source)
        {
            m_source = source;
            global::Ixvalin.ILcMonitorController lcMonitorController;
            // The delegate is created even when the source is null, so m_delegate is non-null
            // until ReleaseSource.
            LcMonitorControllerDelegate lcMonitorControllerDelegate = new LcMonitorControllerDelegate(this);
            m_delegate = lcMonitorControllerDelegate;
            lcMonitorController = m_source;
            if (lcMonitorController != null)
            {
                // Callbacks can reach the wrapper only after this registration. An alert reported
                // earlier is not seen, though shouldAlertDisconnection can be queried at any time.
                lcMonitorController.setDelegate(lcMonitorControllerDelegate);
            }
            GC.KeepAlive(this);
        }

        public LcMonitorController()
        {
            m_source = CreateTargetInstance();
            global::Ixvalin.ILcMonitorController lcMonitorController;
            LcMonitorControllerDelegate lcMonitorControllerDelegate = new LcMonitorControllerDelegate(this);
            m_delegate = lcMonitorControllerDelegate;
            lcMonitorController = m_source;
            if (lcMonitorController != null)
            {
                lcMonitorController.setDelegate(lcMonitorControllerDelegate);
            }
            GC.KeepAlive(this);
        }

        private void ReleaseSource()
        {
            m_delegate = null;
            global::Ixvalin.ILcMonitorController source = m_source;
            if (source != null)
            {
                // The source is cleaned before the reference is dropped, and a second call finds
                // m_source null and does nothing.
                source.clean();
                m_source = null;
            }
        }

        public virtual event ILcMonitorController.OnLcAlertStatusChangedDelegate OnLcAlertStatusChanged
        {
            // Synchronized on an instance accessor locks this wrapper, which serializes concurrent
            // add and remove calls.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine treats a null field as empty, so the first subscription stores
                // value itself. Subscribing the same handler twice makes it run twice per raise.
                m_onLcAlertStatusChanged = (ILcMonitorController.OnLcAlertStatusChangedDelegate)Delegate.Combine(m_onLcAlertStatusChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove takes off only the last matching entry, so after two adds of H
                // one remove still leaves one H. Removing the sole handler sets the field back to
                // null.
                m_onLcAlertStatusChanged = (ILcMonitorController.OnLcAlertStatusChangedDelegate)Delegate.Remove(m_onLcAlertStatusChanged, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_OnLcAlertStatusChanged([MarshalAs(UnmanagedType.U1)] bool shouldAlertDisconnection)
        {
            // The field is read once into a local, so a concurrent remove after the null check
            // cannot make the call hit null. Raising takes no lock.
            ILcMonitorController.OnLcAlertStatusChangedDelegate handler = m_onLcAlertStatusChanged;
            if (handler != null)
            {
                // If a handler throws, the handlers after it are skipped and the exception
                // propagates to whoever called onLcAlertStatusChanged.
                handler(shouldAlertDisconnection);
            }
        }

        public virtual void initialize()
        {
            global::Ixvalin.ILcMonitorController source = m_source;
            if (source != null)
            {
                source.initialize();
            }
            GC.KeepAlive(this);
        }

        public virtual void clean()
        {
            global::Ixvalin.ILcMonitorController source = m_source;
            if (source != null)
            {
                source.clean();
            }
            GC.KeepAlive(this);
        }

        public virtual void setDelegate(ILcMonitorControllerDelegate @delegate)
        {
            global::Ixvalin.ILcMonitorController source = m_source;
            if (source != null)
            {
                source.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool shouldAlertDisconnection()
        {
            bool result;
            global::Ixvalin.ILcMonitorController source = m_source;
            if (source != null)
            {
                // This queries the source directly and does not use the last value delivered
                // through the event.
                result = source.shouldAlertDisconnection();
                GC.KeepAlive(this);
                return result;
            }
            // This false is the no-source fallback, and callers cannot tell it from a real false.
            result = false;
            GC.KeepAlive(this);
            return result;
        }

        private global::Ixvalin.ILcMonitorController CreateTargetInstance()
        {
            global::Ixvalin.ILcMonitorController lcMonitorController = IControllerFactory.getInstance().createLcMonitorController();
            GC.KeepAlive(this);
            return lcMonitorController;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseSource();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        private class LcMonitorControllerDelegate : ILcMonitorControllerDelegate, IDisposable
        {
            /// <summary>
            /// This back-reference to the wrapper is cleared by Dispose, after which callbacks go
            /// nowhere.
            /// </summary>
            private LcMonitorController m_controller;

            public LcMonitorControllerDelegate(LcMonitorController controller)
            {
                m_controller = controller;
            }

            public virtual void onLcAlertStatusChanged([MarshalAs(UnmanagedType.U1)] bool shouldAlertDisconnection)
            {
                LcMonitorController lcMonitorController = m_controller;
                if (lcMonitorController != null)
                {
                    // Once m_controller has been cleared, alert changes from the source are
                    // dropped here without raising the event.
                    lcMonitorController.raise_OnLcAlertStatusChanged(shouldAlertDisconnection);
                }
                GC.KeepAlive(this);
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    m_controller = null;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }
        }
    }
}
