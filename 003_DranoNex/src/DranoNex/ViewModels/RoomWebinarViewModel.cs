namespace DranoNex.ViewModels
{
    
    /// <summary>
    /// A ViewModel to load and trigger to webview2 load and NOT directly operate.
    /// </summary>
    public class RoomWebinarViewModel : System.ComponentModel.INotifyPropertyChanged, IRoomWebinarViewModel, System.IDisposable
    {
        /// <summary>
        /// Wraps an existing native view model and subscribes a private sink so OnLeaveWebinar
        /// reaches this wrapper.
        /// </summary>
        public RoomWebinarViewModel(DranoNex.IRoomWebinarViewModel source)
        {
            SetViewModelSource(source);
        }
        
        public RoomWebinarViewModel()
        {
            m_source = DranoNex.IRoomWebinarViewModel.createInstance();
            System.GC.KeepAlive(this);
            var handler = new RoomWebinarViewModelSink(this);
            m_delegate = handler;
            m_source.addSink(handler);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The sink is removed before clean, so clean cannot raise OnLeaveWebinar through a sink
        /// being torn down.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
            {
                return;
            }
            m_source.removeSink(m_delegate);
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }
        
        public virtual void Init()
        {
            m_source.init();
            System.GC.KeepAlive(this);
        }
        
        public virtual void Clean()
        {
            m_source.clean();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The sink is unsubscribed from any earlier source before the new one is set.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IRoomWebinarViewModel source)
        {
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            var handler = new RoomWebinarViewModelSink(this);
            m_delegate = handler;
            m_source.addSink(handler);
            System.GC.KeepAlive(this);
        }
        
        public virtual event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        
        protected virtual void raise_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs? e)
        {
            PropertyChanged?.Invoke(sender, e);
        }
         
        public virtual event IRoomWebinarViewModel.OnLeaveWebinarDelegate? OnLeaveWebinar;
        
        protected virtual void raise_OnLeaveWebinar()
        {
            OnLeaveWebinar?.Invoke();
        }
        
        /// <summary>
        ///     Add a sink to be notified about this instance.
        /// </summary>
        /// <param name="sink">sink</param>
        public virtual void addSink(DranoNex.IRoomWebinarViewModelSink sink)
        {
            m_source.addSink(sink);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Remove a sink to not be notified about this instance.
        /// </summary>
        /// <param name="sink">sink</param>
        public virtual void removeSink(DranoNex.IRoomWebinarViewModelSink sink)
        {
            m_source.removeSink(sink);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Sets the webviewSink.
        /// </summary>
        /// <param name="viewSink">The viewSink to set.</param>
        public virtual void setWebviewSink(DranoNex.ISharpWebviewSink viewSink)
        {
            m_source.setWebviewSink(viewSink);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Notify webview is navigating.
        /// </summary>
        public virtual void navigateStarting()
        {
            m_source.navigateStarting();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Notify webview finish navigating.
        /// </summary>
        /// <param name="success">The navitage result.</param>
        /// <param name="webviewStatus">The webview status, return by webview core when failed.</param>
        public virtual void navigateCompleted(bool success, string webviewStatus)
        {
            // webviewStatus carries meaning only when success is false.
            m_source.navigateCompleted(success, webviewStatus);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Get customized UserAgent of webview2
        /// </summary>
        /// <returns>userAgent string</returns>
        public virtual string getUserAgent()
        {
            var result = m_source.getUserAgent();
            System.GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        ///     Get if the button to join webinar as an attendee can be displayed.
        /// </summary>
        /// <returns>true if the button eligible to display</returns>
        public virtual bool getWebinarTryAgainStatus()
        {
            var result = m_source.getWebinarTryAgainStatus();
            System.GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        ///     Get the url of webview2. Will work only when room is host and has joined the webinar.
        /// </summary>
        /// <param name="requestHtml">true when trying to get original panelist html, or false will return the webinar url</param>
        /// <returns>webinar url</returns>
        public virtual string getWebinarUrl(bool requestHtml)
        {
            var result = m_source.getWebinarUrl(requestHtml);
            System.GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        /// Process when panelist join webinar URL load failed
        /// </summary>
        /// <param name="ereason">joinfailed_reason</param>
        public virtual void initFailed(int ereason)
        {
            m_source.initFailed(ereason);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Init before use, this function is needed.
        /// </summary>
        public virtual void init()
        {
            m_source.init();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Release after use, this function is needed.
        /// </summary>
        public virtual void clean()
        {
            m_source.clean();
            System.GC.KeepAlive(this);
        }

        private DranoNex.IRoomWebinarViewModel CreateTargetInstance()
        {
            var target = DranoNex.IRoomWebinarViewModel.createInstance();
            System.GC.KeepAlive(this);
            return target;
        }
        
        /// <summary>
        /// Only explicit disposal unsubscribes and cleans the native source; without it the native
        /// side keeps calling the sink.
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
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        ///     Sink wrapper.
        /// </summary>
        private class RoomWebinarViewModelSink : DranoNex.IRoomWebinarViewModelSink , System.IDisposable
        {
            private DranoNex.ViewModels.RoomWebinarViewModel? m_viewModel;

            public RoomWebinarViewModelSink(DranoNex.ViewModels.RoomWebinarViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            private void ReleaseViewModel()
            {
                m_viewModel = null;
            }
            
            /// <summary>
            /// Throws NullReferenceException if called after the sink's Dispose cleared
            /// m_viewModel.
            /// </summary>
            public virtual void onLeaveWebinar()
            {
                m_viewModel.raise_OnLeaveWebinar();
                System.GC.KeepAlive(this);
            }
            
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    m_viewModel = null;
                }
            }
            
            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
                System.GC.KeepAlive(this);
            }
        }

        private RoomWebinarViewModel.RoomWebinarViewModelSink? m_delegate;

        private DranoNex.IRoomWebinarViewModel m_source;
    }
    
}
