/*
 * Forwards BLE QR join state, the rid and the advertising device id between callers and an
 * underlying controller. Calls and queries go down to the source. Its three callbacks come back up
 * through a private nested delegate and protected Raise methods as .NET events. The source is
 * either injected or created by the controller factory singleton, and either way the nested
 * delegate is registered with it at construction. m_source is the shared state every member
 * checks. Dispose cleans and clears it, after which commands are no-ops, boolean queries return
 * false and string queries return null.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

using Ixvalin;
using Ixvalin.Controllers;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Wraps an Ixvalin.IBleQrController, forwarding calls to it and re-raising its delegate callbacks
    /// as .NET events. Every member tolerates a null source: calls become no-ops and queries return
    /// false or null.
    /// </summary>
    public class BleQrController : IBleQrController, IDisposable
    {
        /// <summary>
        /// Receiver registered with the source at construction; ReleaseSource clears this
        /// reference.
        /// </summary>
        private BleQrControllerDelegate m_delegate;
        private Ixvalin.IBleQrController m_source;

        /// <summary>
        /// A null source is tolerated: registration is skipped and the wrapper stays inert.
        /// </summary>
        public BleQrController(Ixvalin.IBleQrController source)
        {
            m_source = source;
            BleQrControllerDelegate controllerDelegate = new BleQrControllerDelegate(this);
            m_delegate = controllerDelegate;
            // A single read of the field into a local keeps the null check and the call on one
            // reference.
            Ixvalin.IBleQrController target = m_source;
            if (target != null)
            {
                target.setDelegate(controllerDelegate);
            }
        }

        public BleQrController()
        {
            // The factory may yield null, in which case the wrapper degrades exactly as with a
            // null argument.
            m_source = CreateTargetInstance();
            BleQrControllerDelegate controllerDelegate = new BleQrControllerDelegate(this);
            m_delegate = controllerDelegate;
            Ixvalin.IBleQrController target = m_source;
            if (target != null)
            {
                target.setDelegate(controllerDelegate);
            }
        }

        /// <summary>
        /// Carries the rid string from onBleQrRidReady as given, including null.
        /// </summary>
        public virtual event IBleQrController.OnBleQrRidReadyDelegate OnBleQrRidReady;

        public virtual event IBleQrController.OnSmartQrJoinEnabledChangedDelegate OnSmartQrJoinEnabledChanged;

        public virtual event IBleQrController.OnSmartQrJoinFeatureEnabledChangedDelegate OnSmartQrJoinFeatureEnabledChanged;

        /// <summary>
        /// Order is clean on the source first, then clearing the field; a second call sees null and
        /// skips clean.
        /// </summary>
        private void ReleaseSource()
        {
            m_delegate = null;
            Ixvalin.IBleQrController target = m_source;
            if (target != null)
            {
                target.clean();
                m_source = null;
            }
        }

        /// <summary>
        /// Subclasses may override to observe the rid; with no subscribers the null-conditional
        /// Invoke does nothing.
        /// </summary>
        protected virtual void RaiseBleQrRidReady(string rid)
        {
            OnBleQrRidReady?.Invoke(rid);
        }

        protected virtual void RaiseSmartQrJoinEnabledChanged(bool enabled)
        {
            OnSmartQrJoinEnabledChanged?.Invoke(enabled);
        }

        protected virtual void RaiseSmartQrJoinFeatureEnabledChanged(bool enabled)
        {
            OnSmartQrJoinFeatureEnabledChanged?.Invoke(enabled);
        }

        public virtual void initialize()
        {
            m_source?.initialize();
        }

        /// <summary>
        /// Forwards clean but keeps m_source, unlike Dispose, so the wrapper remains usable
        /// afterwards.
        /// </summary>
        public virtual void clean()
        {
            m_source?.clean();
        }

        /// <summary>
        /// The caller's delegate is passed straight to the source, bypassing the wrapper's event
        /// path.
        /// </summary>
        public virtual void setDelegate(IBleQrControllerDelegate @delegate)
        {
            m_source?.setDelegate(@delegate);
        }

        public virtual bool isSmartQrJoinEnabled()
        {
            Ixvalin.IBleQrController target = m_source;
            if (target != null)
            {
                return target.isSmartQrJoinEnabled();
            }
            // No source yields false, the same value as a disabled state.
            return false;
        }

        public virtual void setSmartQrJoinEnabled(bool enabled)
        {
            m_source?.setSmartQrJoinEnabled(enabled);
        }

        public virtual bool isSmartQrJoinFeatureEnabled()
        {
            Ixvalin.IBleQrController target = m_source;
            if (target != null)
            {
                return target.isSmartQrJoinFeatureEnabled();
            }
            return false;
        }

        public virtual string getBleQrRid()
        {
            Ixvalin.IBleQrController target = m_source;
            if (target != null)
            {
                return target.getBleQrRid();
            }
            // null here can mean no source as well as no rid from the source.
            return null;
        }

        public virtual string getAdvertisingDeviceId()
        {
            Ixvalin.IBleQrController target = m_source;
            if (target != null)
            {
                return target.getAdvertisingDeviceId();
            }
            return null;
        }

        /// <summary>
        /// Reports the caller's start result to the source; this is a no-op when the source is
        /// missing.
        /// </summary>
        public virtual void notifySmartQrJoinStartResult(bool success)
        {
            m_source?.notifySmartQrJoinStartResult(success);
        }

        private Ixvalin.IBleQrController CreateTargetInstance()
        {
            return IControllerFactory.getInstance().createBleQrController();
        }

        /// <summary>
        /// Nothing is released unless disposing is true.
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
        /// Routes each source callback to the matching Raise method on the wrapper while the
        /// back-reference is set.
        /// </summary>
        private class BleQrControllerDelegate : IBleQrControllerDelegate, IDisposable
        {
            private BleQrController m_controller;

            public BleQrControllerDelegate(BleQrController controller)
            {
                m_controller = controller;
            }

            /// <summary>
            /// After this, callbacks are dropped instead of raising events on the wrapper.
            /// </summary>
            private void Detach()
            {
                m_controller = null;
            }

            public virtual void onBleQrRidReady(string rid)
            {
                m_controller?.RaiseBleQrRidReady(rid);
            }

            public virtual void onSmartQrJoinEnabledChanged(bool enabled)
            {
                m_controller?.RaiseSmartQrJoinEnabledChanged(enabled);
            }

            public virtual void onSmartQrJoinFeatureEnabledChanged(bool enabled)
            {
                m_controller?.RaiseSmartQrJoinFeatureEnabledChanged(enabled);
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
