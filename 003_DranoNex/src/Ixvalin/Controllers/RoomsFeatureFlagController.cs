/*
 * Adapts a feature-flag controller held in m_source to .NET events, and forwards every query and
 * command to it. Each constructor creates a private bridge object and registers it on the source
 * with setDelegate. The source reports changes through callbacks on that bridge, which calls the
 * matching raise_ method here, and each raise_ method invokes the handlers attached to its event.
 * All shared state is m_source, m_delegate and the four handler fields. After Dispose clears
 * m_source, each query returns its type's default and each command does nothing.
 */
using System;
using System.Collections.Generic;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Wraps a Ixvalin.IRoomsFeatureFlagController and turns its callbacks into .NET events. If the
    /// source is null, queries return the type's default.
    /// </summary>
    public class RoomsFeatureFlagController : IRoomsFeatureFlagController, IDisposable
    {
        /// <summary>
        /// Holds the bridge that the source calls back into. Clearing it in ReleaseSource does not
        /// unregister it from the source.
        /// </summary>
        private RoomsFeatureFlagControllerDelegate m_delegate;
        /// <summary>
        /// Null when a null source was passed, when the factory returned null, or after Dispose.
        /// Every forwarding method checks it first.
        /// </summary>
        private Ixvalin.IRoomsFeatureFlagController m_source;

        /// <summary>
        /// The bridge is built even when source is null, so m_delegate is never null after
        /// construction. Handlers can be attached either way, but with no source they never fire.
        /// </summary>
        public RoomsFeatureFlagController(Ixvalin.IRoomsFeatureFlagController source)
        {
            m_source = source;

            var @delegate = new RoomsFeatureFlagControllerDelegate(this);
            m_delegate = @delegate;
            var roomsFeatureFlagController = m_source;
            if (roomsFeatureFlagController != null)
            {
                roomsFeatureFlagController.setDelegate(@delegate);
            }
        }
        /// <summary>
        /// Gets its source from the factory singleton instead of from a caller; the rest matches
        /// the other constructor.
        /// </summary>
        public RoomsFeatureFlagController()
        {
            m_source = CreateTargetInstance();
            var @delegate = new RoomsFeatureFlagControllerDelegate(this);
            m_delegate = @delegate;
            var roomsFeatureFlagController = m_source;
            if (roomsFeatureFlagController != null)
            {
                roomsFeatureFlagController.setDelegate(@delegate);
            }
        }

        /// <summary>
        /// Only the disposing path releases anything; with false nothing is touched.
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
        /// A second call finds m_source already null and skips clean, so Dispose can run twice
        /// without calling the source's clean again.
        /// </summary>
        private void ReleaseSource()
        {
            this.m_delegate = null;
            var source = m_source;
            if (source != null)
            {
                source.clean();

                // Clearing the reference makes every later call on this wrapper fall back to
                // defaults instead of reaching the cleaned source.
                m_source = null;
            }
        }

        /// <summary>
        /// Both accessors are marked Synchronized, so they lock on this instance and concurrent
        /// subscriptions cannot lose each other's updates.
        /// </summary>
        public virtual event IRoomsFeatureFlagController.OnFeatureToggleChangedDelegate OnFeatureToggleChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine with a null field returns value itself; with handlers A and B
                // already attached, adding C gives the list A, B, C, invoked in that order.
                m_onFeatureToggleChanged = (IRoomsFeatureFlagController.OnFeatureToggleChangedDelegate)Delegate.Combine(m_onFeatureToggleChanged, value);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removing the last handler makes Delegate.Remove return null, which the raise
                // method treats as having no listeners.
                m_onFeatureToggleChanged = (IRoomsFeatureFlagController.OnFeatureToggleChangedDelegate)Delegate.Remove(m_onFeatureToggleChanged, value);
            }
        }

        private IRoomsFeatureFlagController.OnFeatureToggleChangedDelegate m_onFeatureToggleChanged;

        /// <summary>
        /// Called only by the bridge, with the key passed through unchanged. Being virtual, a
        /// subclass can override it to intercept the notification before the handlers run.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnFeatureToggleChanged(
            string key
        )
        {
            // The local copy is read once, so a handler removed on another thread between the
            // check and the call cannot make the invoke fail on null.
            var handler = m_onFeatureToggleChanged;
            if (handler != null)
            {
                handler.Invoke(key);
            }
        }
        /// <summary>
        /// Same synchronized add and remove pattern as OnFeatureToggleChanged, for a notification
        /// that carries no arguments.
        /// </summary>
        public virtual event IRoomsFeatureFlagController.OnExchangedFeatureListDelegate OnExchangedFeatureList
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onExchangedFeatureList = (IRoomsFeatureFlagController.OnExchangedFeatureListDelegate)Delegate.Combine(m_onExchangedFeatureList, value);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onExchangedFeatureList = (IRoomsFeatureFlagController.OnExchangedFeatureListDelegate)Delegate.Remove(m_onExchangedFeatureList, value);
            }
        }

        private IRoomsFeatureFlagController.OnExchangedFeatureListDelegate m_onExchangedFeatureList;

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnExchangedFeatureList(
        )
        {
            var handler = m_onExchangedFeatureList;
            if (handler != null)
            {
                handler.Invoke();
            }
        }
        public virtual event IRoomsFeatureFlagController.OnPublicFeatureFlagReadyDelegate OnPublicFeatureFlagReady
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onPublicFeatureFlagReady = (IRoomsFeatureFlagController.OnPublicFeatureFlagReadyDelegate)Delegate.Combine(m_onPublicFeatureFlagReady, value);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onPublicFeatureFlagReady = (IRoomsFeatureFlagController.OnPublicFeatureFlagReadyDelegate)Delegate.Remove(m_onPublicFeatureFlagReady, value);
            }
        }

        private IRoomsFeatureFlagController.OnPublicFeatureFlagReadyDelegate m_onPublicFeatureFlagReady;

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnPublicFeatureFlagReady(
        )
        {
            var handler = m_onPublicFeatureFlagReady;
            if (handler != null)
            {
                handler.Invoke();
            }
        }
        public virtual event IRoomsFeatureFlagController.OnUserFeatureFlagReadyDelegate OnUserFeatureFlagReady
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onUserFeatureFlagReady = (IRoomsFeatureFlagController.OnUserFeatureFlagReadyDelegate)Delegate.Combine(m_onUserFeatureFlagReady, value);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onUserFeatureFlagReady = (IRoomsFeatureFlagController.OnUserFeatureFlagReadyDelegate)Delegate.Remove(m_onUserFeatureFlagReady, value);
            }
        }

        private IRoomsFeatureFlagController.OnUserFeatureFlagReadyDelegate m_onUserFeatureFlagReady;

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnUserFeatureFlagReady(
        )
        {
            var handler = m_onUserFeatureFlagReady;
            if (handler != null)
            {
                handler.Invoke();
            }
        }
        /// <summary>
        /// Forwards only; with a null source the call is dropped and raises no error.
        /// </summary>
        public virtual void initialize()
        {
            var source = m_source;
            if (source != null)
            {
                source.initialize();
            }
        }
        /// <summary>
        /// Unlike Dispose, this keeps m_source and m_delegate, so calls after clean still reach the
        /// same source object.
        /// </summary>
        public virtual void clean()
        {
            var source = m_source;
            if (source != null)
            {
                source.clean();
            }
        }
        /// <summary>
        /// Passes the given delegate straight to the source, the same call each constructor uses to
        /// register the private bridge.
        /// </summary>
        public virtual void setDelegate(
            IRoomsFeatureFlagControllerDelegate @delegate
        )
        {
            var source = m_source;
            if (source != null)
            {
                source.setDelegate(@delegate);
            }
        }
        /// <summary>
        /// Each query forwards key unchanged and returns the source's answer. With no source this
        /// returns false.
        /// </summary>
        public virtual bool isFeatureEnabled(
            string key
        )
        {
            var source = m_source;
            if (source != null)
            {
                return source.isFeatureEnabled(key);
            }
            return default(bool);
        }
        public virtual bool isUserKeyReady()
        {
            var source = m_source;
            if (source != null)
            {
                return source.isUserKeyReady();
            }
            return default(bool);
        }
        public virtual bool isPublicKeyReady()
        {
            var source = m_source;
            if (source != null)
            {
                return source.isPublicKeyReady();
            }
            return default(bool);
        }
        public virtual bool isFeatureCompatible(
            string key
        )
        {
            var source = m_source;
            if (source != null)
            {
                return source.isFeatureCompatible(key);
            }
            return default(bool);
        }
        public virtual long getFeatureFlagInt(
            string key
        )
        {
            var source = m_source;
            if (source != null)
            {
                return source.getFeatureFlagInt(key);
            }
            // With no source an integer flag reads as 0, the same value a flag set to zero would
            // give.
            return default(long);
        }
        public virtual string getFeatureFlagString(
            string key
        )
        {
            var source = m_source;
            if (source != null)
            {
                return source.getFeatureFlagString(key);
            }
            // With no source a string flag reads as null.
            return default(string);
        }
        public virtual string getFeatureFlagJson(
            string key
        )
        {
            var source = m_source;
            if (source != null)
            {
                return source.getFeatureFlagJson(key);
            }
            return default(string);
        }
        /// <summary>
        /// With no source this returns false, not defaultValue, so a caller passing true still gets
        /// false after Dispose.
        /// </summary>
        public virtual bool isFeatureEnabledWithDefault(
            string key,
        bool defaultValue
        )
        {
            var source = m_source;
            if (source != null)
            {
                return source.isFeatureEnabledWithDefault(key, defaultValue);
            }
            return default(bool);
        }
        public virtual long getFeatureFlagIntWithDefault(
            string key,
        long defaultValue
        )
        {
            var source = m_source;
            if (source != null)
            {
                return source.getFeatureFlagIntWithDefault(key, defaultValue);
            }
            // Same rule as above: with no source the result is 0 whatever defaultValue was given.
            return default(long);
        }
        public virtual string getFeatureFlagStringWithDefault(
            string key,
            string defaultValue
        )
        {
            var source = m_source;
            if (source != null)
            {
                // The ?? null expression yields defaultValue unchanged, so a null default reaches
                // the source as null.
                return source.getFeatureFlagStringWithDefault(key, defaultValue ?? null);
            }
            return default(string);
        }
        public virtual string getFeatureFlagJsonWithDefault(
            string key,
            string defaultValue
        )
        {
            var source = m_source;
            if (source != null)
            {
                return source.getFeatureFlagJsonWithDefault(key, defaultValue ?? null);
            }
            return default(string);
        }
        /// <summary>
        /// Asks the factory singleton for a new source; whatever it returns, including null, is
        /// stored as m_source.
        /// </summary>
        private Ixvalin.IRoomsFeatureFlagController CreateTargetInstance()
        {
            var @value = IControllerFactory.getInstance().createRoomsFeatureFlagController();
            return @value;
        }


        /// <summary>
        /// Bridge from source callbacks to this wrapper's events. As a nested class it may call the
        /// protected raise_ methods.
        /// </summary>
        private class RoomsFeatureFlagControllerDelegate : IRoomsFeatureFlagControllerDelegate, IDisposable
        {
            /// <summary>
            /// Back-reference to the wrapper; once nulled, callbacks from the source become no-ops.
            /// </summary>
            private RoomsFeatureFlagController m_controller;

            public RoomsFeatureFlagControllerDelegate(
                RoomsFeatureFlagController controller
            )
            {
                m_controller = controller;
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    ReleaseController();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only cleared by this object's own Dispose; ReleaseSource on the wrapper does not
            /// call it.
            /// </summary>
            private void ReleaseController()
            {
                m_controller = null;
            }

            /// <summary>
            /// Passes key through unchanged to the wrapper's raise method.
            /// </summary>
            public virtual void onFeatureToggleChanged(
                string key
            )
            {
                // Copying to a local means the null check and the raise call see the same
                // reference even if ReleaseController runs concurrently.
                var controller = m_controller;
                if (controller != null)
                {
                    controller.raise_OnFeatureToggleChanged(key);
                }
            }
            /// <summary>
            /// Each of the remaining callbacks follows the same steps: read m_controller once, skip
            /// when null, else raise the matching event.
            /// </summary>
            public virtual void onExchangedFeatureList(
            )
            {
                var controller = m_controller;
                if (controller != null)
                {
                    controller.raise_OnExchangedFeatureList();
                }
            }
            public virtual void onPublicFeatureFlagReady(
            )
            {
                var controller = m_controller;
                if (controller != null)
                {
                    controller.raise_OnPublicFeatureFlagReady();
                }
            }
            public virtual void onUserFeatureFlagReady(
            )
            {
                var controller = m_controller;
                if (controller != null)
                {
                    controller.raise_OnUserFeatureFlagReady();
                }
            }

        }
    }
}
