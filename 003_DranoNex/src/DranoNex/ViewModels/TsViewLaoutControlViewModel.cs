/*
 * Wraps a layout-control source object behind events and forwarding methods. Calls such as
 * selectMeetingLayout, getCurrentMeetingLayoutType or enterViewMode go straight to m_source and
 * return its result unchanged. A nested sink is registered on that source and turns its callbacks
 * into the wrapper's OnMeetingLayoutModeChanged, OnViewLayoutTypeListUpdated,
 * OnSelectMeetingLayoutError and OnNetworkConnectedStatusUpdated events. A constructor or
 * SetViewModelSource must set m_source before any forwarding call. Dispose detaches the sink and
 * cleans the source, after which m_source is null.
 */
#pragma warning disable 1591, 1573, 0419

namespace DranoNex.ViewModels
{
    
    /// <summary>A TsViewLaoutControlViewModel.</summary>
    public class TsViewLaoutControlViewModel : System.ComponentModel.INotifyPropertyChanged, ITsViewLaoutControlViewModel, System.IDisposable
    {
        
        /// <summary>
        /// The sink this wrapper registered on m_source, kept so the same object can be handed to
        /// removeSink when the source is replaced or released; null after CleanUp.
        /// </summary>
        private _ITsViewLaoutControlViewModelSink m_delegate;
        
        /// <summary>
        /// Target of every forwarding method, set by either constructor or SetViewModelSource and
        /// nulled by CleanUp, after which any forwarding call dereferences null and throws
        /// NullReferenceException.
        /// </summary>
        private DranoNex.ITsViewLaoutControlViewModel m_source;
        
        /// <summary>Initializes a new instance of the <see cref="TsViewLaoutControlViewModel"/> class.</summary>
        /// <param name="source">The source.</param>
        public TsViewLaoutControlViewModel(DranoNex.ITsViewLaoutControlViewModel source)
        {
            // SetViewModelSource finds m_source and m_delegate still null here, so it removes
            // nothing first; the given source must be non-null because addSink is called on it.
            this.SetViewModelSource(source);
        }
        
        /// <summary>Initializes a new instance of the <see cref="TsViewLaoutControlViewModel"/> class.</summary>
        public TsViewLaoutControlViewModel()
        {
            // Without a given source, a fresh one comes from the static createInstance factory;
            // the steps below repeat SetViewModelSource minus the removal of an earlier sink,
            // since none exists yet.
            DranoNex.ITsViewLaoutControlViewModel source = DranoNex.ITsViewLaoutControlViewModel.createInstance();
            // GC.KeepAlive(this) keeps this instance reachable at least up to this point; the same
            // call closes each forwarding method below.
            System.GC.KeepAlive(this);
            this.m_source = source;
            // The sink holds a back-reference to this wrapper, so callbacks the source makes on it
            // reach this instance's raise_ methods.
            _ITsViewLaoutControlViewModelSink delegateinstance = new _ITsViewLaoutControlViewModelSink(this);
            this.m_delegate = delegateinstance;
            this.m_source.addSink(delegateinstance);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>Removes the sink described by Sink.</summary>
        private void CleanUp()
        {
            // A null m_source means CleanUp already ran, so a repeated Dispose returns here
            // without touching the source again.
            if (this.m_source == null)
            {
                return;
            }
            // Order matters: removeSink needs m_delegate before it is nulled, and clean needs
            // m_source, so m_source is dropped last.
            this.m_source.removeSink(this.m_delegate);
            this.m_delegate = null;
            this.m_source.clean();
            this.m_source = null;
        }
        
        /// <summary>
        /// Init and init both forward to the source's init, as Clean and clean both forward to
        /// clean; none of them touches the sink or m_source.
        /// </summary>
        public virtual void Init()
        {
            this.m_source.init();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Unlike CleanUp, this leaves the sink registered and m_source set, so forwarding calls
        /// keep working afterwards.
        /// </summary>
        public virtual void Clean()
        {
            this.m_source.clean();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Removes the earlier sink from the earlier source, then overwrites m_source and
        /// m_delegate and registers a new sink on the given source.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.ITsViewLaoutControlViewModel source)
        {
            // Both fields are checked so the first call from the constructor skips removal; the
            // old source's clean is not called here, unlike in CleanUp.
            if (this.m_source != null && this.m_delegate != null)
            {
                this.m_source.removeSink(this.m_delegate);
            }
            // m_source is assigned before addSink, so a null source leaves m_source null and the
            // next addSink throws NullReferenceException.
            this.m_source = source;
            // A new sink is made on every call; the replaced one still points back at this wrapper
            // but is no longer held here.
            _ITsViewLaoutControlViewModelSink delegateinstance = new _ITsViewLaoutControlViewModelSink(this);
            this.m_delegate = delegateinstance;
            this.m_source.addSink(delegateinstance);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>Event queue for <c>PropertyChanged</c> event.</summary>
        private System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
        
        /// <summary>Occurs when Property Changed.</summary>
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized makes each accessor lock this instance, so concurrent subscribe and
            // unsubscribe calls on one wrapper cannot lose an update to the combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine with a null field returns the added handler alone; Remove of
                // the last handler returns null, which the raise_ methods treat as no subscribers.
                this.m_propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.m_propertyChanged, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.m_propertyChanged, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the property changed event.</summary>
        /// <param name="sender">The first value.</param>
        /// <param name="e">The second value.</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The field is copied to a local before the null check, so a handler removed on
            // another thread between check and call cannot make Invoke run on null.
            System.ComponentModel.PropertyChangedEventHandler handler = this.m_propertyChanged;
            if ((handler != null))
            {
                handler.Invoke(sender, e);
            }
        }
        
        /// <summary>Event queue for <c>OnMeetingLayoutModeChanged</c> event.</summary>
        private ITsViewLaoutControlViewModel.OnMeetingLayoutModeChangedDelegate m_onMeetingLayoutModeChanged;
        
        /// <summary>
        /// Same locked combine and remove pattern as PropertyChanged, feeding
        /// m_onMeetingLayoutModeChanged, which raise_OnMeetingLayoutModeChanged reads when the sink
        /// reports a layout change.
        /// </summary>
        public virtual event ITsViewLaoutControlViewModel.OnMeetingLayoutModeChangedDelegate OnMeetingLayoutModeChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onMeetingLayoutModeChanged = ((ITsViewLaoutControlViewModel.OnMeetingLayoutModeChangedDelegate)(System.Delegate.Combine(this.m_onMeetingLayoutModeChanged, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onMeetingLayoutModeChanged = ((ITsViewLaoutControlViewModel.OnMeetingLayoutModeChangedDelegate)(System.Delegate.Remove(this.m_onMeetingLayoutModeChanged, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on meeting layout mode changed event.</summary>
        /// <param name="env">A env to process.</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnMeetingLayoutModeChanged(EHostMeetingLayoutType env)
        {
            // Called from the sink's onMeetingLayoutModeChanged; handlers run synchronously on
            // whatever thread the source uses to call the sink, with env passed through unchanged.
            ITsViewLaoutControlViewModel.OnMeetingLayoutModeChangedDelegate handler = this.m_onMeetingLayoutModeChanged;
            if ((handler != null))
            {
                handler.Invoke(env);
            }
        }
        
        /// <summary>Event queue for <c>OnViewLayoutTypeListUpdated</c> event.</summary>
        private ITsViewLaoutControlViewModel.OnViewLayoutTypeListUpdatedDelegate m_onViewLayoutTypeListUpdated;
        
        /// <summary>
        /// The event carries no data; subscribers read the list itself through
        /// getMeetingViewLayoutTypeList.
        /// </summary>
        public virtual event ITsViewLaoutControlViewModel.OnViewLayoutTypeListUpdatedDelegate OnViewLayoutTypeListUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onViewLayoutTypeListUpdated = ((ITsViewLaoutControlViewModel.OnViewLayoutTypeListUpdatedDelegate)(System.Delegate.Combine(this.m_onViewLayoutTypeListUpdated, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onViewLayoutTypeListUpdated = ((ITsViewLaoutControlViewModel.OnViewLayoutTypeListUpdatedDelegate)(System.Delegate.Remove(this.m_onViewLayoutTypeListUpdated, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on view layout type list updated event.</summary>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnViewLayoutTypeListUpdated()
        {
            ITsViewLaoutControlViewModel.OnViewLayoutTypeListUpdatedDelegate handler = this.m_onViewLayoutTypeListUpdated;
            if ((handler != null))
            {
                handler.Invoke();
            }
        }
        
        /// <summary>Event queue for <c>OnSelectMeetingLayoutError</c> event.</summary>
        private ITsViewLaoutControlViewModel.OnSelectMeetingLayoutErrorDelegate m_onSelectMeetingLayoutError;
        
        /// <summary>
        /// This event has no argument, so it reports only that an error occurred, not which layout
        /// or why.
        /// </summary>
        public virtual event ITsViewLaoutControlViewModel.OnSelectMeetingLayoutErrorDelegate OnSelectMeetingLayoutError
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onSelectMeetingLayoutError = ((ITsViewLaoutControlViewModel.OnSelectMeetingLayoutErrorDelegate)(System.Delegate.Combine(this.m_onSelectMeetingLayoutError, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onSelectMeetingLayoutError = ((ITsViewLaoutControlViewModel.OnSelectMeetingLayoutErrorDelegate)(System.Delegate.Remove(this.m_onSelectMeetingLayoutError, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on select meeting layout error event.</summary>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnSelectMeetingLayoutError()
        {
            ITsViewLaoutControlViewModel.OnSelectMeetingLayoutErrorDelegate handler = this.m_onSelectMeetingLayoutError;
            if ((handler != null))
            {
                handler.Invoke();
            }
        }
        
        /// <summary>Event queue for <c>OnNetworkConnectedStatusUpdated</c> event.</summary>
        private ITsViewLaoutControlViewModel.OnNetworkConnectedStatusUpdatedDelegate m_onNetworkConnectedStatusUpdated;
        
        public virtual event ITsViewLaoutControlViewModel.OnNetworkConnectedStatusUpdatedDelegate OnNetworkConnectedStatusUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onNetworkConnectedStatusUpdated = ((ITsViewLaoutControlViewModel.OnNetworkConnectedStatusUpdatedDelegate)(System.Delegate.Combine(this.m_onNetworkConnectedStatusUpdated, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onNetworkConnectedStatusUpdated = ((ITsViewLaoutControlViewModel.OnNetworkConnectedStatusUpdatedDelegate)(System.Delegate.Remove(this.m_onNetworkConnectedStatusUpdated, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on network connected status updated event.</summary>
        /// <param name="status">A status to process.</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnNetworkConnectedStatusUpdated([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool status)
        {
            // The U1 attribute marshals status as a one-byte boolean; handlers receive the value
            // unchanged.
            ITsViewLaoutControlViewModel.OnNetworkConnectedStatusUpdatedDelegate handler = this.m_onNetworkConnectedStatusUpdated;
            if ((handler != null))
            {
                handler.Invoke(status);
            }
        }
        
        /// <summary>
        /// These lowercase members repeat the forwarding done by Init and Clean, and each needs
        /// m_source to be set.
        /// </summary>
        public virtual void init()
        {
            this.m_source.init();
            System.GC.KeepAlive(this);
        }
        
        public virtual void clean()
        {
            this.m_source.clean();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Sinks passed here go straight to the source and are not recorded by this wrapper, so
        /// CleanUp removes only m_delegate and leaves these registered until removeSink is called
        /// for them.
        /// </summary>
        public virtual void addSink(ITsViewLaoutControlViewModelSink sink)
        {
            this.m_source.addSink(sink);
            System.GC.KeepAlive(this);
        }
        
        public virtual void removeSink(ITsViewLaoutControlViewModelSink sink)
        {
            this.m_source.removeSink(sink);
            System.GC.KeepAlive(this);
        }
        
        public virtual EHostMeetingLayoutType getCurrentMeetingLayoutType()
        {
            // The layout type comes straight from the source on each call; nothing is cached here.
            EHostMeetingLayoutType result = this.m_source.getCurrentMeetingLayoutType();
            System.GC.KeepAlive(this);
            return result;
        }
        
        public virtual System.Collections.Generic.List<EHostMeetingLayoutType> getMeetingViewLayoutTypeList()
        {
            // The list reference the source returns is handed back as is; this wrapper makes no
            // copy.
            System.Collections.Generic.List<EHostMeetingLayoutType> result = this.m_source.getMeetingViewLayoutTypeList();
            System.GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        /// The return value is marshaled as a one-byte boolean and is the source's own result for
        /// the requested type.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool selectMeetingLayout(EHostMeetingLayoutType type)
        {
            bool result = this.m_source.selectMeetingLayout(type);
            System.GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        /// enterViewMode and leaveViewMode keep no state here, so pairing them is up to the caller.
        /// </summary>
        public virtual void enterViewMode()
        {
            this.m_source.enterViewMode();
            System.GC.KeepAlive(this);
        }
        
        public virtual void leaveViewMode()
        {
            this.m_source.leaveViewMode();
            System.GC.KeepAlive(this);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool isShowAllParticipants()
        {
            bool result = this.m_source.isShowAllParticipants();
            System.GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>Creates the target instance.</summary>
        /// <returns>The new target instance.</returns>
        private DranoNex.ITsViewLaoutControlViewModel CreateTargetInstance()
        {
            // Builds a fresh source from the factory without assigning it or registering a sink,
            // so m_source and m_delegate stay as they are.
            DranoNex.ITsViewLaoutControlViewModel result = DranoNex.ITsViewLaoutControlViewModel.createInstance();
            System.GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>Dispose the object.</summary>
        /// <param name="disposing">The first value.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path releases anything; Dispose(false) does nothing.
            if (disposing)
            {
                this.CleanUp();
            }
        }
        
        public void Dispose()
        {
            // Dispose(true) runs CleanUp, then SuppressFinalize tells the runtime this instance
            // needs no finalization.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>A t s view laout control view model sink.</summary>
        private class _ITsViewLaoutControlViewModelSink : ITsViewLaoutControlViewModelSink, System.IDisposable
        {
            
            /// <summary>
            /// Back-reference to the wrapper whose raise_ methods each callback calls; null after
            /// ReleaseViewModel.
            /// </summary>
            private TsViewLaoutControlViewModel m_viewModel;
            
            /// <summary>Initializes a new instance of the <see cref="TsViewLaoutControlViewModel._ITsViewLaoutControlViewModelSink"/> class.</summary>
            /// <param name="viewModel">The view model.</param>
            public _ITsViewLaoutControlViewModelSink(TsViewLaoutControlViewModel viewModel)
            {
                this.m_viewModel = viewModel;
            }
            
            /// <summary>Removes the view model described by viewModel.</summary>
            private void ReleaseViewModel()
            {
                // After this, any callback from a source dereferences null and throws
                // NullReferenceException, so the sink has to be off the source before it is
                // disposed.
                this.m_viewModel = null;
            }
            
            public virtual void onMeetingLayoutModeChanged(EHostMeetingLayoutType env)
            {
                // Each callback turns into the wrapper event of the same name; a nested class may
                // call the parent's protected raise_ methods.
                this.m_viewModel.raise_OnMeetingLayoutModeChanged(env);
                System.GC.KeepAlive(this);
            }
            
            public virtual void onViewLayoutTypeListUpdated()
            {
                this.m_viewModel.raise_OnViewLayoutTypeListUpdated();
                System.GC.KeepAlive(this);
            }
            
            public virtual void onSelectMeetingLayoutError()
            {
                this.m_viewModel.raise_OnSelectMeetingLayoutError();
                System.GC.KeepAlive(this);
            }
            
            public virtual void onNetworkConnectedStatusUpdated([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool status)
            {
                // The one-byte boolean status is passed to the wrapper unchanged.
                this.m_viewModel.raise_OnNetworkConnectedStatusUpdated(status);
                System.GC.KeepAlive(this);
            }
            
            /// <summary>Dispose the object.</summary>
            /// <param name="disposing">The first value.</param>
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // Disposing only drops the back-reference; it does not remove this sink from
                    // any source.
                    this.ReleaseViewModel();
                }
            }
            
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
                System.GC.KeepAlive(this);
            }
        }
    }
}
