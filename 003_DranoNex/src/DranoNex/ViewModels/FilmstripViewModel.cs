/*
 * Adapts a filmstrip view model source into a .NET view model. Every query and setter is forwarded
 * to m_source, while a private nested sink registered on that source receives its callbacks and
 * re-raises them as C# events on this object. For the speaking participant and the viewport list,
 * the sink first assigns the private property setter, which raises PropertyChanged, and then
 * raises the matching dedicated event; the other callbacks only raise their events. The source and
 * its sink are set together by a constructor or SetViewModelSource and torn down together by
 * Dispose, after which the forwarding methods have no source to call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DranoNex.ViewModels
{
    public class FilmstripViewModel : INotifyPropertyChanged, IFilmstripViewModel, IDisposable
    {
        /// <summary>
        /// Written by both the getter and the setter of SpeakingParticiant, but the getter never
        /// returns it and re-queries the source instead.
        /// </summary>
        private DranoNex.IParticipantViewModel m_speakingParticiant;
        /// <summary>
        /// Cached the same way as m_speakingParticiant; ViewPortList always returns a fresh list
        /// from the source.
        /// </summary>
        private List<DranoNex.IViewPortViewModel> m_viewPortList;
        /// <summary>
        /// The sink currently registered on m_source, kept so that the same instance can be passed
        /// to removeSink when the source is replaced or released.
        /// </summary>
        private FilmstripViewModelSink m_delegate;
        /// <summary>
        /// Target of every forwarding method; it is null after Dispose, so those methods then throw
        /// NullReferenceException.
        /// </summary>
        private DranoNex.IFilmstripViewModel m_source;

        /// <summary>
        /// Delegates to SetViewModelSource, whose removal branch is skipped here because m_source
        /// and m_delegate both start null.
        /// </summary>
        public FilmstripViewModel(DranoNex.IFilmstripViewModel source)
        {
            SetViewModelSource(source);
        }

        public FilmstripViewModel()
        {
            // Creates its own source instead of receiving one; the registration below repeats what
            // SetViewModelSource does, with no earlier sink to remove.
            DranoNex.IFilmstripViewModel source = DranoNex.IFilmstripViewModel.createInstance();
            m_source = source;
            FilmstripViewModelSink sink = new FilmstripViewModelSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
        }

        /// <summary>
        /// The sink is removed before clean() so the source has no live callback into this object
        /// while it shuts down. m_source is null after the first run, so Dispose runs this only
        /// while m_source is set.
        /// </summary>
        private void ReleaseSource()
        {
            m_source.removeSink(m_delegate);
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }

        /// <summary>
        /// Same effect as init(); both call the source's init.
        /// </summary>
        public virtual void Init()
        {
            m_source.init();
        }

        /// <summary>
        /// Cleans the source but, unlike Dispose, leaves the sink registered and m_source set.
        /// </summary>
        public virtual void Clean()
        {
            m_source.clean();
        }

        /// <summary>
        /// Removes the sink from any earlier source, without cleaning it, before replacing
        /// m_source. A null source throws when addSink is called on it.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IFilmstripViewModel source)
        {
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            // A fresh sink is made for each source; the previous sink is only unregistered and
            // still holds its reference back to this view model.
            FilmstripViewModelSink sink = new FilmstripViewModelSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local keeps it from becoming null between the check and
            // the call if the last handler is removed on another thread.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual DranoNex.IParticipantViewModel SpeakingParticiant
        {
            get
            {
                // Goes through the virtual getSpeakingParticiant, so an override of that method
                // changes what this property returns.
                DranoNex.IParticipantViewModel participant = getSpeakingParticiant();
                m_speakingParticiant = participant;
                return participant;
            }
            // Only the nested sink calls this setter; PropertyChanged carries the property name
            // spelled as declared, so bindings must use the same spelling.
            private set
            {
                m_speakingParticiant = value;
                RaisePropertyChanged(this, new PropertyChangedEventArgs("SpeakingParticiant"));
            }
        }

        public virtual event IFilmstripViewModel.OnSpeakingParticiantDelegate OnSpeakingParticiant;

        protected virtual void RaiseOnSpeakingParticiant(DranoNex.IParticipantViewModel participant)
        {
            IFilmstripViewModel.OnSpeakingParticiantDelegate handler = OnSpeakingParticiant;
            if (handler != null)
            {
                handler(participant);
            }
        }

        public virtual List<DranoNex.IViewPortViewModel> ViewPortList
        {
            get
            {
                // The list object from the source is returned as it is; no copy is made here.
                List<DranoNex.IViewPortViewModel> list = getViewPortList();
                m_viewPortList = list;
                return list;
            }
            // The sink calls this before OnViewPortList fires, so PropertyChanged listeners hear
            // of the change first.
            private set
            {
                m_viewPortList = value;
                RaisePropertyChanged(this, new PropertyChangedEventArgs("ViewPortList"));
            }
        }

        public virtual event IFilmstripViewModel.OnViewPortListDelegate OnViewPortList;

        protected virtual void RaiseOnViewPortList(List<DranoNex.IViewPortViewModel> viewPortList)
        {
            IFilmstripViewModel.OnViewPortListDelegate handler = OnViewPortList;
            if (handler != null)
            {
                handler(viewPortList);
            }
        }

        public virtual event IFilmstripViewModel.OnSharingViewPortUpdatedDelegate OnSharingViewPortUpdated;

        protected virtual void RaiseOnSharingViewPortUpdated(DranoNex.IViewPortViewModel viewport)
        {
            IFilmstripViewModel.OnSharingViewPortUpdatedDelegate handler = OnSharingViewPortUpdated;
            if (handler != null)
            {
                handler(viewport);
            }
        }

        public virtual event IFilmstripViewModel.OnActiveViewPortUpdatedDelegate OnActiveViewPortUpdated;

        protected virtual void RaiseOnActiveViewPortUpdated(DranoNex.IViewPortViewModel viewport)
        {
            IFilmstripViewModel.OnActiveViewPortUpdatedDelegate handler = OnActiveViewPortUpdated;
            if (handler != null)
            {
                handler(viewport);
            }
        }

        public virtual event IFilmstripViewModel.OnTextualSpeakingIndicatorUpdatedDelegate OnTextualSpeakingIndicatorUpdated;

        protected virtual void RaiseOnTextualSpeakingIndicatorUpdated(DranoNex.IParticipantViewModel indicator)
        {
            IFilmstripViewModel.OnTextualSpeakingIndicatorUpdatedDelegate handler = OnTextualSpeakingIndicatorUpdated;
            if (handler != null)
            {
                handler(indicator);
            }
        }

        public virtual event IFilmstripViewModel.OnScreenSharingUpdateDelegate OnScreenSharingUpdate;

        /// <summary>
        /// Both flags pass through unchanged; no combination of them is checked here.
        /// </summary>
        protected virtual void RaiseOnScreenSharingUpdate(bool isSharing, bool isSharingMinimize)
        {
            IFilmstripViewModel.OnScreenSharingUpdateDelegate handler = OnScreenSharingUpdate;
            if (handler != null)
            {
                handler(isSharing, isSharingMinimize);
            }
        }

        public virtual event IFilmstripViewModel.OnShowPaginationDelegate OnShowPagination;

        /// <summary>
        /// index and count come straight from the source's onShowPagination callback, with no range
        /// check.
        /// </summary>
        protected virtual void RaiseOnShowPagination(int index, int count)
        {
            IFilmstripViewModel.OnShowPaginationDelegate handler = OnShowPagination;
            if (handler != null)
            {
                handler(index, count);
            }
        }

        public virtual event IFilmstripViewModel.OnHidePaginationDelegate OnHidePagination;

        protected virtual void RaiseOnHidePagination()
        {
            IFilmstripViewModel.OnHidePaginationDelegate handler = OnHidePagination;
            if (handler != null)
            {
                handler();
            }
        }

        public virtual void init()
        {
            m_source.init();
        }

        public virtual void clean()
        {
            m_source.clean();
        }

        /// <summary>
        /// Sinks added here go directly onto the source and receive its callbacks there; this
        /// object does not track them or remove them on Dispose.
        /// </summary>
        public virtual void addSink(IFilmstripViewModelSink sink)
        {
            m_source.addSink(sink);
        }

        public virtual void removeSink(IFilmstripViewModelSink sink)
        {
            m_source.removeSink(sink);
        }

        /// <summary>
        /// Queries are not cached, so each call reaches the source.
        /// </summary>
        public virtual bool isScreenSharing()
        {
            return m_source.isScreenSharing();
        }

        public virtual bool isWhiteboardSharing()
        {
            return m_source.isWhiteboardSharing();
        }

        public virtual DranoNex.IParticipantViewModel getSpeakingParticiant()
        {
            return m_source.getSpeakingParticiant();
        }

        public virtual DranoNex.IParticipantViewModel getTextualSpeakingIndicator()
        {
            return m_source.getTextualSpeakingIndicator();
        }

        public virtual List<DranoNex.IViewPortViewModel> getViewPortList()
        {
            return m_source.getViewPortList();
        }

        public virtual void bindDisplayInfo(string id)
        {
            m_source.bindDisplayInfo(id);
        }

        /// <summary>
        /// Width and height are forwarded without validation; the three cell-size setters differ
        /// only in which source method they reach.
        /// </summary>
        public virtual void setActiveCellSize(double width, double height)
        {
            m_source.setActiveCellSize(width, height);
        }

        public virtual void setFilmstripCellSize(double width, double height)
        {
            m_source.setFilmstripCellSize(width, height);
        }

        public virtual void setScreenSharingCellSize(double width, double height)
        {
            m_source.setScreenSharingCellSize(width, height);
        }

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false, no call is made into the source.
            if (disposing && m_source != null)
            {
                ReleaseSource();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector not to finalize this object, because its cleanup has
            // already run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Receives callbacks from the source and routes each to the owner's setter or raise
        /// method. As a nested class, it can reach the private setters and the protected raise
        /// methods.
        /// </summary>
        private class FilmstripViewModelSink : IFilmstripViewModelSink, IDisposable
        {
            /// <summary>
            /// Strong back-reference to the owner. Every callback dereferences it without a null
            /// check, so callbacks must not arrive after Dispose clears it.
            /// </summary>
            private FilmstripViewModel m_viewModel;

            public FilmstripViewModelSink(FilmstripViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            private void ReleaseViewModel()
            {
                m_viewModel = null;
            }

            public virtual void onSpeakingParticiantUpdated(DranoNex.IParticipantViewModel speakingParticiant)
            {
                // The setter raises PropertyChanged before OnSpeakingParticiant fires; reading
                // SpeakingParticiant inside either handler re-queries the source rather than using
                // the value passed here.
                m_viewModel.SpeakingParticiant = speakingParticiant;
                m_viewModel.RaiseOnSpeakingParticiant(speakingParticiant);
            }

            public virtual void onViewPortListUpdated(List<DranoNex.IViewPortViewModel> viewPortList)
            {
                // Same order as the speaking participant: PropertyChanged for ViewPortList first,
                // then OnViewPortList with the same list.
                m_viewModel.ViewPortList = viewPortList;
                m_viewModel.RaiseOnViewPortList(viewPortList);
            }

            public virtual void onSharingViewPortUpdated(DranoNex.IViewPortViewModel viewport)
            {
                // This and the later callbacks store nothing on the view model and raise no
                // PropertyChanged; they only re-raise the matching event.
                m_viewModel.RaiseOnSharingViewPortUpdated(viewport);
            }

            public virtual void onActiveViewPortUpdated(DranoNex.IViewPortViewModel viewport)
            {
                m_viewModel.RaiseOnActiveViewPortUpdated(viewport);
            }

            public virtual void onTextualSpeakingIndicatorUpdated(DranoNex.IParticipantViewModel textualSpeakingindicator)
            {
                m_viewModel.RaiseOnTextualSpeakingIndicatorUpdated(textualSpeakingindicator);
            }

            public virtual void onScreenSharingUpdate(bool isSharing, bool isSharingMinimize)
            {
                m_viewModel.RaiseOnScreenSharingUpdate(isSharing, isSharingMinimize);
            }

            public virtual void onShowPagination(int index, int count)
            {
                // A show carries a position and a total, while onHidePagination below carries no
                // arguments.
                m_viewModel.RaiseOnShowPagination(index, count);
            }

            public virtual void onHidePagination()
            {
                m_viewModel.RaiseOnHidePagination();
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // Only clears the back-reference; it does not unregister this sink from the
                    // source.
                    ReleaseViewModel();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
