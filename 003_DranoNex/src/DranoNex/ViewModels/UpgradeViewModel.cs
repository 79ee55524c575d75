/*
 * Wraps an upgrade source object. Lifecycle and upgrade calls go straight to m_source, and a
 * nested sink registered on that source raises the wrapper's OnVerifyUpgradeInfo,
 * OnSyncUpgradingStatus, OnSyncUpgradingResult, OnSyncUpgradingProcess and
 * OnUpdateFinalUpgradeResult events. The names onSyncUpgradingResult and onSyncUpgradingProcess
 * appear twice with different roles: on the wrapper they forward a call into the source, while on
 * the sink they are callbacks that raise the matching events. A constructor or SetViewModelSource
 * must set m_source before any call, and Dispose detaches the sink and cleans the source, leaving
 * m_source null.
 */
#pragma warning disable 1591, 1573, 0419

namespace DranoNex.ViewModels
{
    
    /// <summary>A upgrade view model.</summary>
    public class UpgradeViewModel : System.ComponentModel.INotifyPropertyChanged, IUpgradeViewModel, System.IDisposable
    {
        
        /// <summary>
        /// The sink this wrapper registered on m_source, kept so it can be passed to removeSink
        /// when the source is replaced or released; null after CleanUp.
        /// </summary>
        private _IUpgradeViewModelSink m_delegate;
        
        /// <summary>
        /// Target of every forwarding call; once CleanUp nulls it, any further call such as init or
        /// onSyncUpgradingProcess throws NullReferenceException.
        /// </summary>
        private DranoNex.IUpgradeViewModel m_source;
        
        /// <summary>Initializes a new instance of the <see cref="UpgradeViewModel"/> class.</summary>
        /// <param name="source">The source.</param>
        public UpgradeViewModel(DranoNex.IUpgradeViewModel source)
        {
            // On this first call both fields are still null, so nothing is removed before the new
            // sink is added; source must be non-null because addSink is called on it.
            this.SetViewModelSource(source);
        }
        
        /// <summary>Initializes a new instance of the <see cref="UpgradeViewModel"/> class.</summary>
        public UpgradeViewModel()
        {
            // With no source supplied, the static createInstance factory provides one, and the
            // lines below register a sink just as SetViewModelSource would.
            DranoNex.IUpgradeViewModel source = DranoNex.IUpgradeViewModel.createInstance();
            System.GC.KeepAlive(this);
            // m_source has to be set before addSink is called on it; both GC.KeepAlive calls keep
            // this instance reachable through the construction steps.
            this.m_source = source;
            _IUpgradeViewModelSink delegateinstance = new _IUpgradeViewModelSink(this);
            this.m_delegate = delegateinstance;
            // From here on the source can call back into this wrapper through the sink, so event
            // subscribers added afterwards see only later callbacks.
            this.m_source.addSink(delegateinstance);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>Removes the sink described by Sink.</summary>
        private void CleanUp()
        {
            // A null m_source means CleanUp has already run, so a second Dispose returns without
            // calling removeSink or clean again.
            if (this.m_source == null)
            {
                return;
            }
            // removeSink needs m_delegate and clean needs m_source, so each reference is dropped
            // only after its last use.
            this.m_source.removeSink(this.m_delegate);
            this.m_delegate = null;
            this.m_source.clean();
            this.m_source = null;
        }
        
        /// <summary>
        /// Init and init both call the source's init, and Clean and clean both call its clean; the
        /// sink stays registered either way.
        /// </summary>
        public virtual void Init()
        {
            this.m_source.init();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Unlike CleanUp, this keeps m_source and the sink in place, so the wrapper remains usable
        /// and its events can still fire.
        /// </summary>
        public virtual void Clean()
        {
            this.m_source.clean();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Replacing the source unregisters the previous sink, so repeated calls leave no earlier
        /// registrations in place.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IUpgradeViewModel source)
        {
            // The old source's clean is not called here, unlike in CleanUp; only the sink
            // registration is undone.
            if (this.m_source != null && this.m_delegate != null)
            {
                this.m_source.removeSink(this.m_delegate);
            }
            // Assigning before addSink means a null source leaves m_source null and makes the next
            // line throw NullReferenceException.
            this.m_source = source;
            // Each call builds a new sink bound to this wrapper; the previous one is dropped from
            // m_delegate but keeps its own back-reference.
            _IUpgradeViewModelSink delegateinstance = new _IUpgradeViewModelSink(this);
            this.m_delegate = delegateinstance;
            this.m_source.addSink(delegateinstance);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>Event queue for <c>PropertyChanged</c> event.</summary>
        private System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
        
        /// <summary>Occurs when Property Changed.</summary>
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks this instance for each accessor, so two threads subscribing at
            // once cannot overwrite each other's combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Combine on a null field yields the new handler alone, and Remove of the last
                // handler yields null, which the raise_ methods treat as no subscribers.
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
            // Reading the field once into a local means a concurrent unsubscribe between the null
            // check and Invoke cannot leave Invoke with null.
            System.ComponentModel.PropertyChangedEventHandler handler = this.m_propertyChanged;
            if ((handler != null))
            {
                handler.Invoke(sender, e);
            }
        }
        
        /// <summary>Event queue for <c>OnVerifyUpgradeInfo</c> event.</summary>
        private IUpgradeViewModel.OnVerifyUpgradeInfoDelegate m_onVerifyUpgradeInfo;
        
        /// <summary>
        /// Same locked combine and remove pattern as PropertyChanged, feeding
        /// m_onVerifyUpgradeInfo.
        /// </summary>
        public virtual event IUpgradeViewModel.OnVerifyUpgradeInfoDelegate OnVerifyUpgradeInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onVerifyUpgradeInfo = ((IUpgradeViewModel.OnVerifyUpgradeInfoDelegate)(System.Delegate.Combine(this.m_onVerifyUpgradeInfo, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onVerifyUpgradeInfo = ((IUpgradeViewModel.OnVerifyUpgradeInfoDelegate)(System.Delegate.Remove(this.m_onVerifyUpgradeInfo, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on verify upgrade information event.</summary>
        /// <param name="controllerStatus">A controllerStatus to process.</param>
        /// <param name="hostStatus">A hostStatus to process.</param>
        /// <param name="hostReason">A hostReason to process.</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnVerifyUpgradeInfo(EVerifyUpgradeResult controllerStatus, EVerifyUpgradeResult hostStatus, EForceUpgradeReason hostReason)
        {
            // Reached from the sink's onVerifyUpgradeInfo; the two status values and the reason
            // reach handlers in the same order and unchanged.
            IUpgradeViewModel.OnVerifyUpgradeInfoDelegate handler = this.m_onVerifyUpgradeInfo;
            if ((handler != null))
            {
                handler.Invoke(controllerStatus, hostStatus, hostReason);
            }
        }
        
        /// <summary>Event queue for <c>OnSyncUpgradingStatus</c> event.</summary>
        private IUpgradeViewModel.OnSyncUpgradingStatusDelegate m_onSyncUpgradingStatus;
        
        public virtual event IUpgradeViewModel.OnSyncUpgradingStatusDelegate OnSyncUpgradingStatus
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onSyncUpgradingStatus = ((IUpgradeViewModel.OnSyncUpgradingStatusDelegate)(System.Delegate.Combine(this.m_onSyncUpgradingStatus, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onSyncUpgradingStatus = ((IUpgradeViewModel.OnSyncUpgradingStatusDelegate)(System.Delegate.Remove(this.m_onSyncUpgradingStatus, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on synchronise upgrading status event.</summary>
        /// <param name="status">A status to process.</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnSyncUpgradingStatus(EUpgradingStatus status)
        {
            // Handlers run synchronously on the thread the source uses to call the sink's
            // onSyncUpgradingStatus.
            IUpgradeViewModel.OnSyncUpgradingStatusDelegate handler = this.m_onSyncUpgradingStatus;
            if ((handler != null))
            {
                handler.Invoke(status);
            }
        }
        
        /// <summary>Event queue for <c>OnSyncUpgradingResult</c> event.</summary>
        private IUpgradeViewModel.OnSyncUpgradingResultDelegate m_onSyncUpgradingResult;
        
        public virtual event IUpgradeViewModel.OnSyncUpgradingResultDelegate OnSyncUpgradingResult
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onSyncUpgradingResult = ((IUpgradeViewModel.OnSyncUpgradingResultDelegate)(System.Delegate.Combine(this.m_onSyncUpgradingResult, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onSyncUpgradingResult = ((IUpgradeViewModel.OnSyncUpgradingResultDelegate)(System.Delegate.Remove(this.m_onSyncUpgradingResult, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on synchronise upgrading result event.</summary>
        /// <param name="status">A status to process.</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnSyncUpgradingResult(EUpgradingResult status)
        {
            // Raised only from the sink's callback; the wrapper's public onSyncUpgradingResult
            // goes to the source instead and does not call this directly.
            IUpgradeViewModel.OnSyncUpgradingResultDelegate handler = this.m_onSyncUpgradingResult;
            if ((handler != null))
            {
                handler.Invoke(status);
            }
        }
        
        /// <summary>Event queue for <c>OnSyncUpgradingProcess</c> event.</summary>
        private IUpgradeViewModel.OnSyncUpgradingProcessDelegate m_onSyncUpgradingProcess;
        
        public virtual event IUpgradeViewModel.OnSyncUpgradingProcessDelegate OnSyncUpgradingProcess
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onSyncUpgradingProcess = ((IUpgradeViewModel.OnSyncUpgradingProcessDelegate)(System.Delegate.Combine(this.m_onSyncUpgradingProcess, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onSyncUpgradingProcess = ((IUpgradeViewModel.OnSyncUpgradingProcessDelegate)(System.Delegate.Remove(this.m_onSyncUpgradingProcess, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on synchronise upgrading process event.</summary>
        /// <param name="recvSize">A recvSize to process.</param>
        /// <param name="totalSize">A totalSize to process.</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnSyncUpgradingProcess(string recvSize, string totalSize)
        {
            // Both sizes arrive as strings and are passed on unparsed, so any numeric conversion
            // or formatting is up to the handler.
            IUpgradeViewModel.OnSyncUpgradingProcessDelegate handler = this.m_onSyncUpgradingProcess;
            if ((handler != null))
            {
                handler.Invoke(recvSize, totalSize);
            }
        }
        
        /// <summary>Event queue for <c>OnUpdateFinalUpgradeResult</c> event.</summary>
        private IUpgradeViewModel.OnUpdateFinalUpgradeResultDelegate m_onUpdateFinalUpgradeResult;
        
        public virtual event IUpgradeViewModel.OnUpdateFinalUpgradeResultDelegate OnUpdateFinalUpgradeResult
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_onUpdateFinalUpgradeResult = ((IUpgradeViewModel.OnUpdateFinalUpgradeResultDelegate)(System.Delegate.Combine(this.m_onUpdateFinalUpgradeResult, value)));
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onUpdateFinalUpgradeResult = ((IUpgradeViewModel.OnUpdateFinalUpgradeResultDelegate)(System.Delegate.Remove(this.m_onUpdateFinalUpgradeResult, value)));
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>Raises the on update final upgrade result event.</summary>
        /// <param name="status">A status to process.</param>
        /// <param name="reason">A reason to process.</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_OnUpdateFinalUpgradeResult(ERemoteUpgradeStatus status, ERemoteUpgradeFailedReason reason)
        {
            // status and reason come as a pair from the sink's onUpdateFinalUpgradeResult and are
            // handed to handlers unchanged.
            IUpgradeViewModel.OnUpdateFinalUpgradeResultDelegate handler = this.m_onUpdateFinalUpgradeResult;
            if ((handler != null))
            {
                handler.Invoke(status, reason);
            }
        }
        
        /// <summary>
        /// The lowercase lifecycle members forward exactly as Init and Clean do.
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
        /// Sinks added here are registered on the source directly and are not tracked by this
        /// wrapper, so CleanUp leaves them in place until removeSink is called for them.
        /// </summary>
        public virtual void addSink(IUpgradeViewModelSink sink)
        {
            this.m_source.addSink(sink);
            System.GC.KeepAlive(this);
        }
        
        public virtual void removeSink(IUpgradeViewModelSink sink)
        {
            this.m_source.removeSink(sink);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// This hands the result to the source rather than raising OnSyncUpgradingResult; the event
        /// fires only when the source calls back the registered sink.
        /// </summary>
        public virtual void onSyncUpgradingResult(EUpgradingResult status)
        {
            this.m_source.onSyncUpgradingResult(status);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Forwards to the source with no local state to reset here.
        /// </summary>
        public virtual void resetUpgradingResult()
        {
            this.m_source.resetUpgradingResult();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Like onSyncUpgradingResult, this passes recvSize and totalSize into the source
        /// unchanged; OnSyncUpgradingProcess fires only through the sink.
        /// </summary>
        public virtual void onSyncUpgradingProcess(string recvSize, string totalSize)
        {
            this.m_source.onSyncUpgradingProcess(recvSize, totalSize);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>Creates the target instance.</summary>
        /// <returns>The new target instance.</returns>
        private DranoNex.IUpgradeViewModel CreateTargetInstance()
        {
            // Builds a fresh source from the factory without assigning it or registering a sink,
            // so m_source and m_delegate stay as they are.
            DranoNex.IUpgradeViewModel result = DranoNex.IUpgradeViewModel.createInstance();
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
        
        /// <summary>A upgrade view model sink.</summary>
        private class _IUpgradeViewModelSink : IUpgradeViewModelSink, System.IDisposable
        {
            
            /// <summary>
            /// Back-reference to the wrapper whose raise_ methods each callback calls; null after
            /// ReleaseViewModel.
            /// </summary>
            private UpgradeViewModel m_viewModel;
            
            /// <summary>Initializes a new instance of the <see cref="UpgradeViewModel._IUpgradeViewModelSink"/> class.</summary>
            /// <param name="viewModel">The view model.</param>
            public _IUpgradeViewModelSink(UpgradeViewModel viewModel)
            {
                this.m_viewModel = viewModel;
            }
            
            /// <summary>Removes the view model described by viewModel.</summary>
            private void ReleaseViewModel()
            {
                // Any callback arriving after this dereferences null and throws
                // NullReferenceException, so the sink has to be off the source before it is
                // disposed.
                this.m_viewModel = null;
            }
            
            public virtual void onVerifyUpgradeInfo(EVerifyUpgradeResult controllerStatus, EVerifyUpgradeResult hostStatus, EForceUpgradeReason hostReason)
            {
                // Each sink callback calls the wrapper's protected raise_ method of the same name,
                // which a nested class is allowed to reach.
                this.m_viewModel.raise_OnVerifyUpgradeInfo(controllerStatus, hostStatus, hostReason);
                System.GC.KeepAlive(this);
            }
            
            public virtual void onSyncUpgradingStatus(EUpgradingStatus status)
            {
                this.m_viewModel.raise_OnSyncUpgradingStatus(status);
                System.GC.KeepAlive(this);
            }
            
            public virtual void onSyncUpgradingResult(EUpgradingResult status)
            {
                this.m_viewModel.raise_OnSyncUpgradingResult(status);
                System.GC.KeepAlive(this);
            }
            
            public virtual void onSyncUpgradingProcess(string recvSize, string totalSize)
            {
                // recvSize and totalSize pass through as the same strings the source supplied.
                this.m_viewModel.raise_OnSyncUpgradingProcess(recvSize, totalSize);
                System.GC.KeepAlive(this);
            }
            
            public virtual void onUpdateFinalUpgradeResult(ERemoteUpgradeStatus status, ERemoteUpgradeFailedReason reason)
            {
                this.m_viewModel.raise_OnUpdateFinalUpgradeResult(status, reason);
                System.GC.KeepAlive(this);
            }
            
            /// <summary>Dispose the object.</summary>
            /// <param name="disposing">The first value.</param>
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // Disposing only clears the back-reference; it does not call removeSink on any
                    // source.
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
