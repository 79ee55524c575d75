/*
 * Wraps an IRoomSplashViewModel source in a .NET class so UI code can use ordinary C# events. Each
 * public method forwards to m_source and returns its result unchanged. Notifications come back
 * through a private sink registered with the source; each sink callback calls the matching raise_
 * method, which fires the event on this wrapper. The wrapper either creates its own source or
 * takes one from the caller. Dispose unregisters the sink, cleans the source and drops the
 * reference.
 */
namespace DranoNex.ViewModels
{

    /// <summary>
    ///     ViewModel for Room splash page(Loading page).
    /// </summary>
    public class RoomSplashViewModel : System.ComponentModel.INotifyPropertyChanged, IRoomSplashViewModel, System.IDisposable
    {
        /// <summary>
        /// m_source is still null here, so SetViewModelSource skips the removal step and only
        /// attaches a new sink to the given source.
        /// </summary>
        public RoomSplashViewModel(DranoNex.IRoomSplashViewModel source)
        {
            SetViewModelSource(source);
        }
        
        public RoomSplashViewModel()
        {
            // The parameterless form gets its own source from the factory and attaches a sink by
            // hand, repeating SetViewModelSource minus the removal of an earlier sink.
            m_source = DranoNex.IRoomSplashViewModel.createInstance();
            // Each GC.KeepAlive(this) keeps this wrapper reachable up to that point, so it cannot
            // be collected while a call into the source is still under way.
            System.GC.KeepAlive(this);
            var handler = new RoomSplashViewModelSink(this);
            m_delegate = handler;
            m_source.addSink(handler);
            System.GC.KeepAlive(this);
        }
        
        private void ReleaseSource()
        {
            // After a first release m_source is null, so a second Dispose returns here and the
            // source is never cleaned twice.
            if (m_source == null)
            {
                return;
            }
            // Only this wrapper's own sink is detached; sinks added by callers through addSink
            // stay registered. Detaching comes before clean so the source stops calling back into
            // the wrapper first.
            m_source.removeSink(m_delegate);
            m_delegate = null;
            // The source is cleaned here even when the caller passed it in rather than this class
            // creating it.
            m_source.clean();
            m_source = null;
        }
        
        /// <summary>
        /// Init and init, like Clean and clean, make the same call on the source, so either name
        /// may be used.
        /// </summary>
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
        /// Removes the sink from any earlier source before replacing m_source, so a previous
        /// source no longer calls into this wrapper.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IRoomSplashViewModel source)
        {
            // The old source only loses this wrapper's sink; it is not cleaned. That remains the
            // caller's job.
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            // A fresh sink is made on every call, so two sources never share one sink object.
            var handler = new RoomSplashViewModelSink(this);
            m_delegate = handler;
            m_source.addSink(handler);
            System.GC.KeepAlive(this);
        }
        
        public virtual event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        
        protected virtual void raise_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs? e)
        {
            PropertyChanged?.Invoke(sender, e);
        }
      
        /// <summary>
        ///     notify UI to show pair UI
        /// </summary>
        public virtual event IRoomSplashViewModel.OnShowPairUiDelegate? OnShowPairUi;
        
        protected virtual void raise_OnShowPairUi()
        {
            // Reached only through the sink's onShowPairUi; with no handler attached, the
            // null-conditional call does nothing. The other raise_ methods work the same way.
            OnShowPairUi?.Invoke();
        }
                
        public virtual event IRoomSplashViewModel.OnShowSelectRoomUiDelegate? OnShowSelectRoomUi;
        
        protected virtual void raise_OnShowSelectRoomUi()
        {
            OnShowSelectRoomUi?.Invoke();
        }
                
        public virtual event IRoomSplashViewModel.OnShowHomeUiDelegate? OnShowHomeUi;
        
        protected virtual void raise_OnShowHomeUi()
        {
            OnShowHomeUi?.Invoke();
        }

        /// <summary>
        ///     notify UI to show recover meeting UI
        /// </summary>
        public virtual event IRoomSplashViewModel.OnShowRecoverMeetingUiDelegate? OnShowRecoverMeetingUi;
        
        protected virtual void raise_OnShowRecoverMeetingUi()
        {
            OnShowRecoverMeetingUi?.Invoke();
        }
                
        public virtual event IRoomSplashViewModel.OnJoinWebinarDelegate? OnJoinWebinar;
        
        protected virtual void raise_OnJoinWebinar(long hwnd)
        {
            // The hwnd value from the source reaches subscribers unchanged.
            OnJoinWebinar?.Invoke(hwnd);
        }
        
        /// <summary>
        /// Notify UI to show loading page before fetch webinar start url.
        /// </summary>
        public virtual event IRoomSplashViewModel.OnShowWebinarLoadingPageDelegate? OnShowWebinarLoadingPage;
        
        protected virtual void raise_OnShowWebinarLoadingPage()
        {
            OnShowWebinarLoadingPage?.Invoke();
        }
        
        /// <summary>
        /// Notify UI to hide loading page when webinar start url is fetched.
        /// </summary>
        public virtual event IRoomSplashViewModel.OnHideWebinarLoadingPageDelegate? OnHideWebinarLoadingPage;
        
        protected virtual void raise_OnHideWebinarLoadingPage()
        {
            OnHideWebinarLoadingPage?.Invoke();
        }
        
        /// <summary>
        ///     Add a sink to be notified about this instance.
        /// </summary>
        /// <param name="sink">sink</param>
        public virtual void addSink(DranoNex.IRoomSplashViewModelSink sink)
        {
            // The caller's sink is registered directly with the source, so it gets the source's
            // callbacks itself rather than this wrapper's events.
            m_source.addSink(sink);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Remove a sink to not be notified about this instance.
        /// </summary>
        /// <param name="sink">sink</param>
        public virtual void removeSink(DranoNex.IRoomSplashViewModelSink sink)
        {
            m_source.removeSink(sink);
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
        
        /// <summary>
        ///     Check next step.
        /// </summary>
        public virtual void checkNextStep()
        {
            // Returns nothing; any resulting page change reaches the UI only through the sink
            // callbacks and the events they raise.
            m_source.checkNextStep();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Bind Room info with input sipCallId.
        /// </summary>
        /// <param name="id">portable sip call id</param>
        public virtual void bindDisplayInfo(string id)
        {
            m_source.bindDisplayInfo(id);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Check if RoomSystem is loading webinar panelist page.
        /// </summary>
        /// <returns>true, if is loading webinar panelist</returns>
        public virtual bool isLoadingWebinarPanelist()
        {
            // The result is stored before KeepAlive so the wrapper stays reachable for the whole
            // source call.
            var result = m_source.isLoadingWebinarPanelist();
            System.GC.KeepAlive(this);
            return result;
        }

        private DranoNex.IRoomSplashViewModel CreateTargetInstance()
        {
            // Builds a source the same way the parameterless constructor does, but attaches no
            // sink and stores nothing.
            var target = DranoNex.IRoomSplashViewModel.createInstance();
            System.GC.KeepAlive(this);
            return target;
        }
        
        protected virtual void Dispose(bool disposing)
        {
            // The class declares no finalizer, so only the disposing path does work. It releases
            // the source.
            if (disposing)
            {
                ReleaseSource();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize after the release stops the runtime from running a finalizer for
            // this object later.
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        ///     Sink wrapper.
        /// </summary>
        private class RoomSplashViewModelSink : DranoNex.IRoomSplashViewModelSink , System.IDisposable
        {
            /// <summary>
            /// A back-reference used to raise events on the owning wrapper. It is set once in the
            /// constructor and set to null by Dispose or ReleaseViewModel.
            /// </summary>
            private DranoNex.ViewModels.RoomSplashViewModel? m_viewModel;

            public RoomSplashViewModelSink(DranoNex.ViewModels.RoomSplashViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            private void ReleaseViewModel()
            {
                m_viewModel = null;
            }
            
            public virtual void onShowPairUi()
            {
                // The sink holds no state besides m_viewModel; each callback just passes the
                // source's notification to the wrapper's matching event.
                m_viewModel.raise_OnShowPairUi();
                System.GC.KeepAlive(this);
            }
            
            public virtual void onShowSelectRoomUi()
            {
                m_viewModel.raise_OnShowSelectRoomUi();
                System.GC.KeepAlive(this);
            }

            public virtual void onShowHomeUi()
            {
                m_viewModel.raise_OnShowHomeUi();
                System.GC.KeepAlive(this);
            }

            public virtual void onShowRecoverMeetingUi()
            {
                m_viewModel.raise_OnShowRecoverMeetingUi();
                System.GC.KeepAlive(this);
            }

            public virtual void onJoinWebinar(long hwnd)
            {
                // hwnd is passed through as received from the source.
                m_viewModel.raise_OnJoinWebinar(hwnd);
                System.GC.KeepAlive(this);
            }
            
            public virtual void onShowWebinarLoadingPage()
            {
                m_viewModel.raise_OnShowWebinarLoadingPage();
                System.GC.KeepAlive(this);
            }
            
            public virtual void onHideWebinarLoadingPage()
            {
                m_viewModel.raise_OnHideWebinarLoadingPage();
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

        /// <summary>
        /// The sink this wrapper registered with m_source. SetViewModelSource replaces it and
        /// ReleaseSource clears it.
        /// </summary>
        private RoomSplashViewModel.RoomSplashViewModelSink? m_delegate;

        /// <summary>
        /// Target of every forwarded call; it is null only after ReleaseSource.
        /// </summary>
        private DranoNex.IRoomSplashViewModel m_source;
    }

}
