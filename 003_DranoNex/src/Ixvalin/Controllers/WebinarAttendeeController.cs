/*
 * Wraps an Ixvalin.IWebinarAttendeeController source object, either passed in or obtained from
 * IControllerFactory, and exposes the same operations plus .NET events. Outbound calls such as
 * joinWebinarByUrl or getWebinarStatus read m_source into a local and forward to it. When no
 * source is held, they return a fixed default instead. Inbound notifications go the other way: the
 * constructor registers a private WebinarAttendeeControllerDelegate with the source, each of its
 * callbacks calls the matching raise_ method, and that method invokes the handlers attached to the
 * event. Disposing calls clean on the source and drops both m_source and m_delegate, after which
 * every forwarding method falls back to its default.
 */
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Implements IWebinarAttendeeController so it can stand where that interface is expected, and
    /// IDisposable so the source can be released through Dispose.
    /// </summary>
    public class WebinarAttendeeController: IWebinarAttendeeController, System.IDisposable
    {
        /// <summary>
        /// Wraps an existing source instead of creating one. A null source is accepted: no callback
        /// object is registered, and every call then returns its default.
        /// </summary>
        public WebinarAttendeeController(Ixvalin.IWebinarAttendeeController source)
        {
            // m_source and m_delegate are both assigned before setDelegate is called, so any
            // callback that arrives during or after registration finds the wrapper's fields
            // already set.
            m_source = source;
            Ixvalin.IWebinarAttendeeController target = m_source;
            // The callback object holds a back reference to this wrapper; its methods turn source
            // notifications into raise_ calls.
            WebinarAttendeeControllerDelegate controllerDelegate = new WebinarAttendeeControllerDelegate(this);
            m_delegate = controllerDelegate;
            // Registration is skipped when the target is null. Nothing else in this class assigns
            // m_source, so the events stay silent for the life of such an instance.
            if (target != null) target.setDelegate(controllerDelegate);
            // KeepAlive keeps this wrapper reachable until the end of the constructor, so the
            // garbage collector cannot treat it as dead while the calls above still use values
            // read from it; most methods below end with the same call.
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets a new source from the factory through CreateTargetInstance, then registers the
        /// callback object exactly as the other constructor does; if the factory yields null, the
        /// wrapper behaves as if constructed with a null source.
        /// </summary>
        public WebinarAttendeeController()
        {
            m_source = CreateTargetInstance();
            Ixvalin.IWebinarAttendeeController target = m_source;
            WebinarAttendeeControllerDelegate controllerDelegate = new WebinarAttendeeControllerDelegate(this);
            m_delegate = controllerDelegate;
            if (target != null) target.setDelegate(controllerDelegate);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Receives notifications from the source and relays each one to the owning wrapper's
        /// raise_ method with the same arguments, in the same order. Disposing it cuts the link to
        /// the wrapper.
        /// </summary>
        private class WebinarAttendeeControllerDelegate: IWebinarAttendeeControllerDelegate, System.IDisposable
        {
            /// <summary>
            /// Stores the back reference; a null controller is allowed and makes every callback a
            /// no-op.
            /// </summary>
            public WebinarAttendeeControllerDelegate(WebinarAttendeeController controller)
            {
                m_controller = controller;
            }

            public virtual void onWebinarErrorCodeUpdated(WebinarCode code)
            {
                // The field is copied to a local before the null check so that a Dispose on
                // another thread, which sets m_controller to null, cannot cause a
                // NullReferenceException between the check and the call; each callback below uses
                // the same pattern.
                WebinarAttendeeController controller = m_controller;
                // Once m_controller is null the notification is dropped silently, so nothing
                // reports that a callback arrived after disposal.
                if (controller != null) controller.raise_OnWebinarErrorCodeUpdated(code);
                System.GC.KeepAlive(this);
            }

            public virtual void onWebinarStatusUpdated(WebinarStatus status)
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnWebinarStatusUpdated(status);
                System.GC.KeepAlive(this);
            }

            public virtual void onWebinarMeetingInfoUpdated(WebinarMeetingInfo info)
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnWebinarMeetingInfoUpdated(info);
                System.GC.KeepAlive(this);
            }

            /// <summary>
            /// MarshalAs(UnmanagedType.U1) makes the bool travel as a single byte when this method
            /// is called across an interop boundary; the same attribute is on every bool parameter
            /// and bool return value in this file.
            /// </summary>
            public virtual void onWebinarUrlAuthCodeUpdated(string url, [MarshalAs(UnmanagedType.U1)] bool isRejoin)
            {
                WebinarAttendeeController controller = m_controller;
                // Both arguments are passed through unchanged, the URL first and the rejoin flag
                // second.
                if (controller != null) controller.raise_OnWebinarUrlAuthCodeUpdated(url, isRejoin);
                System.GC.KeepAlive(this);
            }

            public virtual void onPreJoinAttendee(string attendeeUrl)
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnPreJoinAttendee(attendeeUrl);
                System.GC.KeepAlive(this);
            }

            public virtual void onLeaveFromController()
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnLeaveFromController();
                System.GC.KeepAlive(this);
            }

            public virtual void onRecoverStatusUpdated([MarshalAs(UnmanagedType.U1)] bool isNeed)
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnRecoverStatusUpdated(isNeed);
                System.GC.KeepAlive(this);
            }

            public virtual void onHideBanner()
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnHideBanner();
                System.GC.KeepAlive(this);
            }

            public virtual void onForceJoinAsAttendee()
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnForceJoinAsAttendee();
                System.GC.KeepAlive(this);
            }

            public virtual void onJoinWithEmailUpdated(string email)
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnJoinWithEmailUpdated(email);
                System.GC.KeepAlive(this);
            }

            public virtual void onAutoRejoinFailed()
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnAutoRejoinFailed();
                System.GC.KeepAlive(this);
            }

            public virtual void onRequestJoinAttendee(string meetingLink, string meetingTitle)
            {
                WebinarAttendeeController controller = m_controller;
                // meetingLink and meetingTitle keep their order when passed on to the
                // OnRequestJoinAttendee handlers.
                if (controller != null) controller.raise_OnRequestJoinAttendee(meetingLink, meetingTitle);
                System.GC.KeepAlive(this);
            }

            public virtual void onRecordingStateUpdated(IxvalinEWebinarRecordingState recordingState)
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnRecordingStateUpdated(recordingState);
                System.GC.KeepAlive(this);
            }

            public virtual void onRecordingAvailableUpdated([MarshalAs(UnmanagedType.U1)] bool isAvailable)
            {
                WebinarAttendeeController controller = m_controller;
                if (controller != null) controller.raise_OnRecordingAvailableUpdated(isAvailable);
                System.GC.KeepAlive(this);
            }

            /// <summary>
            /// Only the disposing path does work: it clears the back reference so later callbacks
            /// from the source stop reaching the wrapper. With disposing false nothing is touched.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    m_controller = null;
                }
            }

            /// <summary>
            /// Runs the managed cleanup, then tells the runtime that this object needs no
            /// finalization.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
                System.GC.KeepAlive(this);
            }

            /// <summary>
            /// Back reference to the owning wrapper; it is null after Dispose, which turns every
            /// relay method into a no-op.
            /// </summary>
            private WebinarAttendeeController m_controller;
        }

        /// <summary>
        /// Custom add and remove accessors keep handlers in a private field that the raise_ method
        /// can read; each event below follows this same shape.
        /// </summary>
        public virtual event IWebinarAttendeeController.OnWebinarErrorCodeUpdatedDelegate OnWebinarErrorCodeUpdated
        {
            add
            {
                // Subscribing and unsubscribing lock on the wrapper itself, so concurrent += and
                // -= cannot lose an update. Both are read-combine-write sequences on the same
                // field.
                lock (this)
                {
                    // Delegate combination appends, so adding the same handler twice makes it run
                    // twice per notification. For example, after h, h and g are added the list is
                    // h, h, g, and one removal of h leaves h, g.
                    m_onWebinarErrorCodeUpdated += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    // Removing a handler that was never added leaves the list unchanged. Removing
                    // the last one sets the field back to null, which the raise_ method treats as
                    // no subscribers.
                    m_onWebinarErrorCodeUpdated -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// SpecialName sets the metadata flag used for compiler-recognized member names such as
        /// event accessors. In this file the method is called only from the nested callback object,
        /// and because it is protected virtual a subclass can override it to intercept the
        /// notification.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnWebinarErrorCodeUpdated(WebinarCode code)
        {
            // Raising reads the field once without taking the lock. Delegate instances are
            // immutable, so the snapshot stays valid even if a handler is added or removed at the
            // same moment; a handler removed just after the read can still get this one
            // notification.
            IWebinarAttendeeController.OnWebinarErrorCodeUpdatedDelegate evt = m_onWebinarErrorCodeUpdated;
            // Handlers run synchronously on the thread that made the callback. An exception from
            // one handler stops the remaining handlers in the list and propagates back through the
            // callback object to its caller.
            if (evt != null) evt(code);
        }

        public virtual event IWebinarAttendeeController.OnWebinarStatusUpdatedDelegate OnWebinarStatusUpdated
        {
            add
            {
                lock (this)
                {
                    m_onWebinarStatusUpdated += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onWebinarStatusUpdated -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnWebinarStatusUpdated(WebinarStatus status)
        {
            IWebinarAttendeeController.OnWebinarStatusUpdatedDelegate evt = m_onWebinarStatusUpdated;
            if (evt != null) evt(status);
        }

        public virtual event IWebinarAttendeeController.OnWebinarMeetingInfoUpdatedDelegate OnWebinarMeetingInfoUpdated
        {
            add
            {
                lock (this)
                {
                    m_onWebinarMeetingInfoUpdated += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onWebinarMeetingInfoUpdated -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnWebinarMeetingInfoUpdated(WebinarMeetingInfo info)
        {
            IWebinarAttendeeController.OnWebinarMeetingInfoUpdatedDelegate evt = m_onWebinarMeetingInfoUpdated;
            if (evt != null) evt(info);
        }

        public virtual event IWebinarAttendeeController.OnWebinarUrlAuthCodeUpdatedDelegate OnWebinarUrlAuthCodeUpdated
        {
            add
            {
                lock (this)
                {
                    m_onWebinarUrlAuthCodeUpdated += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onWebinarUrlAuthCodeUpdated -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnWebinarUrlAuthCodeUpdated(string url, [MarshalAs(UnmanagedType.U1)] bool isRejoin)
        {
            IWebinarAttendeeController.OnWebinarUrlAuthCodeUpdatedDelegate evt = m_onWebinarUrlAuthCodeUpdated;
            if (evt != null) evt(url, isRejoin);
        }

        public virtual event IWebinarAttendeeController.OnPreJoinAttendeeDelegate OnPreJoinAttendee
        {
            add
            {
                lock (this)
                {
                    m_onPreJoinAttendee += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onPreJoinAttendee -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnPreJoinAttendee(string attendeeUrl)
        {
            IWebinarAttendeeController.OnPreJoinAttendeeDelegate evt = m_onPreJoinAttendee;
            if (evt != null) evt(attendeeUrl);
        }

        public virtual event IWebinarAttendeeController.OnLeaveFromControllerDelegate OnLeaveFromController
        {
            add
            {
                lock (this)
                {
                    m_onLeaveFromController += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onLeaveFromController -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnLeaveFromController()
        {
            IWebinarAttendeeController.OnLeaveFromControllerDelegate evt = m_onLeaveFromController;
            // Parameterless events still leave the field null when nobody subscribes, so the null
            // check is needed here as well.
            if (evt != null) evt();
        }

        public virtual event IWebinarAttendeeController.OnRecoverStatusUpdatedDelegate OnRecoverStatusUpdated
        {
            add
            {
                lock (this)
                {
                    m_onRecoverStatusUpdated += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onRecoverStatusUpdated -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnRecoverStatusUpdated([MarshalAs(UnmanagedType.U1)] bool isNeed)
        {
            IWebinarAttendeeController.OnRecoverStatusUpdatedDelegate evt = m_onRecoverStatusUpdated;
            if (evt != null) evt(isNeed);
        }

        public virtual event IWebinarAttendeeController.OnHideBannerDelegate OnHideBanner
        {
            add
            {
                lock (this)
                {
                    m_onHideBanner += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onHideBanner -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnHideBanner()
        {
            IWebinarAttendeeController.OnHideBannerDelegate evt = m_onHideBanner;
            if (evt != null) evt();
        }

        public virtual event IWebinarAttendeeController.OnForceJoinAsAttendeeDelegate OnForceJoinAsAttendee
        {
            add
            {
                lock (this)
                {
                    m_onForceJoinAsAttendee += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onForceJoinAsAttendee -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnForceJoinAsAttendee()
        {
            IWebinarAttendeeController.OnForceJoinAsAttendeeDelegate evt = m_onForceJoinAsAttendee;
            if (evt != null) evt();
        }

        public virtual event IWebinarAttendeeController.OnJoinWithEmailUpdatedDelegate OnJoinWithEmailUpdated
        {
            add
            {
                lock (this)
                {
                    m_onJoinWithEmailUpdated += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onJoinWithEmailUpdated -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnJoinWithEmailUpdated(string email)
        {
            IWebinarAttendeeController.OnJoinWithEmailUpdatedDelegate evt = m_onJoinWithEmailUpdated;
            if (evt != null) evt(email);
        }

        public virtual event IWebinarAttendeeController.OnAutoRejoinFailedDelegate OnAutoRejoinFailed
        {
            add
            {
                lock (this)
                {
                    m_onAutoRejoinFailed += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onAutoRejoinFailed -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnAutoRejoinFailed()
        {
            IWebinarAttendeeController.OnAutoRejoinFailedDelegate evt = m_onAutoRejoinFailed;
            if (evt != null) evt();
        }

        public virtual event IWebinarAttendeeController.OnRequestJoinAttendeeDelegate OnRequestJoinAttendee
        {
            add
            {
                lock (this)
                {
                    m_onRequestJoinAttendee += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onRequestJoinAttendee -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnRequestJoinAttendee(string meetingLink, string meetingTitle)
        {
            IWebinarAttendeeController.OnRequestJoinAttendeeDelegate evt = m_onRequestJoinAttendee;
            if (evt != null) evt(meetingLink, meetingTitle);
        }

        /// <summary>
        /// The recording state is passed straight through and no copy is kept, so getRecordingState
        /// still asks the source.
        /// </summary>
        public virtual event IWebinarAttendeeController.OnRecordingStateUpdatedDelegate OnRecordingStateUpdated
        {
            add
            {
                lock (this)
                {
                    m_onRecordingStateUpdated += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onRecordingStateUpdated -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnRecordingStateUpdated(IxvalinEWebinarRecordingState recordingState)
        {
            IWebinarAttendeeController.OnRecordingStateUpdatedDelegate evt = m_onRecordingStateUpdated;
            if (evt != null) evt(recordingState);
        }

        /// <summary>
        /// This class has no getter for recording availability, so handlers of this event are the
        /// only way the flag reaches callers of the wrapper.
        /// </summary>
        public virtual event IWebinarAttendeeController.OnRecordingAvailableUpdatedDelegate OnRecordingAvailableUpdated
        {
            add
            {
                lock (this)
                {
                    m_onRecordingAvailableUpdated += value;
                }

                System.GC.KeepAlive(this);
            }

            remove
            {
                lock (this)
                {
                    m_onRecordingAvailableUpdated -= value;
                }

                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnRecordingAvailableUpdated([MarshalAs(UnmanagedType.U1)] bool isAvailable)
        {
            IWebinarAttendeeController.OnRecordingAvailableUpdatedDelegate evt = m_onRecordingAvailableUpdated;
            if (evt != null) evt(isAvailable);
        }

        /// <summary>
        /// Forwarding methods share one shape: read m_source into a local, call the same-named
        /// method on it when non-null, and otherwise do nothing. The local copy guards against
        /// ReleaseSource nulling the field between the check and the call.
        /// </summary>
        public virtual void initialize()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.initialize();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Calls clean on the source but, unlike Dispose, keeps m_source and m_delegate in place,
        /// so later calls are still forwarded to the same source.
        /// </summary>
        public virtual void clean()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.clean();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes the given delegate to the source unchanged. The constructors register the
        /// internal callback object through this same source method, and the wrapper neither
        /// records the new delegate nor wraps it.
        /// </summary>
        public virtual void setDelegate(IWebinarAttendeeControllerDelegate @delegate)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.setDelegate(@delegate);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// The URL is forwarded as given, null included. With no source the join request is dropped
        /// and no error is reported.
        /// </summary>
        public virtual void joinWebinarByUrl(string url)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.joinWebinarByUrl(url);
            System.GC.KeepAlive(this);
        }

        public virtual void leaveWebinar()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.leaveWebinar();
            System.GC.KeepAlive(this);
        }

        public virtual void setWebinarMeetingInfo(WebinarMeetingInfo info)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.setWebinarMeetingInfo(info);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Getters follow the same shape but return a type-specific default when no source is held,
        /// so callers cannot tell a missing source from a source that returned that default.
        /// </summary>
        public virtual WebinarMeetingInfo getWebinarMeetingInfo()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getWebinarMeetingInfo();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    // Without a source the meeting info is null, so callers must check before
                    // reading its members.
                    return null;
                }
        }

        public virtual void setWebinarStatus(WebinarStatus status)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.setWebinarStatus(status);
            System.GC.KeepAlive(this);
        }

        public virtual WebinarStatus getWebinarStatus()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getWebinarStatus();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    // UNKNOWN is the fallback status when no source is held.
                    return WebinarStatus.UNKNOWN;
                }
        }

        public virtual void setWebinarErrorCode(WebinarCode code)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.setWebinarErrorCode(code);
            System.GC.KeepAlive(this);
        }

        public virtual WebinarCode getWebinarErrorCode()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getWebinarErrorCode();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    // Without a source the error code reads SUCCESS, so a missing source looks
                    // like no error.
                    return WebinarCode.SUCCESS;
                }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsNeedRecover()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getIsNeedRecover();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    // False without a source, so no recovery is signalled.
                    return false;
                }
        }

        public virtual void setClientId(string id)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.setClientId(id);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// The notify and handle methods take no arguments and return nothing; without a source
        /// they are skipped silently.
        /// </summary>
        public virtual void notifyHideBanner()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.notifyHideBanner();
            System.GC.KeepAlive(this);
        }

        public virtual void notifyRejoin()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.notifyRejoin();
            System.GC.KeepAlive(this);
        }

        public virtual void handleAttendeeJoin()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.handleAttendeeJoin();
            System.GC.KeepAlive(this);
        }

        public virtual void handleAttendeeLeave()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.handleAttendeeLeave();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Like getIsJoined, this returns false without a source. Both read state from the source
        /// on each call rather than from any flag kept here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsInWebinarMeeting()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getIsInWebinarMeeting();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return false;
                }
        }

        /// <summary>
        /// Returns the source's duration as an int, or 0 when there is no source.
        /// </summary>
        public virtual int getDuration()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getDuration();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return 0;
                }
        }

        /// <summary>
        /// The provider object is handed to the source as is; the wrapper keeps no reference to it.
        /// </summary>
        public virtual void setTonesetting(IWebinarToneProvider setting)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.setTonesetting(setting);
            System.GC.KeepAlive(this);
        }

        public virtual void setRingtone(IRingtoneProvider provider)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.setRingtone(provider);
            System.GC.KeepAlive(this);
        }

        public virtual void forceJoinAsAttendee()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.forceJoinAsAttendee();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the source's result code. With no source nothing is sent, yet the result is
        /// WebinarIxvalinCode.SUCCESS.
        /// </summary>
        public virtual WebinarIxvalinCode joinWithEmail(string email)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.joinWithEmail(email);
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return WebinarIxvalinCode.SUCCESS;
                }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsJoined()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getIsJoined();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return false;
                }
        }

        /// <summary>
        /// String getters return whatever the source returns, including null or empty strings, and
        /// return null when there is no source.
        /// </summary>
        public virtual string getLastSessionId()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getLastSessionId();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return null;
                }
        }

        public virtual string getHlsPlayAddress()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getHlsPlayAddress();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return null;
                }
        }

        public virtual string getWebinarMeetingId()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getWebinarMeetingId();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return null;
                }
        }

        /// <summary>
        /// Returns the object the source returns, without copying it; null when there is no source.
        /// </summary>
        public virtual IxvalinBrandLobbyInfo getWebinarBrandLobbyInfo()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getWebinarBrandLobbyInfo();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return null;
                }
        }

        public virtual IxvalinXCdnsInfo getWebinarXCdnsInfo()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getWebinarXCdnsInfo();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return null;
                }
        }

        /// <summary>
        /// Both start-time getters pass the source's long through and use 0L when no source is
        /// held; this wrapper does no unit conversion.
        /// </summary>
        public virtual long getLiveStartTime()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getLiveStartTime();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return 0L;
                }
        }

        public virtual long getWebinarStartTime()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getWebinarStartTime();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return 0L;
                }
        }

        /// <summary>
        /// The state comes from the source on each call; values delivered earlier through
        /// OnRecordingStateUpdated are not cached here, and UNKNOWN is returned without a source.
        /// </summary>
        public virtual IxvalinEWebinarRecordingState getRecordingState()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null)
            {
                var ret = source.getRecordingState();
                System.GC.KeepAlive(this);
                return ret;
            }
            else
                {
                    System.GC.KeepAlive(this);
                    return IxvalinEWebinarRecordingState.UNKNOWN;
                }
        }

        /// <summary>
        /// The int is forwarded unchanged with no range check in this wrapper, so zero or negative
        /// values reach the source as given.
        /// </summary>
        public virtual void setEventDelayTime(int time)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.setEventDelayTime(time);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Starting and stopping background music are separate forwards. The wrapper tracks no
        /// playing state, so a stop without a start is still passed to the source.
        /// </summary>
        public virtual void startPlayBgMusic()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.startPlayBgMusic();
            System.GC.KeepAlive(this);
        }

        public virtual void stopPlayBgMusic()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.stopPlayBgMusic();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Despite the get prefix this returns void: it only forwards the call and yields no value
        /// here.
        /// </summary>
        public virtual void getAutoRecordingAvailableStatus()
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.getAutoRecordingAvailableStatus();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// The flag is forwarded as a single-byte bool.
        /// </summary>
        public virtual void updateVideoQuality([MarshalAs(UnmanagedType.U1)] bool isLowQuality)
        {
            Ixvalin.IWebinarAttendeeController source = m_source;
            if (source != null) source.updateVideoQuality(isLowQuality);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds a new source with the shared factory from IControllerFactory.getInstance; only
        /// the parameterless constructor calls it.
        /// </summary>
        private Ixvalin.IWebinarAttendeeController CreateTargetInstance()
        {
            var ret = IControllerFactory.getInstance().createWebinarAttendeeController();
            System.GC.KeepAlive(this);
            return ret;
        }

        /// <summary>
        /// ReleaseSource runs only on the disposing path, so it is reached through Dispose() or an
        /// override that passes true.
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
            // After cleanup has run, SuppressFinalize tells the runtime that no finalizer run is
            // needed for this object.
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Clears m_delegate first, then calls clean on the source and drops it. From then on every
        /// forwarding method finds m_source null and returns its default.
        /// </summary>
        private void ReleaseSource()
        {
            m_delegate = null;
            Ixvalin.IWebinarAttendeeController source = m_source;
            // A second Dispose finds m_source already null and skips clean, so repeated disposal
            // calls clean on the source at most once.
            if (source != null)
            {
                source.clean();
                m_source = null;
            }
        }

        /// <summary>
        /// One backing field per event, each holding the combined handler list, or null when
        /// nothing is subscribed. The accessors write them under lock(this), and the raise_ methods
        /// read them without the lock.
        /// </summary>
        private IWebinarAttendeeController.OnWebinarErrorCodeUpdatedDelegate m_onWebinarErrorCodeUpdated;

        private IWebinarAttendeeController.OnWebinarStatusUpdatedDelegate m_onWebinarStatusUpdated;

        private IWebinarAttendeeController.OnWebinarMeetingInfoUpdatedDelegate m_onWebinarMeetingInfoUpdated;

        private IWebinarAttendeeController.OnWebinarUrlAuthCodeUpdatedDelegate m_onWebinarUrlAuthCodeUpdated;

        private IWebinarAttendeeController.OnPreJoinAttendeeDelegate m_onPreJoinAttendee;

        private IWebinarAttendeeController.OnLeaveFromControllerDelegate m_onLeaveFromController;

        private IWebinarAttendeeController.OnRecoverStatusUpdatedDelegate m_onRecoverStatusUpdated;

        private IWebinarAttendeeController.OnHideBannerDelegate m_onHideBanner;

        private IWebinarAttendeeController.OnForceJoinAsAttendeeDelegate m_onForceJoinAsAttendee;

        private IWebinarAttendeeController.OnJoinWithEmailUpdatedDelegate m_onJoinWithEmailUpdated;

        private IWebinarAttendeeController.OnAutoRejoinFailedDelegate m_onAutoRejoinFailed;

        private IWebinarAttendeeController.OnRequestJoinAttendeeDelegate m_onRequestJoinAttendee;

        private IWebinarAttendeeController.OnRecordingStateUpdatedDelegate m_onRecordingStateUpdated;

        private IWebinarAttendeeController.OnRecordingAvailableUpdatedDelegate m_onRecordingAvailableUpdated;

        /// <summary>
        /// Holds a reference from the wrapper to the callback object registered with the source.
        /// Both constructors set it and ReleaseSource clears it; nothing else in this class reads
        /// it.
        /// </summary>
        private WebinarAttendeeControllerDelegate m_delegate;

        /// <summary>
        /// The wrapped controller. It is null when none was supplied, when the factory returned
        /// none, or after ReleaseSource has run. It is assigned only in the constructors and
        /// cleared only in ReleaseSource.
        /// </summary>
        private Ixvalin.IWebinarAttendeeController m_source;
    }
}
