/*
 * Controls an ultrasonic feature through an underlying controller, forwarding provider, start,
 * stop and state queries. Its state-change and error callbacks are re-raised as .NET events. The
 * controller is injected or created by the controller factory singleton. In either case a private
 * nested delegate holding a back-reference to the wrapper is registered with it in the
 * constructor. That delegate hands each callback to a protected Raise method, which invokes the
 * event only if it has subscribers. Dispose cleans and clears the source, after which calls do
 * nothing and getState reports STOPPED.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

using Ixvalin;
using Ixvalin.Controllers;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Wraps an Ixvalin.IUltrasonicController, forwarding calls and re-raising its state and error
    /// callbacks as events. Calls are no-ops when the source is null.
    /// </summary>
    public class UltrasonicController : IUltrasonicController, IDisposable
    {
        /// <summary>
        /// Nested delegate registered with the source; ReleaseSource nulls this reference.
        /// </summary>
        private UltrasonicControllerDelegate m_delegate;
        private Ixvalin.IUltrasonicController m_source;

        /// <summary>
        /// A null source is accepted: no delegate is registered and the wrapper behaves as a no-op.
        /// </summary>
        public UltrasonicController(Ixvalin.IUltrasonicController source)
        {
            m_source = source;
            UltrasonicControllerDelegate controllerDelegate = new UltrasonicControllerDelegate(this);
            m_delegate = controllerDelegate;
            Ixvalin.IUltrasonicController target = m_source;
            if (target != null)
            {
                target.setDelegate(controllerDelegate);
            }
        }

        public UltrasonicController()
        {
            // A null factory result gives the same inert wrapper as passing null.
            m_source = CreateTargetInstance();
            UltrasonicControllerDelegate controllerDelegate = new UltrasonicControllerDelegate(this);
            m_delegate = controllerDelegate;
            Ixvalin.IUltrasonicController target = m_source;
            if (target != null)
            {
                target.setDelegate(controllerDelegate);
            }
        }

        /// <summary>
        /// Raised from onUltrasonicStateChanged with the state passed through unchanged.
        /// </summary>
        public virtual event IUltrasonicController.OnUltrasonicStateChangedDelegate OnUltrasonicStateChanged;

        public virtual event IUltrasonicController.OnUltrasonicErrorDelegate OnUltrasonicError;

        /// <summary>
        /// clean runs on the source before the field is cleared; repeating Dispose finds null and
        /// skips clean.
        /// </summary>
        private void ReleaseSource()
        {
            m_delegate = null;
            Ixvalin.IUltrasonicController target = m_source;
            if (target != null)
            {
                target.clean();
                m_source = null;
            }
        }

        protected virtual void RaiseUltrasonicStateChanged(EUltrasonicState state)
        {
            OnUltrasonicStateChanged?.Invoke(state);
        }

        /// <summary>
        /// The string parameter named source is callback data passed through to subscribers; it is
        /// unrelated to the m_source field.
        /// </summary>
        protected virtual void RaiseUltrasonicError(string source, EUltrasonicError error)
        {
            OnUltrasonicError?.Invoke(source, error);
        }

        public virtual void initialize()
        {
            m_source?.initialize();
        }

        /// <summary>
        /// Forwards clean without dropping the source, so start and stop still reach it afterwards.
        /// </summary>
        public virtual void clean()
        {
            m_source?.clean();
        }

        /// <summary>
        /// The given delegate goes directly to the source, outside the wrapper's event routing.
        /// </summary>
        public virtual void setDelegate(IUltrasonicControllerDelegate @delegate)
        {
            m_source?.setDelegate(@delegate);
        }

        /// <summary>
        /// The provider is forwarded as is, including null, and ignored without a source.
        /// </summary>
        public virtual void setUltrasonicProvider(UltrasonicProvider provider)
        {
            m_source?.setUltrasonicProvider(provider);
        }

        public virtual void start()
        {
            m_source?.start();
        }

        public virtual void stop()
        {
            m_source?.stop();
        }

        public virtual EUltrasonicState getState()
        {
            Ixvalin.IUltrasonicController target = m_source;
            if (target != null)
            {
                return target.getState();
            }
            // Without a source this reports STOPPED, for example after Dispose even if stop was
            // never called.
            return EUltrasonicState.STOPPED;
        }

        private Ixvalin.IUltrasonicController CreateTargetInstance()
        {
            return IControllerFactory.getInstance().createUltrasonicController();
        }

        /// <summary>
        /// Release work happens only for disposing == true.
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
        /// Forwards each callback to the wrapper's Raise methods while m_controller is set, and
        /// drops them after Detach.
        /// </summary>
        private class UltrasonicControllerDelegate : IUltrasonicControllerDelegate, IDisposable
        {
            private UltrasonicController m_controller;

            public UltrasonicControllerDelegate(UltrasonicController controller)
            {
                m_controller = controller;
            }

            private void Detach()
            {
                m_controller = null;
            }

            public virtual void onUltrasonicStateChanged(EUltrasonicState state)
            {
                m_controller?.RaiseUltrasonicStateChanged(state);
            }

            /// <summary>
            /// Passes both the source string and the error code through unchanged.
            /// </summary>
            public virtual void onUltrasonicError(string source, EUltrasonicError error)
            {
                m_controller?.RaiseUltrasonicError(source, error);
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
