/*
 * Forwards tracking-mode calls for a camera id to an underlying controller and registers its own
 * nested delegate object with that controller at construction. The controller is either passed in
 * or obtained from IControllerFactory. Each forwarding method checks the source for null first.
 * With no source, commands are ignored, selection support reads as false and the current mode
 * reads as OFF. Dispose calls clean on the source and drops both references, after which every
 * forwarding call becomes a no-op.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Wraps an Ixvalin.ITrackingModeController and forwards each call to it; every forwarding method
    /// does nothing when the wrapped source is null and returns a fixed default where a value is
    /// expected.
    /// </summary>
    public class TrackingModeController : ITrackingModeController, IDisposable
    {
        /// <summary>
        /// A null source is accepted: the delegate object is still created but nothing is
        /// registered, and the wrapper stays inert.
        /// </summary>
        public TrackingModeController(Ixvalin.ITrackingModeController source)
        {
            m_source = source;
            var @delegate = new TrackingModeControllerDelegate(this);
            m_delegate = @delegate;
            if (m_source != null)
                m_source.setDelegate(@delegate);
            // GC.KeepAlive keeps the wrapper reachable until this point, so it cannot be collected
            // while a call on it is still under way; every method here ends the same way.
            GC.KeepAlive(this);
        }

        public TrackingModeController()
        {
            // If the factory returns null, the wrapper behaves exactly like one built with a null
            // source.
            m_source = CreateTargetInstance();
            var @delegate = new TrackingModeControllerDelegate(this);
            m_delegate = @delegate;
            if (m_source != null)
                m_source.setDelegate(@delegate);
            GC.KeepAlive(this);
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
        /// Passes the caller's delegate straight to the source; the wrapper's own delegate object,
        /// registered at construction, stays referenced in m_delegate but is not handed over again.
        /// </summary>
        public virtual void setDelegate(Ixvalin.ITrackingModeControllerDelegate @delegate)
        {
            if (m_source != null)
                m_source.setDelegate(@delegate);
            GC.KeepAlive(this);
        }

        public virtual void setProvider(Ixvalin.ITrackingModeProvider provider)
        {
            if (m_source != null)
                m_source.setProvider(provider);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool supportSelectTrackingMode(string cameraId)
        {
            if (m_source != null)
            {
                // The result is read into a local so GC.KeepAlive can run after the source call
                // and before returning.
                bool retVal = m_source.supportSelectTrackingMode(cameraId);
                GC.KeepAlive(this);
                return retVal;
            }
            GC.KeepAlive(this);
            return false;
        }

        /// <summary>
        /// With no source the mode reads as ETrackingMode.OFF, whatever cameraId and isTemp are.
        /// </summary>
        public virtual Ixvalin.ETrackingMode getCurrentTrackingMode(string cameraId, [MarshalAs(UnmanagedType.U1)] bool isTemp)
        {
            if (m_source != null)
            {
                Ixvalin.ETrackingMode retVal = m_source.getCurrentTrackingMode(cameraId, isTemp);
                GC.KeepAlive(this);
                return retVal;
            }
            GC.KeepAlive(this);
            return Ixvalin.ETrackingMode.OFF;
        }

        public virtual void updateTrackingModeBySystem(string cameraId, Ixvalin.ETrackingMode mode)
        {
            if (m_source != null)
                m_source.updateTrackingModeBySystem(cameraId, mode);
            GC.KeepAlive(this);
        }

        public virtual void updateAutoFramingStatus(string cameraId, [MarshalAs(UnmanagedType.U1)] bool enable, [MarshalAs(UnmanagedType.U1)] bool isTemp)
        {
            if (m_source != null)
                m_source.updateAutoFramingStatus(cameraId, enable, isTemp);
            GC.KeepAlive(this);
        }

        private Ixvalin.ITrackingModeController CreateTargetInstance()
        {
            var retVal = IControllerFactory.getInstance().createTrackingModeController();
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Holds only a back-reference to the owning controller; Dispose clears it so the delegate
        /// no longer points at the controller.
        /// </summary>
        private class TrackingModeControllerDelegate : ITrackingModeControllerDelegate, IDisposable
        {
            private TrackingModeController m_controller;
            public TrackingModeControllerDelegate(TrackingModeController controller)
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
        /// <summary>
        /// Nulling m_source after clean makes a second Dispose skip clean and sends all later
        /// forwarding calls down their no-source branch.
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
        /// Only the disposing path releases anything; a call with false leaves the source and the
        /// delegate in place.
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
        private TrackingModeControllerDelegate m_delegate;

        private Ixvalin.ITrackingModeController m_source;
    }
}
