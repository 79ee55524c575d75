/*
 * Wraps an IApplicationController source behind the same interface and turns the source's
 * callbacks into .NET events. Calls flow outward: each public method reads m_source and forwards
 * to it, and returns null, false or 0 when there is none. Notifications flow back through the
 * private ApplicationControllerDelegate that the constructor registers with the source. Its
 * callbacks call the wrapper's protected raise_ methods, which invoke whatever handlers were added
 * to the four events. Dispose cleans and drops the source, after which forwarding calls are no-ops
 * and getters return only the fixed defaults.
 */
using Ixvalin;

namespace Ixvalin.Controllers
{
    public class ApplicationController : Ixvalin.IApplicationController, System.IDisposable
    {
        /// <summary>
        /// Handler chains behind the four events; each is null until a handler is added and goes
        /// back to null when the last one is removed.
        /// </summary>
        private Ixvalin.Controllers.IApplicationController.OnATDataUpdatedDelegate m_OnATDataUpdated;
        private Ixvalin.Controllers.IApplicationController.OnConnectionChangedDelegate m_OnConnectionChanged;
        private Ixvalin.Controllers.IApplicationController.OnAppVersionUpdatedDelegate m_OnAppVersionUpdated;
        private Ixvalin.Controllers.IApplicationController.OnPartnerConnectStatusUpdatedDelegate m_OnPartnerConnectStatusUpdated;
        /// <summary>
        /// Callback object registered with the source at construction; it relays source
        /// notifications into the raise_ methods below.
        /// </summary>
        private ApplicationControllerDelegate m_delegate;
        /// <summary>
        /// Wrapped implementation; null if none was given or after Dispose.
        /// </summary>
        private Ixvalin.IApplicationController m_source;

        /// <summary>
        /// Accepts any source, including null. With null the wrapper still builds its delegate but
        /// never registers it, so the events receive nothing from a source.
        /// </summary>
        public ApplicationController(Ixvalin.IApplicationController source)
        {
            m_source = source;
            {
                // The delegate must exist before setDelegate so the source gets a callback object
                // already bound to this wrapper.
                m_delegate = new ApplicationControllerDelegate(this);
                Ixvalin.IApplicationController applicationController = m_source;
                if (applicationController != null)
                {
                    applicationController.setDelegate(m_delegate);
                }
                // GC.KeepAlive keeps this wrapper reachable until registration has returned, so it
                // cannot be collected mid-call.
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Takes its source from the controller factory singleton; the rest matches the other
        /// constructor.
        /// </summary>
        public ApplicationController()
        {
            m_source = CreateTargetInstance();
            {
                m_delegate = new ApplicationControllerDelegate(this);
                Ixvalin.IApplicationController applicationController = m_source;
                if (applicationController != null)
                {
                    applicationController.setDelegate(m_delegate);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Dispose-time teardown: drops the delegate reference, cleans the source and then clears
        /// m_source. A second call finds m_source null and does nothing more. Event handler fields
        /// are not cleared here.
        /// </summary>
        private void clean_lambda()
        {
            m_delegate = null;
            Ixvalin.IApplicationController source = m_source;
            if (source != null)
            {
                source.clean();
                m_source = null;
            }
        }

        public virtual event Ixvalin.Controllers.IApplicationController.OnATDataUpdatedDelegate OnATDataUpdated
        {
            // Synchronized locks on this instance, so concurrent add and remove calls on the same
            // wrapper cannot lose each other's Combine or Remove result.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine with a null current value returns the new handler itself, so
                // the first subscriber needs no special case.
                m_OnATDataUpdated = (Ixvalin.Controllers.IApplicationController.OnATDataUpdatedDelegate)System.Delegate.Combine(m_OnATDataUpdated, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that was never added leaves the chain unchanged; removing the
                // last one sets the field back to null.
                m_OnATDataUpdated = (Ixvalin.Controllers.IApplicationController.OnATDataUpdatedDelegate)System.Delegate.Remove(m_OnATDataUpdated, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Called by the nested delegate when the source reports new data; host and params pass
        /// through untouched.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnATDataUpdated(System.String host, System.Collections.Generic.Dictionary<System.String, System.String> @params)
        {
            // Copying the field into a local means that a handler removed on another thread
            // between the check and the call cannot make the invocation hit null.
            Ixvalin.Controllers.IApplicationController.OnATDataUpdatedDelegate handler = m_OnATDataUpdated;
            if (handler != null)
            {
                handler(host, @params);
            }
        }

        public virtual event Ixvalin.Controllers.IApplicationController.OnConnectionChangedDelegate OnConnectionChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnConnectionChanged = (Ixvalin.Controllers.IApplicationController.OnConnectionChangedDelegate)System.Delegate.Combine(m_OnConnectionChanged, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnConnectionChanged = (Ixvalin.Controllers.IApplicationController.OnConnectionChangedDelegate)System.Delegate.Remove(m_OnConnectionChanged, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Raises OnConnectionChanged with the flag and address the source reported; the flag
        /// crosses as a one-byte boolean because of the U1 marshalling attribute.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnConnectionChanged([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean connected, System.String ipAddress)
        {
            Ixvalin.Controllers.IApplicationController.OnConnectionChangedDelegate handler = m_OnConnectionChanged;
            if (handler != null)
            {
                handler(connected, ipAddress);
            }
        }

        public virtual event Ixvalin.Controllers.IApplicationController.OnAppVersionUpdatedDelegate OnAppVersionUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnAppVersionUpdated = (Ixvalin.Controllers.IApplicationController.OnAppVersionUpdatedDelegate)System.Delegate.Combine(m_OnAppVersionUpdated, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnAppVersionUpdated = (Ixvalin.Controllers.IApplicationController.OnAppVersionUpdatedDelegate)System.Delegate.Remove(m_OnAppVersionUpdated, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Passes no values to subscribers; the notification itself is the whole payload.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnAppVersionUpdated()
        {
            Ixvalin.Controllers.IApplicationController.OnAppVersionUpdatedDelegate handler = m_OnAppVersionUpdated;
            if (handler != null)
            {
                handler();
            }
        }

        public virtual event Ixvalin.Controllers.IApplicationController.OnPartnerConnectStatusUpdatedDelegate OnPartnerConnectStatusUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnPartnerConnectStatusUpdated = (Ixvalin.Controllers.IApplicationController.OnPartnerConnectStatusUpdatedDelegate)System.Delegate.Combine(m_OnPartnerConnectStatusUpdated, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnPartnerConnectStatusUpdated = (Ixvalin.Controllers.IApplicationController.OnPartnerConnectStatusUpdatedDelegate)System.Delegate.Remove(m_OnPartnerConnectStatusUpdated, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnPartnerConnectStatusUpdated([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean connected)
        {
            Ixvalin.Controllers.IApplicationController.OnPartnerConnectStatusUpdatedDelegate handler = m_OnPartnerConnectStatusUpdated;
            if (handler != null)
            {
                handler(connected);
            }
        }

        /// <summary>
        /// Forwarded to the source; without one, initialization is skipped silently.
        /// </summary>
        public virtual void initialize()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    source.initialize();
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwards clean but keeps m_source, unlike Dispose, so later calls still reach the same
        /// source.
        /// </summary>
        public virtual void clean()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    source.clean();
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Returns the source's value, or null once no source is present, so callers must handle
        /// null.
        /// </summary>
        public virtual System.String getRedirectUri()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.String result = source.getRedirectUri();
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return null;
        }

        /// <summary>
        /// Hands the caller's delegate to the source directly; m_delegate keeps referring to the
        /// one registered at construction.
        /// </summary>
        public virtual void setDelegate(Ixvalin.IApplicationControllerDelegate @delegate)
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    source.setDelegate(@delegate);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The request URI is forwarded as is and the source's reply is returned; without a source
        /// the reply is null.
        /// </summary>
        public virtual System.String handleATEventRequest(System.String uri)
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.String result = source.handleATEventRequest(uri);
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return null;
        }

        /// <summary>
        /// defaultValue is interpreted only by the source; without one the method returns null
        /// rather than the supplied default.
        /// </summary>
        public virtual System.String getATMockDataByKey(System.String key, System.String defaultValue)
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.String result = source.getATMockDataByKey(key, defaultValue);
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return null;
        }

        /// <summary>
        /// Without a source the result is false even when defaultValue is true, because the
        /// fallback below ignores the argument.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean getBoolATMockDataByKey(System.String key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean defaultValue)
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.Boolean result = source.getBoolATMockDataByKey(key, defaultValue);
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return false;
        }

        /// <summary>
        /// Example: after Dispose, getIntATMockDataByKey(key, 5) returns 0, not 5, since the
        /// fallback is a fixed 0 and defaultValue reaches only the source.
        /// </summary>
        public virtual System.Int32 getIntATMockDataByKey(System.String key, System.Int32 defaultValue)
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.Int32 result = source.getIntATMockDataByKey(key, defaultValue);
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return 0;
        }

        /// <summary>
        /// The provider object is passed to the source as is; the wrapper keeps no reference to it.
        /// </summary>
        public virtual void setHttpServerProvider(Ixvalin.IAtHttpServerProvider provider)
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    source.setHttpServerProvider(provider);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The parameter dictionary is passed by reference to the source; nothing is copied or
        /// validated here.
        /// </summary>
        public virtual void pushATMockEvent(System.Collections.Generic.Dictionary<System.String, System.String> @params)
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    source.pushATMockEvent(@params);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Same forwarding as pushATMockEvent; the call is dropped when there is no source.
        /// </summary>
        public virtual void replyATMockRequest(System.Collections.Generic.Dictionary<System.String, System.String> @params)
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    source.replyATMockRequest(@params);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Reports false when there is no source, which a caller cannot tell apart from a
        /// disconnected state.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean getConnectionStatus()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.Boolean result = source.getConnectionStatus();
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return false;
        }

        /// <summary>
        /// Address string comes from the source; null once the source is gone.
        /// </summary>
        public virtual System.String getIPAddress()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.String result = source.getIPAddress();
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return null;
        }

        /// <summary>
        /// Null without a source, as with the other string getters.
        /// </summary>
        public virtual System.String getUserAgent()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.String result = source.getUserAgent();
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return null;
        }

        public virtual System.String getHostAppVersion()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.String result = source.getHostAppVersion();
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return null;
        }

        public virtual System.String getControllerAppVersion()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.String result = source.getControllerAppVersion();
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return null;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean getPartnerConnectStatus()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.Boolean result = source.getPartnerConnectStatus();
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return false;
        }

        /// <summary>
        /// False without a source, the same fallback as the other bool getters.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean getNetworkStatus()
        {
            {
                Ixvalin.IApplicationController source = m_source;
                if (source != null)
                {
                    System.Boolean result = source.getNetworkStatus();
                    System.GC.KeepAlive(this);
                    return result;
                }
                System.GC.KeepAlive(this);
            }
            return false;
        }

        /// <summary>
        /// Asks the factory singleton for a new controller; KeepAlive holds the wrapper reachable
        /// until the factory call has returned.
        /// </summary>
        private Ixvalin.IApplicationController CreateTargetInstance()
        {
            Ixvalin.IApplicationController result = Ixvalin.IControllerFactory.getInstance().createApplicationController();
            System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// With disposing false nothing happens; only the explicit Dispose path cleans the source.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
            {
                clean_lambda();
            }
        }

        /// <summary>
        /// SuppressFinalize comes after the teardown, so the object is marked finished only once
        /// clean_lambda has run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Bridge from source callbacks to wrapper events. Each callback reads the back-reference
        /// once and, when it is present, calls the matching protected raise_ method, which a nested
        /// class is allowed to reach.
        /// </summary>
        private class ApplicationControllerDelegate : Ixvalin.IApplicationControllerDelegate, System.IDisposable
        {
            private Controllers.ApplicationController m_controller;

            public ApplicationControllerDelegate(Controllers.ApplicationController controller)
            {
                m_controller = controller;
            }

            /// <summary>
            /// Reading m_controller into a local keeps the null check and the call on the same
            /// reference even if Dispose clears the field meanwhile.
            /// </summary>
            public virtual void onATDataUpdated(System.String host, System.Collections.Generic.Dictionary<System.String, System.String> @params)
            {
                {
                    Controllers.ApplicationController controller = m_controller;
                    if (controller != null)
                    {
                        controller.raise_OnATDataUpdated(host, @params);
                    }
                    System.GC.KeepAlive(this);
                }
            }

            public virtual void onConnectionChanged([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean connected, System.String ipAddress)
            {
                {
                    Controllers.ApplicationController controller = m_controller;
                    if (controller != null)
                    {
                        controller.raise_OnConnectionChanged(connected, ipAddress);
                    }
                    System.GC.KeepAlive(this);
                }
            }

            public virtual void onAppVersionUpdated()
            {
                {
                    Controllers.ApplicationController controller = m_controller;
                    if (controller != null)
                    {
                        controller.raise_OnAppVersionUpdated();
                    }
                    System.GC.KeepAlive(this);
                }
            }

            public virtual void onPartnerConnectStatusUpdated([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean connected)
            {
                {
                    Controllers.ApplicationController controller = m_controller;
                    if (controller != null)
                    {
                        controller.raise_OnPartnerConnectStatusUpdated(connected);
                    }
                    System.GC.KeepAlive(this);
                }
            }

            /// <summary>
            /// Clearing the back-reference turns every later callback from the source into a no-op.
            /// </summary>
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
