using System;
using System.ComponentModel;

namespace DranoNex.ViewModels
{
    /// <summary>
    /// Wraps an IActiveSpeakerViewModel source, forwards calls to it and turns its sink callbacks
    /// into .NET events.
    /// </summary>
    public class ActiveSpeakerViewModel : INotifyPropertyChanged, IActiveSpeakerViewModel, IDisposable
    {

        IViewPortViewModel m_activeViewPort = default!;
        ActiveSpeakerViewModelSink m_delegate = default!;
        IActiveSpeakerViewModel m_source = default!;

        /// <summary>
        /// Registers a new sink on the given source; the caller still owns that source, yet
        /// disposing this object calls clean on it.
        /// </summary>
        public ActiveSpeakerViewModel(IActiveSpeakerViewModel source)
        {
            SetViewModelSource(source);
        }
        /// <summary>
        /// Creates and owns its own source, hooking a sink the same way SetViewModelSource does.
        /// </summary>
        public ActiveSpeakerViewModel() {
            var source = IActiveSpeakerViewModel.createInstance();
            m_source = source;
            ActiveSpeakerViewModelSink sink = new ActiveSpeakerViewModelSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
        }
        
        /// <summary>
        /// The sink is removed before clean so no callback arrives during teardown; both fields are
        /// null afterwards, so a second call does nothing.
        /// </summary>
        private void _dispose()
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

        #region public method
        /// <summary>
        /// Init and init both forward to the same source call.
        /// </summary>
        public virtual void Init()
        {
            m_source.init();
        }

        public virtual void Clean()
        {
            m_source.clean();
        }

        /// <summary>
        /// Sets the view model source.
        /// </summary>
        /// <param name="source">Contains the underlying view model source information.</param>
        public virtual void SetViewModelSource(IActiveSpeakerViewModel source)
        {
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            ActiveSpeakerViewModelSink sink = new ActiveSpeakerViewModelSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
        }
        #endregion public method


        #region properties

        #region PropertyChanged


        /// <summary>
        /// Implementation of INotifyPropertyChanged.PropertyChanged
        /// provides Common Language Runtime (CLR) delegation to the underlying C++ event source.
        /// </summary>
        public virtual event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// .NET adapter method to raise event PropertyChanged provides Common Language Runtime (CLR) delegation to the underlying C++ event source.
        /// </summary>
        /// <param name="sender">Event data.</param>
        /// <param name="e">Event data.</param>
        protected virtual void raise_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(sender, e);
        }
        #endregion

        #region properties
        /// <summary>
        /// Active ViewPort
        /// </summary>
        public virtual IViewPortViewModel ActiveViewPort
        {
            // Each read refreshes the cached field from the source, so the value returned is
            // always current.
            get
            {
                var val = getActiveViewPort();
                m_activeViewPort = val;
                return val;
            }
            // Only the sink calls this; it raises PropertyChanged on every update, even when the
            // value has not changed.
            private set
            {
                m_activeViewPort = value;

                raise_PropertyChanged(this, new PropertyChangedEventArgs("ActiveViewPort"));
            }
        }

        #endregion properties

        #region events

        #region OnActiveViewPort

        /// <summary>
        /// Implementation of IActiveSpeakerViewModel.OnActiveViewPort
        /// provides Common Language Runtime (CLR) delegation to the underlying C++ event source.
        /// </summary>
        public virtual event IActiveSpeakerViewModel.OnActiveViewPortDelegate? OnActiveViewPort;

        /// <summary>
        /// .NET adapter method to raise event OnActiveViewPort provides Common Language Runtime (CLR) delegation to the underlying C++ event source.
        /// </summary>
        /// <param name="activeViewPort">.</param>
        protected virtual void raise_OnActiveViewPort(IViewPortViewModel activeViewPort)
        {
            // Raised after PropertyChanged, so property binders see the new value before event
            // handlers run.
            OnActiveViewPort?.Invoke(activeViewPort);
        }
        #endregion

        #region OnTextualSpeakingIndicatorUpdated

        /// <summary>
        /// Implementation of IActiveSpeakerViewModel.OnTextualSpeakingIndicatorUpdated
        /// provides Common Language Runtime (CLR) delegation to the underlying C++ event source.
        /// </summary>
        public virtual event IActiveSpeakerViewModel.OnTextualSpeakingIndicatorUpdatedDelegate? OnTextualSpeakingIndicatorUpdated;

        /// <summary>
        /// .NET adapter method to raise event OnTextualSpeakingIndicatorUpdated provides Common Language Runtime (CLR) delegation to the underlying C++ event source.
        /// </summary>
        /// <param name="textualSpeakingindicator">.</param>
        protected virtual void raise_OnTextualSpeakingIndicatorUpdated(IParticipantViewModel? textualSpeakingindicator)
        {
            OnTextualSpeakingIndicatorUpdated?.Invoke(textualSpeakingindicator);
        }
        #endregion

        #endregion

        #endregion properties

        #region methods

        public virtual void init()
        {
            m_source.init();
        }
        public virtual void clean()
        {
            m_source.clean();
        }
        public virtual void addSink(IActiveSpeakerViewModelSink sink)
        {
            m_source.addSink(sink);
        }
        public virtual void removeSink(IActiveSpeakerViewModelSink sink)
        {
            m_source.removeSink(sink);
        }
        public virtual IParticipantViewModel getTextualSpeakingIndicator()
        {
            return m_source.getTextualSpeakingIndicator();
        }
        public virtual IViewPortViewModel getLocalViewPortViewModel()
        {
            return m_source.getLocalViewPortViewModel();
        }
        public virtual IThumbnailViewModel getThumbnail()
        {
            return m_source.getThumbnail();
        }
        public virtual IViewPortViewModel getActiveViewPort()
        {
            return m_source.getActiveViewPort();
        }
        public virtual void bindDisplayInfo(string id)
        {
            m_source.bindDisplayInfo(id);
        }
        public virtual void setActiveCellSize(double width, double height)
        {
            m_source.setActiveCellSize(width, height);
        }


        #endregion methods

        #region Creation & Cleanup

        #region Factory constructor
        // This Factory method was generated by wrapper for instance created by factory with no in arguments.
        private IActiveSpeakerViewModel CreateTargetInstance() { return DranoNex.IActiveSpeakerViewModel.createInstance(); }
        #endregion


        /// <summary>
        /// Only the explicit Dispose path tears down; there is no finalizer, so an undisposed
        /// object stays registered with its source.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {

                _dispose();
            }
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        #endregion Creation & Cleanup
        }
        /// <summary>
        /// The callback object handed to the source; it holds a strong reference back to the view
        /// model.
        /// </summary>
        private class ActiveSpeakerViewModelSink : IActiveSpeakerViewModelSink, IDisposable
        {
            ActiveSpeakerViewModel m_viewModel = default!;

            public ActiveSpeakerViewModelSink(ActiveSpeakerViewModel viewModel)
            {
                m_viewModel = viewModel;
            }
            private void _dispose()
            {
                m_viewModel = null;
            }

            #region methods

            /// <summary>
            /// Sets the property first so ActiveViewPort is current when OnActiveViewPort handlers
            /// run.
            /// </summary>
            public virtual void onActiveViewPortUpdated(IViewPortViewModel? activeViewPort)
            {
                m_viewModel.ActiveViewPort=activeViewPort;
                m_viewModel.raise_OnActiveViewPort(activeViewPort);
            }
            /// <summary>
            /// No state is cached for this indicator; the value is only passed on through the
            /// event.
            /// </summary>
            public virtual void onTextualSpeakingIndicatorUpdated(IParticipantViewModel? textualSpeakingindicator)
            {
                m_viewModel.raise_OnTextualSpeakingIndicatorUpdated(textualSpeakingindicator);
            }


            #endregion methods
            #region Creation & Cleanup

            /// <summary>
            /// Clearing the back reference makes any later callback throw NullReferenceException.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    m_viewModel = null;
                }
            }

            // Public implementation of Dispose pattern callable by consumers.
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                #endregion Creation & Cleanup

            }
        }
    }
}
