/*
 * Wraps an Ixvalin.ILayoutModeSettingController, forwards queries and commands to it, and
 * republishes as .NET events the eight update callbacks that the nested delegate implements. On
 * construction a nested LayoutModeSettingControllerDelegate, which holds a back-reference to this
 * wrapper, is registered on the source. Each on* callback it receives calls the matching protected
 * raise_ method, and that method runs the event's subscribers on the calling thread. Every
 * forwarding member tolerates a null source: void calls do nothing and getters return fixed
 * fallback values. ReleaseSource, reached through Dispose(true), cleans and drops the source,
 * after which the wrapper acts as if it never had one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers
{
    public class LayoutModeSettingController : ILayoutModeSettingController, IDisposable
    {
        /// <summary>
        /// These are the backing fields for the eight events, each holding one multicast delegate.
        /// A null field means that event has no subscribers.
        /// </summary>
        private ILayoutModeSettingController.OnLayoutModeUpdatedDelegate m_onLayoutModeUpdated;

        private ILayoutModeSettingController.OnLayoutThumbnailUpdatedDelegate m_onLayoutThumbnailUpdated;

        private ILayoutModeSettingController.OnAvailableLayoutModesUpdatedDelegate m_onAvailableLayoutModesUpdated;

        private ILayoutModeSettingController.OnLayoutModeFeatureUpdatedDelegate m_onLayoutModeFeatureUpdated;

        private ILayoutModeSettingController.OnSelfViewTypeUpdatedDelegate m_onSelfViewTypeUpdated;

        private ILayoutModeSettingController.OnEditDisplayIndicatorUpdatedDelegate m_onEditDisplayIndicatorUpdated;

        private ILayoutModeSettingController.OnViewLayoutModeStatusUpdatedDelegate m_onViewLayoutModeStatusUpdated;

        private ILayoutModeSettingController.OnShowAllParticipantsUpdatedDelegate m_onShowAllParticipantsUpdated;

        /// <summary>
        /// This field keeps a managed reference to the registered delegate object until
        /// ReleaseSource sets it to null.
        /// </summary>
        private LayoutModeSettingControllerDelegate m_delegate;

        /// <summary>
        /// This field is null when the constructor received null, when the factory returned null,
        /// or after ReleaseSource.
        /// </summary>
        private global::Ixvalin.ILayoutModeSettingController m_source;

        public LayoutModeSettingController(global::Ixvalin.ILayoutModeSettingController source)
        {
            m_source = source;
            global::Ixvalin.ILayoutModeSettingController layoutModeSettingController;
            // The delegate is built only after m_source is assigned and is registered on the
            // source just below. From that point on, source callbacks can reach this wrapper's
            // raise_ methods.
            LayoutModeSettingControllerDelegate layoutModeSettingControllerDelegate = new LayoutModeSettingControllerDelegate(this);
            m_delegate = layoutModeSettingControllerDelegate;
            layoutModeSettingController = m_source;
            if (layoutModeSettingController != null)
            {
                layoutModeSettingController.setDelegate(layoutModeSettingControllerDelegate);
            }
            // GC.KeepAlive(this) keeps the wrapper reachable at least up to this point, and most
            // members below end with the same call.
            GC.KeepAlive(this);
        }

        public LayoutModeSettingController()
        {
            // The source is obtained from IControllerFactory in CreateTargetInstance instead of
            // being passed in.
            m_source = CreateTargetInstance();
            global::Ixvalin.ILayoutModeSettingController layoutModeSettingController;
            LayoutModeSettingControllerDelegate layoutModeSettingControllerDelegate = new LayoutModeSettingControllerDelegate(this);
            m_delegate = layoutModeSettingControllerDelegate;
            layoutModeSettingController = m_source;
            if (layoutModeSettingController != null)
            {
                layoutModeSettingController.setDelegate(layoutModeSettingControllerDelegate);
            }
            GC.KeepAlive(this);
        }

        private void ReleaseSource()
        {
            // The clean call and the null assignment run only for a non-null source, so calling
            // this twice cleans the source once.
            m_delegate = null;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                source.clean();
                m_source = null;
            }
        }

        public virtual event ILayoutModeSettingController.OnLayoutModeUpdatedDelegate OnLayoutModeUpdated
        {
            // Synchronized on an instance accessor locks this wrapper. Concurrent subscribe and
            // unsubscribe calls therefore cannot overwrite each other's update to the backing
            // field, and any outside code that locks the same instance will contend with them.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Example: with the field null, adding A stores A. Adding B gives [A, B], and
                // adding A again gives [A, B, A]. A then runs twice per raise, in that order.
                m_onLayoutModeUpdated = (ILayoutModeSettingController.OnLayoutModeUpdatedDelegate)Delegate.Combine(m_onLayoutModeUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Continuing the example, removing A from [A, B, A] takes off the last A and
                // leaves [A, B]. Removing a handler that is not present leaves the field
                // unchanged, and removing the only handler sets it back to null.
                m_onLayoutModeUpdated = (ILayoutModeSettingController.OnLayoutModeUpdatedDelegate)Delegate.Remove(m_onLayoutModeUpdated, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_OnLayoutModeUpdated(ILayoutModeViewModel viewModel, string displayId)
        {
            // The field is read once into a local, so an unsubscribe on another thread after the
            // null check cannot make the call hit null. Raising takes no lock, unlike add and
            // remove.
            ILayoutModeSettingController.OnLayoutModeUpdatedDelegate handler = m_onLayoutModeUpdated;
            if (handler != null)
            {
                // Handlers run synchronously. If one throws, the later handlers are skipped and
                // the exception propagates to whoever called onLayoutModeUpdated on the nested
                // delegate.
                handler(viewModel, displayId);
            }
        }

        /// <summary>
        /// This event and the ones below follow the same locking and Combine/Remove rules as
        /// OnLayoutModeUpdated.
        /// </summary>
        public virtual event ILayoutModeSettingController.OnLayoutThumbnailUpdatedDelegate OnLayoutThumbnailUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLayoutThumbnailUpdated = (ILayoutModeSettingController.OnLayoutThumbnailUpdatedDelegate)Delegate.Combine(m_onLayoutThumbnailUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLayoutThumbnailUpdated = (ILayoutModeSettingController.OnLayoutThumbnailUpdatedDelegate)Delegate.Remove(m_onLayoutThumbnailUpdated, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// This method is protected and virtual, so a subclass can override it to intercept or
        /// suppress the thumbnail notification before subscribers see it.
        /// </summary>
        protected virtual void raise_OnLayoutThumbnailUpdated(ILayoutModeViewModel viewModel, string displayId)
        {
            ILayoutModeSettingController.OnLayoutThumbnailUpdatedDelegate handler = m_onLayoutThumbnailUpdated;
            if (handler != null)
            {
                // viewModel and displayId reach the handlers exactly as the callback delivered
                // them, including null values.
                handler(viewModel, displayId);
            }
        }

        public virtual event ILayoutModeSettingController.OnAvailableLayoutModesUpdatedDelegate OnAvailableLayoutModesUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onAvailableLayoutModesUpdated = (ILayoutModeSettingController.OnAvailableLayoutModesUpdatedDelegate)Delegate.Combine(m_onAvailableLayoutModesUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onAvailableLayoutModesUpdated = (ILayoutModeSettingController.OnAvailableLayoutModesUpdatedDelegate)Delegate.Remove(m_onAvailableLayoutModesUpdated, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_OnAvailableLayoutModesUpdated(ILayoutModeViewModel viewModel, string displayId)
        {
            // A handler unsubscribed during this raise still runs, because the local copy was
            // taken before invocation.
            ILayoutModeSettingController.OnAvailableLayoutModesUpdatedDelegate handler = m_onAvailableLayoutModesUpdated;
            if (handler != null)
            {
                handler(viewModel, displayId);
            }
        }

        public virtual event ILayoutModeSettingController.OnLayoutModeFeatureUpdatedDelegate OnLayoutModeFeatureUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLayoutModeFeatureUpdated = (ILayoutModeSettingController.OnLayoutModeFeatureUpdatedDelegate)Delegate.Combine(m_onLayoutModeFeatureUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLayoutModeFeatureUpdated = (ILayoutModeSettingController.OnLayoutModeFeatureUpdatedDelegate)Delegate.Remove(m_onLayoutModeFeatureUpdated, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Unlike the three view-model events above, this one carries only the feature value.
        /// </summary>
        protected virtual void raise_OnLayoutModeFeatureUpdated(ELayoutModeFeature feature)
        {
            ILayoutModeSettingController.OnLayoutModeFeatureUpdatedDelegate handler = m_onLayoutModeFeatureUpdated;
            if (handler != null)
            {
                // The feature value is handed on as received, with no comparison against
                // getLayoutModeFeature.
                handler(feature);
            }
        }

        public virtual event ILayoutModeSettingController.OnSelfViewTypeUpdatedDelegate OnSelfViewTypeUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onSelfViewTypeUpdated = (ILayoutModeSettingController.OnSelfViewTypeUpdatedDelegate)Delegate.Combine(m_onSelfViewTypeUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onSelfViewTypeUpdated = (ILayoutModeSettingController.OnSelfViewTypeUpdatedDelegate)Delegate.Remove(m_onSelfViewTypeUpdated, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_OnSelfViewTypeUpdated(ESelfViewType type)
        {
            ILayoutModeSettingController.OnSelfViewTypeUpdatedDelegate handler = m_onSelfViewTypeUpdated;
            if (handler != null)
            {
                // A subscriber that wants the current value outside a callback can call
                // getSelfViewType. Without a source, that call returns NONE.
                handler(type);
            }
        }

        public virtual event ILayoutModeSettingController.OnEditDisplayIndicatorUpdatedDelegate OnEditDisplayIndicatorUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onEditDisplayIndicatorUpdated = (ILayoutModeSettingController.OnEditDisplayIndicatorUpdatedDelegate)Delegate.Combine(m_onEditDisplayIndicatorUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onEditDisplayIndicatorUpdated = (ILayoutModeSettingController.OnEditDisplayIndicatorUpdatedDelegate)Delegate.Remove(m_onEditDisplayIndicatorUpdated, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_OnEditDisplayIndicatorUpdated(EEditDisplayIndicator indicator)
        {
            ILayoutModeSettingController.OnEditDisplayIndicatorUpdatedDelegate handler = m_onEditDisplayIndicatorUpdated;
            if (handler != null)
            {
                // The indicator value is passed through unchanged to every subscribed handler in
                // subscription order.
                handler(indicator);
            }
        }

        public virtual event ILayoutModeSettingController.OnViewLayoutModeStatusUpdatedDelegate OnViewLayoutModeStatusUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onViewLayoutModeStatusUpdated = (ILayoutModeSettingController.OnViewLayoutModeStatusUpdatedDelegate)Delegate.Combine(m_onViewLayoutModeStatusUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onViewLayoutModeStatusUpdated = (ILayoutModeSettingController.OnViewLayoutModeStatusUpdatedDelegate)Delegate.Remove(m_onViewLayoutModeStatusUpdated, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_OnViewLayoutModeStatusUpdated([MarshalAs(UnmanagedType.U1)] bool inViewLayoutMode)
        {
            ILayoutModeSettingController.OnViewLayoutModeStatusUpdatedDelegate handler = m_onViewLayoutModeStatusUpdated;
            if (handler != null)
            {
                // The flag passed here is what the source reported. isInViewLayoutMode below
                // queries the source separately and is not cached from this value.
                handler(inViewLayoutMode);
            }
        }

        public virtual event ILayoutModeSettingController.OnShowAllParticipantsUpdatedDelegate OnShowAllParticipantsUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onShowAllParticipantsUpdated = (ILayoutModeSettingController.OnShowAllParticipantsUpdatedDelegate)Delegate.Combine(m_onShowAllParticipantsUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onShowAllParticipantsUpdated = (ILayoutModeSettingController.OnShowAllParticipantsUpdatedDelegate)Delegate.Remove(m_onShowAllParticipantsUpdated, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_OnShowAllParticipantsUpdated([MarshalAs(UnmanagedType.U1)] bool showAll)
        {
            ILayoutModeSettingController.OnShowAllParticipantsUpdatedDelegate handler = m_onShowAllParticipantsUpdated;
            if (handler != null)
            {
                // No state is stored when this event fires, so a wrapper subscribed late sees only
                // later updates.
                handler(showAll);
            }
        }

        public virtual void initialize()
        {
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                // Initialization is forwarded without any check here for whether the source was
                // already initialized or cleaned. Any ordering rules belong to the source.
                source.initialize();
            }
            GC.KeepAlive(this);
        }

        public virtual void clean()
        {
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                // The source is cleaned but m_source stays set, so later calls still reach it.
                // Only ReleaseSource clears the reference.
                source.clean();
            }
            GC.KeepAlive(this);
        }

        public virtual void setDelegate(ILayoutModeSettingControllerDelegate @delegate)
        {
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                // The given delegate goes straight to the source. The wrapper's own delegate
                // object stays in m_delegate either way.
                source.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        public virtual ESelfViewType getSelfViewType()
        {
            ESelfViewType eSelfViewType;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                // Each getter below has the same shape: it returns the source's answer when a
                // source exists, otherwise a fixed fallback.
                eSelfViewType = source.getSelfViewType();
                GC.KeepAlive(this);
                return eSelfViewType;
            }
            // With no source attached, the fallback here is NONE.
            eSelfViewType = ESelfViewType.NONE;
            GC.KeepAlive(this);
            return eSelfViewType;
        }

        public virtual ELayoutModeFeature getLayoutModeFeature()
        {
            ELayoutModeFeature eLayoutModeFeature;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                eLayoutModeFeature = source.getLayoutModeFeature();
                GC.KeepAlive(this);
                return eLayoutModeFeature;
            }
            eLayoutModeFeature = ELayoutModeFeature.NONE;
            GC.KeepAlive(this);
            return eLayoutModeFeature;
        }

        public virtual ILayoutModeViewModel getLayoutModeViewModel(string displayId)
        {
            ILayoutModeViewModel layoutModeViewModel;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                // displayId is forwarded unchecked. A null result can mean either that the source
                // returned null or that there is no source.
                layoutModeViewModel = source.getLayoutModeViewModel(displayId);
                GC.KeepAlive(this);
                return layoutModeViewModel;
            }
            layoutModeViewModel = null;
            GC.KeepAlive(this);
            return layoutModeViewModel;
        }

        public virtual ELayoutViewModelType getLayoutViewModelType()
        {
            ELayoutViewModelType eLayoutViewModelType;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                eLayoutViewModelType = source.getLayoutViewModelType();
                GC.KeepAlive(this);
                return eLayoutViewModelType;
            }
            // Without a source the fallback is LEGACY, not a NONE value.
            eLayoutViewModelType = ELayoutViewModelType.LEGACY;
            GC.KeepAlive(this);
            return eLayoutViewModelType;
        }

        public virtual ELayoutMode getLayoutModeByDisplayLabel(EDisplayLabel label)
        {
            ELayoutMode eLayoutMode;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                eLayoutMode = source.getLayoutModeByDisplayLabel(label);
                GC.KeepAlive(this);
                return eLayoutMode;
            }
            // Without a source, every label maps to ACTIVE_SPEAKER and the label argument is
            // ignored.
            eLayoutMode = ELayoutMode.ACTIVE_SPEAKER;
            GC.KeepAlive(this);
            return eLayoutMode;
        }

        public virtual void setDisplayMirrorMode([MarshalAs(UnmanagedType.U1)] bool isMirror)
        {
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                // With no source, the mirror setting is dropped without any error.
                source.setDisplayMirrorMode(isMirror);
            }
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isInViewLayoutMode()
        {
            bool result;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                result = source.isInViewLayoutMode();
                GC.KeepAlive(this);
                return result;
            }
            // Callers cannot tell a real false from the no-source fallback.
            result = false;
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isShowAllParticipants()
        {
            bool result;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                result = source.isShowAllParticipants();
                GC.KeepAlive(this);
                return result;
            }
            result = false;
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isMeetingStarted()
        {
            bool result;
            global::Ixvalin.ILayoutModeSettingController source = m_source;
            if (source != null)
            {
                result = source.isMeetingStarted();
                GC.KeepAlive(this);
                return result;
            }
            // The meeting reads as not started whenever no source is attached.
            result = false;
            GC.KeepAlive(this);
            return result;
        }

        private global::Ixvalin.ILayoutModeSettingController CreateTargetInstance()
        {
            // This is the only place the wrapper creates its own source. It runs from the
            // parameterless constructor before the delegate is registered.
            global::Ixvalin.ILayoutModeSettingController layoutModeSettingController = IControllerFactory.getInstance().createLayoutModeSettingController();
            GC.KeepAlive(this);
            return layoutModeSettingController;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Dispose(false) releases nothing, so the source is cleaned only through the
                // explicit Dispose() path.
                ReleaseSource();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        private class LayoutModeSettingControllerDelegate : ILayoutModeSettingControllerDelegate, IDisposable
        {
            /// <summary>
            /// This back-reference lets callbacks reach the wrapper's protected raise_ methods,
            /// which a nested class may call. Dispose clears it.
            /// </summary>
            private LayoutModeSettingController m_controller;

            public LayoutModeSettingControllerDelegate(LayoutModeSettingController controller)
            {
                m_controller = controller;
            }

            public virtual void onLayoutModeUpdated(ILayoutModeViewModel viewModel, string displayId)
            {
                // Each callback copies m_controller into a local before testing it, so a
                // concurrent Dispose that clears the field cannot cause a null dereference
                // mid-call.
                LayoutModeSettingController layoutModeSettingController = m_controller;
                if (layoutModeSettingController != null)
                {
                    layoutModeSettingController.raise_OnLayoutModeUpdated(viewModel, displayId);
                }
                GC.KeepAlive(this);
            }

            public virtual void onLayoutThumbnailUpdated(ILayoutModeViewModel viewModel, string displayId)
            {
                LayoutModeSettingController layoutModeSettingController = m_controller;
                if (layoutModeSettingController != null)
                {
                    layoutModeSettingController.raise_OnLayoutThumbnailUpdated(viewModel, displayId);
                }
                GC.KeepAlive(this);
            }

            public virtual void onAvailableLayoutModesUpdated(ILayoutModeViewModel viewModel, string displayId)
            {
                LayoutModeSettingController layoutModeSettingController = m_controller;
                if (layoutModeSettingController != null)
                {
                    layoutModeSettingController.raise_OnAvailableLayoutModesUpdated(viewModel, displayId);
                }
                GC.KeepAlive(this);
            }

            public virtual void onLayoutModeFeatureUpdated(ELayoutModeFeature feature)
            {
                LayoutModeSettingController layoutModeSettingController = m_controller;
                if (layoutModeSettingController != null)
                {
                    layoutModeSettingController.raise_OnLayoutModeFeatureUpdated(feature);
                }
                GC.KeepAlive(this);
            }

            public virtual void onSelfViewTypeUpdated(ESelfViewType type)
            {
                LayoutModeSettingController layoutModeSettingController = m_controller;
                if (layoutModeSettingController != null)
                {
                    layoutModeSettingController.raise_OnSelfViewTypeUpdated(type);
                }
                GC.KeepAlive(this);
            }

            public virtual void onEditDisplayIndicatorUpdated(EEditDisplayIndicator indicator)
            {
                LayoutModeSettingController layoutModeSettingController = m_controller;
                if (layoutModeSettingController != null)
                {
                    layoutModeSettingController.raise_OnEditDisplayIndicatorUpdated(indicator);
                }
                GC.KeepAlive(this);
            }

            public virtual void onViewLayoutModeStatusUpdated([MarshalAs(UnmanagedType.U1)] bool inViewLayoutMode)
            {
                LayoutModeSettingController layoutModeSettingController = m_controller;
                if (layoutModeSettingController != null)
                {
                    layoutModeSettingController.raise_OnViewLayoutModeStatusUpdated(inViewLayoutMode);
                }
                GC.KeepAlive(this);
            }

            public virtual void onShowAllParticipantsUpdated([MarshalAs(UnmanagedType.U1)] bool showAll)
            {
                LayoutModeSettingController layoutModeSettingController = m_controller;
                if (layoutModeSettingController != null)
                {
                    layoutModeSettingController.raise_OnShowAllParticipantsUpdated(showAll);
                }
                GC.KeepAlive(this);
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // After this, every on* callback from the source is dropped without reaching
                    // any event subscriber.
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
