/*
 * Forwards upgrade-status requests to an underlying controller and relays that controller's
 * callbacks back as .NET events. The controller is either passed in or created by
 * IControllerFactory. At construction a private delegate object is registered with the source.
 * When the source calls onResultAcknowledged or onSyncResultRequested on it, the delegate calls
 * the matching raise_ method on the owning wrapper, which invokes the handlers attached to
 * OnResultAcknowledged or OnSyncResultRequested. Dispose cleans and drops the source and the
 * delegate reference, and disposing the delegate object cuts its link to the wrapper so later
 * callbacks are dropped.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Wraps an Ixvalin.IUpgradeStatusController, forwarding requests to it and turning its callbacks
    /// into the OnResultAcknowledged and OnSyncResultRequested events.
    /// </summary>
    public class UpgradeStatusController : IUpgradeStatusController, IDisposable
    {
        /// <summary>
        /// A null source is accepted; requests are then ignored and no callbacks can arrive through
        /// it, so neither event fires.
        /// </summary>
        public UpgradeStatusController(Ixvalin.IUpgradeStatusController source)
        {
            m_source = source;
            var @delegate = new UpgradeStatusControllerDelegate(this);
            m_delegate = @delegate;
            if (m_source != null)
                m_source.setDelegate(@delegate);
            // GC.KeepAlive keeps the wrapper reachable until this point, so it cannot be collected
            // while a call on it is still running.
            GC.KeepAlive(this);
        }

        public UpgradeStatusController()
        {
            m_source = CreateTargetInstance();
            var @delegate = new UpgradeStatusControllerDelegate(this);
            m_delegate = @delegate;
            if (m_source != null)
                m_source.setDelegate(@delegate);
            GC.KeepAlive(this);
        }

        public virtual event IUpgradeStatusController.OnResultAcknowledgedDelegate OnResultAcknowledged
        {
            // Synchronized locks on the wrapper instance, so concurrent add and remove calls
            // cannot lose a handler while combining. For example, adding A then B gives the
            // invocation list A, B, and removing A later leaves only B.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onResultAcknowledged = (IUpgradeStatusController.OnResultAcknowledgedDelegate)Delegate.Combine(m_onResultAcknowledged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onResultAcknowledged = (IUpgradeStatusController.OnResultAcknowledgedDelegate)Delegate.Remove(m_onResultAcknowledged, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_OnResultAcknowledged([MarshalAs(UnmanagedType.U1)] bool res, [MarshalAs(UnmanagedType.U1)] bool isFirmware)
        {
            // Copying the field to a local means a handler removed on another thread between the
            // null check and the call cannot turn the call into a null invocation. Handlers run
            // synchronously on whatever thread delivered the callback.
            IUpgradeStatusController.OnResultAcknowledgedDelegate @delegate = m_onResultAcknowledged;
            if (@delegate != null)
                @delegate(res, isFirmware);
        }

        public virtual event IUpgradeStatusController.OnSyncResultRequestedDelegate OnSyncResultRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onSyncResultRequested = (IUpgradeStatusController.OnSyncResultRequestedDelegate)Delegate.Combine(m_onSyncResultRequested, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onSyncResultRequested = (IUpgradeStatusController.OnSyncResultRequestedDelegate)Delegate.Remove(m_onSyncResultRequested, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_OnSyncResultRequested()
        {
            // The same local copy guards against concurrent removal; with no handlers attached,
            // the request is dropped here.
            IUpgradeStatusController.OnSyncResultRequestedDelegate @delegate = m_onSyncResultRequested;
            if (@delegate != null)
                @delegate();
        }

        public virtual void initialize()
        {
            if (m_source != null)
                m_source.initialize();
            GC.KeepAlive(this);
        }

        public virtual void clean()
        {
            if (m_source != null)
                m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes the caller's delegate straight to the source, bypassing the wrapper's own
        /// delegate object, so callbacks the source sends to that object do not go through
        /// OnResultAcknowledged or OnSyncResultRequested.
        /// </summary>
        public virtual void setDelegate(Ixvalin.IUpgradeStatusControllerDelegate @delegate)
        {
            if (m_source != null)
                m_source.setDelegate(@delegate);
            GC.KeepAlive(this);
        }

        public virtual void syncUpgradeResult([MarshalAs(UnmanagedType.U1)] bool success, [MarshalAs(UnmanagedType.U1)] bool isFirmware)
        {
            // With no source the result is ignored.
            if (m_source != null)
                m_source.syncUpgradeResult(success, isFirmware);
            GC.KeepAlive(this);
        }

        private Ixvalin.IUpgradeStatusController CreateTargetInstance()
        {
            var retVal = IControllerFactory.getInstance().createUpgradeStatusController();
            GC.KeepAlive(this);
            return retVal;
        }

        private class UpgradeStatusControllerDelegate : IUpgradeStatusControllerDelegate, IDisposable
        {
            private UpgradeStatusController m_controller;
            public UpgradeStatusControllerDelegate(UpgradeStatusController controller)
            {
                m_controller = controller;
            }

            public virtual void onResultAcknowledged([MarshalAs(UnmanagedType.U1)] bool res, [MarshalAs(UnmanagedType.U1)] bool isFirmware)
            {
                // Reading m_controller once into a local prevents a concurrent Dispose, which
                // nulls the field, from causing a null call between the check and the raise.
                var @controller = m_controller;
                if (@controller != null)
                    @controller.raise_OnResultAcknowledged(res, isFirmware);
                GC.KeepAlive(this);
            }

            public virtual void onSyncResultRequested()
            {
                var @controller = m_controller;
                if (@controller != null)
                    @controller.raise_OnSyncResultRequested();
                GC.KeepAlive(this);
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // After this, callbacks from the source still reach this object but are no
                    // longer passed on to the wrapper's events.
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

        private IUpgradeStatusController.OnResultAcknowledgedDelegate m_onResultAcknowledged;

        private IUpgradeStatusController.OnSyncResultRequestedDelegate m_onSyncResultRequested;
        /// <summary>
        /// Drops the wrapper's reference to its delegate object without disposing it, then cleans
        /// and releases the source; nulling m_source makes a repeated Dispose skip clean.
        /// </summary>
        private void ReleaseSource()
        {
            m_delegate = null;
            if (m_source != null)
            {
                m_source.clean();
                m_source = null;
            }
        }

        /// <summary>
        /// Only the disposing path releases anything; a call with false leaves the source and
        /// delegate untouched.
        /// </summary>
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

        /// <summary>
        /// Keeps the delegate object registered with the source referenced by the wrapper until
        /// ReleaseSource clears it.
        /// </summary>
        private UpgradeStatusControllerDelegate m_delegate;

        private Ixvalin.IUpgradeStatusController m_source;
    }
}
