/*
 * Wraps an Ixvalin.IHostPacController and forwards initialize, clean, setDelegate and the two send
 * calls to it unchanged. The source either comes from the caller or is built by
 * CreateTargetInstance through the controller factory. Both constructors assign m_source first,
 * then create a nested HostPacControllerDelegate that points back at this wrapper and register it
 * on the source with setDelegate. Each forwarding method copies m_source into a local and does
 * nothing when it is null. Dispose(true) cleans the source and drops it, while clean alone keeps
 * forwarding afterwards.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers
{
    public class HostPacController : IHostPacController, IDisposable
    {
        /// <summary>
        /// Holds the delegate object registered on the source at construction, keeping a managed
        /// reference to it until ReleaseSource clears the field.
        /// </summary>
        private HostPacControllerDelegate m_delegate;

        private global::Ixvalin.IHostPacController m_source;

        public HostPacController(global::Ixvalin.IHostPacController source)
        {
            m_source = source;
            // The constructor wraps the source it is given, which may be null.
            global::Ixvalin.IHostPacController hostPacController;
            HostPacControllerDelegate hostPacControllerDelegate = new HostPacControllerDelegate(this);
            m_delegate = hostPacControllerDelegate;
            hostPacController = m_source;
            if (hostPacController != null)
            {
                // This is skipped for a null source, which leaves a wrapper whose calls all do
                // nothing.
                hostPacController.setDelegate(hostPacControllerDelegate);
            }
            // GC.KeepAlive keeps this wrapper reachable at least until the constructor has
            // finished.
            GC.KeepAlive(this);
        }

        public HostPacController()
        {
            // If the factory yields null, the same null guard below applies and no delegate is
            // registered.
            m_source = CreateTargetInstance();
            global::Ixvalin.IHostPacController hostPacController;
            HostPacControllerDelegate hostPacControllerDelegate = new HostPacControllerDelegate(this);
            m_delegate = hostPacControllerDelegate;
            hostPacController = m_source;
            if (hostPacController != null)
            {
                hostPacController.setDelegate(hostPacControllerDelegate);
            }
            GC.KeepAlive(this);
        }

        private void ReleaseSource()
        {
            // m_delegate is cleared even when no source is attached. The source is cleaned before
            // the field is nulled, so a second call finds m_source null and does not clean twice.
            m_delegate = null;
            global::Ixvalin.IHostPacController source = m_source;
            if (source != null)
            {
                source.clean();
                m_source = null;
            }
        }

        public virtual void initialize()
        {
            global::Ixvalin.IHostPacController source = m_source;
            if (source != null)
            {
                source.initialize();
            }
            GC.KeepAlive(this);
        }

        public virtual void clean()
        {
            // Unlike ReleaseSource, this keeps m_source set, so later calls are still forwarded to
            // the source.
            global::Ixvalin.IHostPacController source = m_source;
            if (source != null)
            {
                source.clean();
            }
            GC.KeepAlive(this);
        }

        public virtual void setDelegate(IHostPacControllerDelegate @delegate)
        {
            global::Ixvalin.IHostPacController source = m_source;
            if (source != null)
            {
                source.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        public virtual void sendCurrentMeetingInfo()
        {
            global::Ixvalin.IHostPacController source = m_source;
            if (source != null)
            {
                source.sendCurrentMeetingInfo();
            }
            GC.KeepAlive(this);
        }

        public virtual void sendMeetingInfo(string brand, string meetLink, string meetName)
        {
            global::Ixvalin.IHostPacController source = m_source;
            if (source != null)
            {
                // brand, meetLink and meetName pass through exactly as given, nulls included, with
                // no checking at this level.
                source.sendMeetingInfo(brand, meetLink, meetName);
            }
            GC.KeepAlive(this);
        }

        private global::Ixvalin.IHostPacController CreateTargetInstance()
        {
            global::Ixvalin.IHostPacController hostPacController = IControllerFactory.getInstance().createHostPacController();
            GC.KeepAlive(this);
            return hostPacController;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // With disposing false nothing is released. Only the explicit Dispose() path
                // reaches ReleaseSource.
                ReleaseSource();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        private class HostPacControllerDelegate : IHostPacControllerDelegate, IDisposable
        {
            /// <summary>
            /// This back-reference to the owning wrapper is cleared by Dispose.
            /// </summary>
            private HostPacController m_controller;

            public HostPacControllerDelegate(HostPacController controller)
            {
                m_controller = controller;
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
