/*
 * Wraps a DranoNex.ITsThumbnailViewModel source so callers get a managed view model with
 * property-change notification and typed events. Calls flow one way: each lowercase method
 * forwards to m_source, and each property getter reads through the matching get method and caches
 * the result in its backing field. Updates flow the other way: a private sink registered on the
 * source receives onXUpdated callbacks, writes the new value through the private property setter,
 * which raises PropertyChanged, and then raises the matching typed event. Dispose removes the sink
 * before it cleans and drops the source. GC.KeepAlive(this) after each source call keeps the
 * wrapper reachable until that call returns.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DranoNex;



namespace DranoNex.ViewModels
{
    
    /// <summary>
    /// Init/init and Clean/clean are two pairs that forward to the same source calls. The five
    /// properties share one pattern: reads always ask the source, and the backing field is written
    /// on every read and every update.
    /// </summary>
    public class TsThumbnailViewModel: INotifyPropertyChanged, ITsThumbnailViewModel, IDisposable
    {
        /// <summary>
        /// Backing delegate for PropertyChanged. It is null until the first handler subscribes.
        /// </summary>
        private PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// Last viewport read through the getter or pushed by the sink.
        /// </summary>
        private DranoNex.IViewPortViewModel m_thumbnailViewPort;

        /// <summary>
        /// Each get calls the source again and refreshes the field. Only the sink's update path
        /// calls the private setter, so only that path raises PropertyChanged.
        /// </summary>
        public virtual DranoNex.IViewPortViewModel ThumbnailViewPort
        {
            get
            {
                DranoNex.IViewPortViewModel result = getThumbnailViewPort();
                m_thumbnailViewPort = result;
                return result;
            }
            private set
            {
                m_thumbnailViewPort = value;
                // The name string must match the property name exactly, or bindings on
                // ThumbnailViewPort will not refresh. The sender is this wrapper, not the source.
                raise_PropertyChanged(this, new PropertyChangedEventArgs("ThumbnailViewPort"));
            }
        }

        
        /// <summary>
        /// Handlers for the typed OnThumbnailViewPort event. onThumbnailViewPortUpdated invokes
        /// them after PropertyChanged has fired.
        /// </summary>
        private ITsThumbnailViewModel.OnThumbnailViewPortDelegate m_onThumbnailViewPort;
        private DranoNex.EIconPosition m_position;

        /// <summary>
        /// Follows the same read-through pattern as ThumbnailViewPort. Each get calls getPosition
        /// on the source and stores the result.
        /// </summary>
        public virtual DranoNex.EIconPosition Position
        {
            get
            {
                DranoNex.EIconPosition result = getPosition();
                m_position = result;
                return result;
            }
            private set
            {
                m_position = value;
                // Raised only from the sink's onPositionUpdated. Reading Position never raises it,
                // even when the value read differs from the field.
                raise_PropertyChanged(this, new PropertyChangedEventArgs("Position"));
            }
        }

        
        /// <summary>
        /// Handlers for OnPosition, which onPositionUpdated raises right after PropertyChanged for
        /// "Position".
        /// </summary>
        private ITsThumbnailViewModel.OnPositionDelegate m_onPosition;
        private DranoNex.EIconSize m_size;

        /// <summary>
        /// Each get calls getSize on the source and stores the result. The private setter is
        /// reached only from onSizeUpdated.
        /// </summary>
        public virtual DranoNex.EIconSize Size
        {
            get
            {
                DranoNex.EIconSize result = getSize();
                m_size = result;
                return result;
            }
            private set
            {
                m_size = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("Size"));
            }
        }

        
        /// <summary>
        /// Handlers for OnSize, which onSizeUpdated raises right after PropertyChanged for "Size".
        /// </summary>
        private ITsThumbnailViewModel.OnSizeDelegate m_onSize;
        private bool m_isVisible;

        public virtual bool IsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The round trip through a byte leaves the value unchanged. If getIsVisible
                // returns true, result is 1, the field becomes true and true is returned. If it
                // returns false, result is 0 and false is returned.
                byte result = (getIsVisible() ? (byte) 1 : (byte) 0);
                m_isVisible = (result != 0);
                return result != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            private set
            {
                m_isVisible = value;
                // Raised only from onIsVisibleUpdated. A plain read of IsVisible does not notify.
                raise_PropertyChanged(this, new PropertyChangedEventArgs("IsVisible"));
            }
        }

        
        /// <summary>
        /// Handlers for OnIsVisible, which onIsVisibleUpdated raises right after PropertyChanged
        /// for "IsVisible".
        /// </summary>
        private ITsThumbnailViewModel.OnIsVisibleDelegate m_onIsVisible;
        private bool m_enable;

        public virtual bool Enable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Same byte round trip as IsVisible. For example, a false from getEnable gives 0,
                // so the field and the return value are both false.
                byte result = (getEnable() ? (byte) 1 : (byte) 0);
                m_enable = (result != 0);
                return result != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            private set
            {
                m_enable = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("Enable"));
            }
        }

        
        /// <summary>
        /// Handlers for OnEnable, which onEnableUpdated raises right after PropertyChanged for
        /// "Enable".
        /// </summary>
        private ITsThumbnailViewModel.OnEnableDelegate m_onEnable;
        /// <summary>
        /// These two notifications carry no value and no property backs them. Their sink callbacks
        /// raise only the typed event and never PropertyChanged.
        /// </summary>
        private ITsThumbnailViewModel.OnNoNetworkConnectionDelegate m_onNoNetworkConnection;
        private ITsThumbnailViewModel.OnAdjustFailedDelegate m_onAdjustFailed;


        /// <summary>
        /// The sink currently registered with m_source. It is kept so the same instance can be
        /// removed again.
        /// </summary>
        private TsThumbnailViewModelSink m_delegate;

        /// <summary>
        /// The source every call forwards to. FinalRelease sets it to null, after which property
        /// reads and forwarding methods dereference null.
        /// </summary>
        private DranoNex.ITsThumbnailViewModel m_source;

        ///<summary>Constructor of TsThumbnailViewModel</summary>
        public TsThumbnailViewModel(DranoNex.ITsThumbnailViewModel source)
        {
            // A null source throws at the addSink call inside SetViewModelSource.
            SetViewModelSource(source);
        }

        ///<summary>Constructor of TsThumbnailViewModel</summary>
        public TsThumbnailViewModel()
        {
            // Creates the source itself. The sink registration that follows repeats
            // SetViewModelSource, except that there is no old sink to remove.
            DranoNex.ITsThumbnailViewModel src = DranoNex.ITsThumbnailViewModel.createInstance();
            GC.KeepAlive(this);
            
            m_source = src;
            
            TsThumbnailViewModelSink sink = new TsThumbnailViewModelSink(this);
            m_delegate = sink;
            
            m_source.addSink(sink);
            
            GC.KeepAlive(this);
        }

        //Release the sink and the native source.
        private void FinalRelease() 
        {
            // Makes a repeated Dispose do nothing, because the first call leaves m_source null.
            if (m_source == null)
            {
                return;
            }
            // The sink is removed before clean so that no update reaches a wrapper being disposed.
            m_source.removeSink(m_delegate);
            m_delegate = null;
            
            // The source is cleaned even when the caller supplied it through the constructor or
            // SetViewModelSource.
            m_source.clean();
            m_source = null;
        }


        ///<summary>Decorate the child TsThumbnailViewModel Initialize method.</summary>
        public virtual void Init()
        {
            m_source.init();
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel Clean method.</summary>
        public virtual void Clean()
        {
            m_source.clean();
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel SetViewModelSource method.</summary>
        public virtual void SetViewModelSource(DranoNex.ITsThumbnailViewModel source)
        {
            // Before the switch, the old sink is detached from the old source, so the old source's
            // updates no longer reach this wrapper's sink. On the first call both fields are null
            // and this is skipped.
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            
            // Each new source gets its own new sink. The cached property fields keep the previous
            // source's last values until the next read or update.
            TsThumbnailViewModelSink sink = new TsThumbnailViewModelSink(this);
            m_delegate = sink;
            
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel PropertyChanged event.</summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so two threads subscribing at once cannot lose
            // one handler from the combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_propertyChanged = (PropertyChangedEventHandler) Delegate.Combine(m_propertyChanged, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged = (PropertyChangedEventHandler) Delegate.Remove(m_propertyChanged, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsThumbnailViewModel PropertyChanged method.</summary>
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copies the delegate to a local, so a concurrent unsubscribe between the check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler evt = m_propertyChanged;
            if(evt != null)
            {
                evt(sender, e);
            }
        }

        ///<summary>Decorate the child TsThumbnailViewModel OnThumbnailViewPort event.</summary>
        public virtual event ITsThumbnailViewModel.OnThumbnailViewPortDelegate OnThumbnailViewPort
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The typed events below use the same synchronized Combine/Remove pattern as
                // PropertyChanged.
                m_onThumbnailViewPort = (ITsThumbnailViewModel.OnThumbnailViewPortDelegate) Delegate.Combine(m_onThumbnailViewPort, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onThumbnailViewPort = (ITsThumbnailViewModel.OnThumbnailViewPortDelegate) Delegate.Remove(m_onThumbnailViewPort, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsThumbnailViewModel OnThumbnailViewPort method.</summary>
        protected virtual void raise_OnThumbnailViewPort(DranoNex.IViewPortViewModel thumbnailViewPort)
        {
            // This and the other raise_ methods below copy the delegate to a local before the null
            // check, for the same reason as raise_PropertyChanged.
            ITsThumbnailViewModel.OnThumbnailViewPortDelegate evt = m_onThumbnailViewPort;
            if(evt != null)
            {
                evt(thumbnailViewPort);
            }
        }

        ///<summary>Decorate the child TsThumbnailViewModel OnPosition event.</summary>
        public virtual event ITsThumbnailViewModel.OnPositionDelegate OnPosition
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onPosition = (ITsThumbnailViewModel.OnPositionDelegate) Delegate.Combine(m_onPosition, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onPosition = (ITsThumbnailViewModel.OnPositionDelegate) Delegate.Remove(m_onPosition, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsThumbnailViewModel OnPosition method.</summary>
        protected virtual void raise_OnPosition(DranoNex.EIconPosition position)
        {
            // Receives the position the sink was given, which is also the value now stored in
            // m_position.
            ITsThumbnailViewModel.OnPositionDelegate evt = m_onPosition;
            if(evt != null)
            {
                evt(position);
            }
        }

        ///<summary>Decorate the child TsThumbnailViewModel OnSize event.</summary>
        public virtual event ITsThumbnailViewModel.OnSizeDelegate OnSize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onSize = (ITsThumbnailViewModel.OnSizeDelegate) Delegate.Combine(m_onSize, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onSize = (ITsThumbnailViewModel.OnSizeDelegate) Delegate.Remove(m_onSize, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsThumbnailViewModel OnSize method.</summary>
        protected virtual void raise_OnSize(DranoNex.EIconSize size)
        {
            ITsThumbnailViewModel.OnSizeDelegate evt = m_onSize;
            if(evt != null)
            {
                evt(size);
            }
        }

        ///<summary>Decorate the child TsThumbnailViewModel OnIsVisible event.</summary>
        public virtual event ITsThumbnailViewModel.OnIsVisibleDelegate OnIsVisible
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onIsVisible = (ITsThumbnailViewModel.OnIsVisibleDelegate) Delegate.Combine(m_onIsVisible, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onIsVisible = (ITsThumbnailViewModel.OnIsVisibleDelegate) Delegate.Remove(m_onIsVisible, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsThumbnailViewModel OnIsVisible method.</summary>
        protected virtual void raise_OnIsVisible([MarshalAs(UnmanagedType.U1)] bool isVisible)
        {
            ITsThumbnailViewModel.OnIsVisibleDelegate evt = m_onIsVisible;
            if(evt != null)
            {
                evt(isVisible);
            }
        }

        ///<summary>Decorate the child TsThumbnailViewModel OnEnable event.</summary>
        public virtual event ITsThumbnailViewModel.OnEnableDelegate OnEnable
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onEnable = (ITsThumbnailViewModel.OnEnableDelegate) Delegate.Combine(m_onEnable, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onEnable = (ITsThumbnailViewModel.OnEnableDelegate) Delegate.Remove(m_onEnable, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsThumbnailViewModel OnEnable method.</summary>
        protected virtual void raise_OnEnable([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            ITsThumbnailViewModel.OnEnableDelegate evt = m_onEnable;
            if(evt != null)
            {
                evt(enable);
            }
        }

        ///<summary>Decorate the child TsThumbnailViewModel OnNoNetworkConnection event.</summary>
        public virtual event ITsThumbnailViewModel.OnNoNetworkConnectionDelegate OnNoNetworkConnection
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onNoNetworkConnection = (ITsThumbnailViewModel.OnNoNetworkConnectionDelegate) Delegate.Combine(m_onNoNetworkConnection, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onNoNetworkConnection = (ITsThumbnailViewModel.OnNoNetworkConnectionDelegate) Delegate.Remove(m_onNoNetworkConnection, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsThumbnailViewModel OnNoNetworkConnection method.</summary>
        protected virtual void raise_OnNoNetworkConnection()
        {
            // There is no argument to pass, so handlers learn only that the source reported the
            // condition.
            ITsThumbnailViewModel.OnNoNetworkConnectionDelegate evt = m_onNoNetworkConnection;
            if(evt != null)
            {
                evt();
            }
        }

        ///<summary>Decorate the child TsThumbnailViewModel OnAdjustFailed event.</summary>
        public virtual event ITsThumbnailViewModel.OnAdjustFailedDelegate OnAdjustFailed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onAdjustFailed = (ITsThumbnailViewModel.OnAdjustFailedDelegate) Delegate.Combine(m_onAdjustFailed, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onAdjustFailed = (ITsThumbnailViewModel.OnAdjustFailedDelegate) Delegate.Remove(m_onAdjustFailed, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsThumbnailViewModel OnAdjustFailed method.</summary>
        protected virtual void raise_OnAdjustFailed()
        {
            // Like raise_OnNoNetworkConnection, this carries no data and has no property
            // counterpart.
            ITsThumbnailViewModel.OnAdjustFailedDelegate evt = m_onAdjustFailed;
            if(evt != null)
            {
                evt();
            }
        }

        ///<summary>Decorate the child TsThumbnailViewModel Initialize method.</summary>
        public virtual void init()
        {
            m_source.init();
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel Clean method.</summary>
        public virtual void clean()
        {
            m_source.clean();
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel AddSink method.</summary>
        public virtual void addSink(ITsThumbnailViewModelSink sink)
        {
            m_source.addSink(sink);
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel RemoveSink method.</summary>
        public virtual void removeSink(ITsThumbnailViewModelSink sink)
        {
            m_source.removeSink(sink);
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel getThumbnailViewPort method.</summary>
        public virtual DranoNex.IViewPortViewModel getThumbnailViewPort()
        {
            // The ThumbnailViewPort getter calls this method, so overriding it changes what the
            // property returns and caches.
            DranoNex.IViewPortViewModel result = m_source.getThumbnailViewPort();
            GC.KeepAlive(this);
            return result;
        }

        ///<summary>Decorate the child TsThumbnailViewModel getPosition method.</summary>
        public virtual DranoNex.EIconPosition getPosition()
        {
            // Position's getter reads through this method, so an override also decides the cached
            // m_position.
            DranoNex.EIconPosition result = m_source.getPosition();
            GC.KeepAlive(this);
            return result;
        }

        ///<summary>Decorate the child TsThumbnailViewModel getSize method.</summary>
        public virtual DranoNex.EIconSize getSize()
        {
            // Size's getter reads through this method, so an override also decides the cached
            // m_size.
            DranoNex.EIconSize result = m_source.getSize();
            GC.KeepAlive(this);
            return result;
        }

        ///<summary>Decorate the child TsThumbnailViewModel getIsVisible method.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsVisible()
        {
            // IsVisible's getter reads through this method before the byte round trip.
            bool result = m_source.getIsVisible();
            GC.KeepAlive(this);
            return result;
        }

        ///<summary>Decorate the child TsThumbnailViewModel setIsVisible method.</summary>
        public virtual void setIsVisible([MarshalAs(UnmanagedType.U1)] bool isVisible)
        {
            // Only forwards the request. The cached field and the PropertyChanged and OnIsVisible
            // notifications are updated only through the sink's onIsVisibleUpdated callback, not
            // here.
            m_source.setIsVisible(isVisible);
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel setPosition method.</summary>
        public virtual void setPosition(DranoNex.EIconPosition position)
        {
            // As with setIsVisible, Position's field and events change only when onPositionUpdated
            // is called.
            m_source.setPosition(position);
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel setSize method.</summary>
        public virtual void setSize(DranoNex.EIconSize size)
        {
            // Size's field and events change only through onSizeUpdated, not through this call.
            m_source.setSize(size);
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsThumbnailViewModel getEnable method.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getEnable()
        {
            // Enable's getter reads through this method. There is no setEnable, so Enable changes
            // only through the source and onEnableUpdated.
            bool result = m_source.getEnable();
            GC.KeepAlive(this);
            return result;
        }

        ///<summary>Decorate the child TsThumbnailViewModel setActiveCellSize method.</summary>
        public virtual void setActiveCellSize(double width, double height)
        {
            // Width and height are passed through unchanged. No range is checked here.
            m_source.setActiveCellSize(width, height);
            
            GC.KeepAlive(this);
        }


        ///<summary>Create a native instance.</summary>
        private DranoNex.ITsThumbnailViewModel CreateTargetInstance()
        {
            // Makes the same createInstance call that the parameterless constructor uses.
            DranoNex.ITsThumbnailViewModel src = DranoNex.ITsThumbnailViewModel.createInstance();
            GC.KeepAlive(this);
            
            return src;
        }


        ///<summary>Release the sink and the native source when disposing.</summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Resources are released only on the explicit Dispose path, when disposing is true.
            if(disposing)
            {
                FinalRelease();
            }
        }

        ///<summary>Release the sink and the native source.</summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that no finalizer work remains after the sink and the source have
            // been released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        
        /// <summary>
        /// Receives callbacks from the source and turns each one into property and event updates on
        /// the owning wrapper.
        /// </summary>
        private class TsThumbnailViewModelSink: ITsThumbnailViewModelSink, IDisposable
        {
            /// <summary>
            /// Back-reference to the owning wrapper. Every callback dereferences it, so it must be
            /// non-null whenever the source can call this sink.
            /// </summary>
            private TsThumbnailViewModel m_viewModel;

            public TsThumbnailViewModelSink(TsThumbnailViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            //Drop the view model reference.
            private void SinkFinalRelease() 
            {
                m_viewModel = null;
            }

            public virtual void onThumbnailViewPortUpdated(DranoNex.IViewPortViewModel thumbnailViewPort)
            {
                // The property is set first, which raises PropertyChanged, and the typed event is
                // raised after it. PropertyChanged handlers therefore run before
                // OnThumbnailViewPort handlers, and both see the new value.
                m_viewModel.ThumbnailViewPort = thumbnailViewPort;
                m_viewModel.raise_OnThumbnailViewPort(thumbnailViewPort);
                
                GC.KeepAlive(this);
            }
            
            public virtual void onPositionUpdated(DranoNex.EIconPosition position)
            {
                // The order is the same: PropertyChanged("Position") fires, then OnPosition with
                // the same value.
                m_viewModel.Position = position;
                m_viewModel.raise_OnPosition(position);
                
                GC.KeepAlive(this);
            }
            
            public virtual void onSizeUpdated(DranoNex.EIconSize size)
            {
                // PropertyChanged("Size") fires first, then OnSize with the same value.
                m_viewModel.Size = size;
                m_viewModel.raise_OnSize(size);
                
                GC.KeepAlive(this);
            }
            
            public virtual void onIsVisibleUpdated([MarshalAs(UnmanagedType.U1)] bool isVisible)
            {
                // PropertyChanged("IsVisible") fires first, then OnIsVisible. Both report the
                // value in isVisible.
                m_viewModel.IsVisible = isVisible;
                m_viewModel.raise_OnIsVisible(isVisible);
                
                GC.KeepAlive(this);
            }
            
            public virtual void onEnableUpdated([MarshalAs(UnmanagedType.U1)] bool enable)
            {
                // PropertyChanged("Enable") fires first, then OnEnable with the same flag.
                m_viewModel.Enable = enable;
                m_viewModel.raise_OnEnable(enable);
                
                GC.KeepAlive(this);
            }
            
            public virtual void onNoNetworkConnection()
            {
                // No property is involved, so only the typed event is raised.
                m_viewModel.raise_OnNoNetworkConnection();
                
                GC.KeepAlive(this);
            }
            
            public virtual void onAdjustFailed()
            {
                // Only the typed event is raised. No cached state changes.
                m_viewModel.raise_OnAdjustFailed();
                
                GC.KeepAlive(this);
            }
            

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if(disposing)
                {
                    // After this, every callback above would dereference null, so the sink has to
                    // be removed from the source before it is disposed.
                    m_viewModel = null;
                }
            }

            ///<summary>Drop the view model reference.</summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }
        }
    }
}
