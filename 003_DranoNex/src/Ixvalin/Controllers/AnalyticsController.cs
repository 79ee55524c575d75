/*
 * Wraps an IAnalyticsController source behind the same interface and forwards every interface call
 * to it. Either constructor fixes the source, taken from the caller or from the controller factory
 * singleton. It then registers a private nested delegate object with that source, and the delegate
 * holds a back-reference to this wrapper. Each forwarding method tests the source for null first,
 * so once Dispose has cleared it, calls become silent no-ops. Dispose is the teardown path: it
 * cleans the source and drops both references.
 */
using Ixvalin;

namespace Ixvalin.Controllers
{
    public class AnalyticsController : Ixvalin.IAnalyticsController, System.IDisposable
    {
        /// <summary>
        /// Private callback object handed to the source; created once per wrapper in the
        /// constructor and set to null by clean_lambda.
        /// </summary>
        private AnalyticsControllerDelegate m_delegate;
        /// <summary>
        /// Wrapped implementation; null when none was supplied or after Dispose, and every method
        /// reads it into a local and tests it before use.
        /// </summary>
        private Ixvalin.IAnalyticsController m_source;

        /// <summary>
        /// Uses the supplied source as is; a null source is accepted and leaves the wrapper inert,
        /// though the delegate object is still created.
        /// </summary>
        public AnalyticsController(Ixvalin.IAnalyticsController source)
        {
            m_source = source;
            {
                // The delegate is built before registration so the source receives a callback
                // object already bound to this wrapper.
                m_delegate = new AnalyticsControllerDelegate(this);
                Ixvalin.IAnalyticsController analyticsController = m_source;
                if (analyticsController != null)
                {
                    analyticsController.setDelegate(m_delegate);
                }
                // GC.KeepAlive keeps this wrapper reachable up to this point, so it cannot be
                // collected while the registration call above is still running.
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets the source from the factory singleton instead of the caller; registration then
        /// proceeds as in the other constructor.
        /// </summary>
        public AnalyticsController()
        {
            m_source = CreateTargetInstance();
            {
                m_delegate = new AnalyticsControllerDelegate(this);
                Ixvalin.IAnalyticsController analyticsController = m_source;
                if (analyticsController != null)
                {
                    analyticsController.setDelegate(m_delegate);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Teardown reached from Dispose(true). It clears the delegate reference, asks the source
        /// to clean itself and then drops the source, so later calls do nothing. A second run finds
        /// m_source null and skips the clean.
        /// </summary>
        private void clean_lambda()
        {
            m_delegate = null;
            Ixvalin.IAnalyticsController source = m_source;
            if (source != null)
            {
                source.clean();
                m_source = null;
            }
        }

        public virtual void initialize()
        {
            {
                Ixvalin.IAnalyticsController source = m_source;
                if (source != null)
                {
                    source.initialize();
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwards clean but, unlike Dispose, keeps m_source, so later calls still reach the same
        /// source.
        /// </summary>
        public virtual void clean()
        {
            {
                Ixvalin.IAnalyticsController source = m_source;
                if (source != null)
                {
                    source.clean();
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Passes the caller's delegate straight to the source; m_delegate is left untouched and
        /// still refers to the object registered at construction.
        /// </summary>
        public virtual void setDelegate(Ixvalin.IAnalyticsControllerDelegate @delegate)
        {
            {
                Ixvalin.IAnalyticsController source = m_source;
                if (source != null)
                {
                    source.setDelegate(@delegate);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The name and property dictionary go to the source as given; nothing is copied or checked
        /// here.
        /// </summary>
        public virtual void track(System.String name, System.Collections.Generic.Dictionary<System.String, System.String> properties)
        {
            {
                Ixvalin.IAnalyticsController source = m_source;
                if (source != null)
                {
                    source.track(name, properties);
                }
                System.GC.KeepAlive(this);
            }
        }

        public virtual void screen(System.String name, System.Collections.Generic.Dictionary<System.String, System.String> properties)
        {
            {
                Ixvalin.IAnalyticsController source = m_source;
                if (source != null)
                {
                    source.screen(name, properties);
                }
                System.GC.KeepAlive(this);
            }
        }

        public virtual void flush()
        {
            {
                Ixvalin.IAnalyticsController source = m_source;
                if (source != null)
                {
                    source.flush();
                }
                System.GC.KeepAlive(this);
            }
        }

        public virtual void reset()
        {
            {
                Ixvalin.IAnalyticsController source = m_source;
                if (source != null)
                {
                    source.reset();
                }
                System.GC.KeepAlive(this);
            }
        }

        private Ixvalin.IAnalyticsController CreateTargetInstance()
        {
            Ixvalin.IAnalyticsController result = Ixvalin.IControllerFactory.getInstance().createAnalyticsController();
            System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only the disposing path releases anything; with false the method returns without
        /// touching the source.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
            {
                clean_lambda();
            }
        }

        /// <summary>
        /// SuppressFinalize follows Dispose(true), so the object is marked finished only after the
        /// source has been cleaned.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Callback object registered with the source; it holds only a back-reference to its
        /// wrapper, which its own Dispose clears.
        /// </summary>
        private class AnalyticsControllerDelegate : Ixvalin.IAnalyticsControllerDelegate, System.IDisposable
        {
            private Controllers.AnalyticsController m_controller;

            public AnalyticsControllerDelegate(Controllers.AnalyticsController controller)
            {
                m_controller = controller;
            }

            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
            {
                if (disposing)
                {
                    m_controller = null;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
                System.GC.KeepAlive(this);
            }

        }

    }
}
