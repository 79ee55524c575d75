/*
 * Forwards smart QR join queries and commands to an underlying connector and turns the connector's
 * three callbacks into .NET events. The connector comes from the caller or from the controller
 * factory singleton, and either constructor then registers a private nested delegate with it. A
 * callback runs from the source into the nested delegate, then into a protected Raise method on
 * the wrapper, which invokes the matching event if it has subscribers. Dispose cleans and clears
 * the source. After that, commands do nothing and both queries return false.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

using Ixvalin;
using Ixvalin.Controllers;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Wraps an Ixvalin.IBleQrConnector in the same way as BleQrController. Calls become no-ops and
    /// queries return false when the source is null.
    /// </summary>
    public class BleQrConnector : IBleQrConnector, IDisposable
    {
        /// <summary>
        /// Callback receiver registered with the source in the constructor; ReleaseSource sets it
        /// to null.
        /// </summary>
        private BleQrConnectorDelegate m_delegate;
        private Ixvalin.IBleQrConnector m_source;

        /// <summary>
        /// With a null source the delegate is built but never registered, so no event can fire and
        /// every call falls through to its null check.
        /// </summary>
        public BleQrConnector(Ixvalin.IBleQrConnector source)
        {
            m_source = source;
            BleQrConnectorDelegate connectorDelegate = new BleQrConnectorDelegate(this);
            m_delegate = connectorDelegate;
            Ixvalin.IBleQrConnector target = m_source;
            if (target != null)
            {
                target.setDelegate(connectorDelegate);
            }
        }

        public BleQrConnector()
        {
            // A null factory result leaves the wrapper in the same inert state as a null argument.
            m_source = CreateTargetInstance();
            BleQrConnectorDelegate connectorDelegate = new BleQrConnectorDelegate(this);
            m_delegate = connectorDelegate;
            Ixvalin.IBleQrConnector target = m_source;
            if (target != null)
            {
                target.setDelegate(connectorDelegate);
            }
        }

        /// <summary>
        /// Fired via RaiseSmartQrJoinEnabledChanged when the nested delegate's
        /// onSmartQrJoinEnabledChanged runs; the flag passes through unchanged.
        /// </summary>
        public virtual event IBleQrConnector.OnSmartQrJoinEnabledChangedDelegate OnSmartQrJoinEnabledChanged;

        public virtual event IBleQrConnector.OnSmartQrJoinFeatureEnabledChangedDelegate OnSmartQrJoinFeatureEnabledChanged;

        /// <summary>
        /// Fired from onSmartQrJoinEnabled; its argument is that callback's success flag.
        /// </summary>
        public virtual event IBleQrConnector.OnSmartQrJoinEnabledDelegate OnSmartQrJoinEnabled;

        /// <summary>
        /// clean is called before the field is nulled, and the null check makes a repeated Dispose
        /// skip clean.
        /// </summary>
        private void ReleaseSource()
        {
            m_delegate = null;
            Ixvalin.IBleQrConnector target = m_source;
            if (target != null)
            {
                target.clean();
                m_source = null;
            }
        }

        /// <summary>
        /// Being protected virtual, a subclass can override this to intercept the callback; the
        /// null-conditional Invoke skips an event with no subscribers.
        /// </summary>
        protected virtual void RaiseSmartQrJoinEnabledChanged(bool enabled)
        {
            OnSmartQrJoinEnabledChanged?.Invoke(enabled);
        }

        protected virtual void RaiseSmartQrJoinFeatureEnabledChanged(bool enabled)
        {
            OnSmartQrJoinFeatureEnabledChanged?.Invoke(enabled);
        }

        protected virtual void RaiseSmartQrJoinEnabled(bool success)
        {
            OnSmartQrJoinEnabled?.Invoke(success);
        }

        public virtual void initialize()
        {
            m_source?.initialize();
        }

        public virtual void clean()
        {
            m_source?.clean();
        }

        /// <summary>
        /// Hands the caller's delegate directly to the source rather than routing it through this
        /// wrapper's events.
        /// </summary>
        public virtual void setDelegate(IBleQrConnectorDelegate @delegate)
        {
            m_source?.setDelegate(@delegate);
        }

        public virtual bool isSmartQrJoinEnabled()
        {
            Ixvalin.IBleQrConnector target = m_source;
            if (target != null)
            {
                return target.isSmartQrJoinEnabled();
            }
            // false is also what callers get when there is no source, so it cannot be told apart
            // from a disabled state.
            return false;
        }

        public virtual void setSmartQrJoinEnabled(bool enabled)
        {
            m_source?.setSmartQrJoinEnabled(enabled);
        }

        public virtual bool isSmartQrJoinFeatureEnabled()
        {
            Ixvalin.IBleQrConnector target = m_source;
            if (target != null)
            {
                return target.isSmartQrJoinFeatureEnabled();
            }
            return false;
        }

        /// <summary>
        /// Returns nothing and does nothing without a source.
        /// </summary>
        public virtual void refreshSmartQrJoinFeature()
        {
            m_source?.refreshSmartQrJoinFeature();
        }

        private Ixvalin.IBleQrConnector CreateTargetInstance()
        {
            return IControllerFactory.getInstance().createBleQrConnector();
        }

        /// <summary>
        /// Only the disposing == true path releases anything.
        /// </summary>
        protected virtual void Dispose(bool disposing)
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
        }

        /// <summary>
        /// Each callback reaches the wrapper only while m_controller is set; after Detach the calls
        /// are silently dropped.
        /// </summary>
        private class BleQrConnectorDelegate : IBleQrConnectorDelegate, IDisposable
        {
            private BleQrConnector m_controller;

            public BleQrConnectorDelegate(BleQrConnector controller)
            {
                m_controller = controller;
            }

            /// <summary>
            /// Breaks the link back to the wrapper so later callbacks raise no events.
            /// </summary>
            private void Detach()
            {
                m_controller = null;
            }

            public virtual void onSmartQrJoinEnabledChanged(bool enabled)
            {
                m_controller?.RaiseSmartQrJoinEnabledChanged(enabled);
            }

            public virtual void onSmartQrJoinFeatureEnabledChanged(bool enabled)
            {
                m_controller?.RaiseSmartQrJoinFeatureEnabledChanged(enabled);
            }

            public virtual void onSmartQrJoinEnabled(bool success)
            {
                m_controller?.RaiseSmartQrJoinEnabled(success);
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    Detach();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
