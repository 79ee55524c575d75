/*
 * Wraps an IGalleryViewModel source so that its callbacks surface as .NET events and
 * PropertyChanged notifications, while every interface call is forwarded to that source. A private
 * sink object is registered with the source. When the source reports a new viewport list, speaker,
 * textual speaking indicator or pagination change, the sink routes it back into the wrapper's
 * raise methods. The source comes either from createInstance in the parameterless constructor or
 * from SetViewModelSource. Dispose detaches the sink and cleans the source, after which forwarding
 * calls have no source to reach.
 */
namespace DranoNex.ViewModels
{
public class GalleryViewModel : global::System.ComponentModel.INotifyPropertyChanged, IGalleryViewModel,
                                global::System.IDisposable
{
    /// <summary>
    /// Handler chain for PropertyChanged, null when there is no subscriber. Delegates are
    /// immutable, so add and remove replace the field with a new combined chain rather than
    /// modifying the existing one.
    /// </summary>
    private global::System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
    /// <summary>
    /// Most recent viewport list. It is written both by the ViewPortList getter after querying the
    /// source and by the sink when the source pushes an update.
    /// </summary>
    private global::System.Collections.Generic.List<IViewPortViewModel> m_viewPortList;
    private IGalleryViewModel.OnViewPortListDelegate m_onViewPortList;
    private IGalleryViewModel.OnSpeakingParticiantUpdatedDelegate m_onSpeakingParticiantUpdated;
    private IGalleryViewModel.OnTextualSpeakingIndicatorUpdatedDelegate m_onTextualSpeakingIndicatorUpdated;
    private IGalleryViewModel.OnShowPaginationDelegate m_onShowPagination;
    private IGalleryViewModel.OnHidePaginationDelegate m_onHidePagination;
    /// <summary>
    /// The sink currently registered with m_source. It is kept so that the same instance can be
    /// passed to removeSink when the source is swapped or released.
    /// </summary>
    private GalleryViewModel.GalleryViewModelSink m_delegate;
    /// <summary>
    /// Backing implementation that receives every forwarded call. It is null only after
    /// ReleaseSource.
    /// </summary>
    private IGalleryViewModel m_source;
    /// <summary>
    /// Adapter registered with the source. Each callback from the source becomes a call on the
    /// owning wrapper, which then raises the matching event.
    /// </summary>
    private class GalleryViewModelSink : IGalleryViewModelSink,
                                         global::System.IDisposable
    {
        private GalleryViewModel m_viewModel;
        public GalleryViewModelSink(GalleryViewModel viewModel)
        {
            this.m_viewModel = viewModel;
        }
        private void ReleaseViewModel()
        {
            this.m_viewModel = null;
        }
        public virtual void onViewPortListUpdated(global::System.Collections.Generic.List<IViewPortViewModel> viewPortList)
        {
            // The property is set before the event is raised, so PropertyChanged for ViewPortList
            // fires before any OnViewPortList handler runs.
            this.m_viewModel.ViewPortList = viewPortList;
            this.m_viewModel.raise_OnViewPortList(viewPortList);
            // KeepAlive keeps the sink reachable until the forwarded call has returned.
            global::System.GC.KeepAlive(this);
        }
        public virtual void onSpeakingParticiantUpdated(IParticipantViewModel speaker)
        {
            this.m_viewModel.raise_OnSpeakingParticiantUpdated(speaker);
            global::System.GC.KeepAlive(this);
        }
        public virtual void onTextualSpeakingIndicatorUpdated(IParticipantViewModel textualSpeakingindicator)
        {
            this.m_viewModel.raise_OnTextualSpeakingIndicatorUpdated(textualSpeakingindicator);
            global::System.GC.KeepAlive(this);
        }
        public virtual void onShowPagination(int index, int count)
        {
            // Index and count pass through unchanged, so a source reporting (2, 5) reaches
            // OnShowPagination handlers as exactly (2, 5).
            this.m_viewModel.raise_OnShowPagination(index, count);
            global::System.GC.KeepAlive(this);
        }
        public virtual void onHidePagination()
        {
            this.m_viewModel.raise_OnHidePagination();
            global::System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Only the back-reference is dropped, and with disposing false nothing is done. The bool
        /// is marshalled as a single byte when it crosses an interop boundary.
        /// </summary>
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.m_viewModel = null;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
            global::System.GC.KeepAlive(this);
        }
    }
    /// <summary>
    /// Attaches to an existing source rather than creating one. The source must be non-null, since
    /// SetViewModelSource calls addSink on it.
    /// </summary>
    public GalleryViewModel(IGalleryViewModel source)
    {
        SetViewModelSource(source);

    }
    /// <summary>
    /// Creates its own backing instance and registers a fresh sink. Unlike SetViewModelSource,
    /// there is no earlier sink to remove here.
    /// </summary>
    public GalleryViewModel()
    {
        IGalleryViewModel source;
        GalleryViewModelSink sink;
        source = IGalleryViewModel.createInstance();
        // Keeps this object reachable until this point, so it cannot be collected while the
        // construction call is still running.
        global::System.GC.KeepAlive(this);

        this.m_source = source;
        sink = new GalleryViewModel.GalleryViewModelSink(this);
        this.m_delegate = sink;
        source.addSink(sink);
        global::System.GC.KeepAlive(this);

    }
    /// <summary>
    /// Teardown used by Dispose. The null check makes a second Dispose a no-op. The sink is removed
    /// before clean runs and before the references are cleared, so the source no longer holds a
    /// sink that points back at this wrapper.
    /// </summary>
    private void ReleaseSource()
    {
        if (m_source == null)
        {
            return;
        }
        m_source.removeSink(this.m_delegate);
        this.m_delegate = null;
        m_source.clean();
        this.m_source = null;

    }
    /// <summary>
    /// Same forwarding as init: both reach m_source.init, and both need a source that has not been
    /// released by Dispose.
    /// </summary>
    public virtual void Init()
    {
        m_source.init();
        global::System.GC.KeepAlive(this);

    }
    /// <summary>
    /// Cleans the source but, unlike Dispose, leaves the sink registered and m_source set, so the
    /// wrapper stays attached to the same source.
    /// </summary>
    public virtual void Clean()
    {
        m_source.clean();
        global::System.GC.KeepAlive(this);

    }
    /// <summary>
    /// Swapping sources first detaches the sink from the previous source, but only when both that
    /// source and the sink exist. It then registers a new sink on the new source. The previous
    /// source is not cleaned here, so its lifetime stays with the caller.
    /// </summary>
    public virtual void SetViewModelSource(IGalleryViewModel source)
    {
        if (this.m_source != null && this.m_delegate != null)
        {
            this.m_source.removeSink(this.m_delegate);
        }
        this.m_source = source;
        GalleryViewModelSink sink;
        sink = new GalleryViewModel.GalleryViewModelSink(this);
        this.m_delegate = sink;
        this.m_source.addSink(sink);
        global::System.GC.KeepAlive(this);

    }
    public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
    {
        // Synchronized makes add and remove lock on this instance, so concurrent subscriptions
        // cannot lose a handler while the chain is rebuilt.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            this.m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(this.m_propertyChanged, value);
            global::System.GC.KeepAlive(this);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            // Removing a handler that was never added leaves the chain unchanged, and removing the
            // last one sets the field to null.
            this.m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(this.m_propertyChanged, value);
            global::System.GC.KeepAlive(this);
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs args)
    {
        global::System.ComponentModel.PropertyChangedEventHandler handler;
        // Copying the field into a local means that a concurrent remove which nulls the field
        // after the check cannot cause a null invoke.
        handler = this.m_propertyChanged;
        if (handler != null)
        {
            handler.Invoke(sender, args);
        }
    }

    /// <summary>
    /// Reading always queries the source again and caches the result. The getter therefore reflects
    /// the source's current list, not only the last pushed one.
    /// </summary>
    public virtual global::System.Collections.Generic.List<IViewPortViewModel> ViewPortList
    {
        get
        {
            global::System.Collections.Generic.List<IViewPortViewModel> list;
            list = getViewPortList();
            this.m_viewPortList = list;
            return list;
        }
        // Only the sink sets this property. It raises PropertyChanged with the name
        // "ViewPortList", so bindings re-read the getter.
        private set
        {
            this.m_viewPortList = value;
            raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("ViewPortList"));
        }
    }
    public virtual event IGalleryViewModel.OnViewPortListDelegate OnViewPortList
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            this.m_onViewPortList = (IGalleryViewModel.OnViewPortListDelegate)global::System.Delegate.Combine(this.m_onViewPortList, value);
            global::System.GC.KeepAlive(this);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            this.m_onViewPortList = (IGalleryViewModel.OnViewPortListDelegate)global::System.Delegate.Remove(this.m_onViewPortList, value);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Called by the sink after ViewPortList has been updated. It does nothing when there are no
    /// subscribers.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnViewPortList(global::System.Collections.Generic.List<IViewPortViewModel> viewPortList)
    {
        IGalleryViewModel.OnViewPortListDelegate handler;
        handler = this.m_onViewPortList;
        if (handler != null)
        {
            handler.Invoke(viewPortList);
        }
    }

    public virtual event IGalleryViewModel.OnSpeakingParticiantUpdatedDelegate OnSpeakingParticiantUpdated
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            this.m_onSpeakingParticiantUpdated = (IGalleryViewModel.OnSpeakingParticiantUpdatedDelegate)global::System.Delegate.Combine(this.m_onSpeakingParticiantUpdated, value);
            global::System.GC.KeepAlive(this);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            this.m_onSpeakingParticiantUpdated = (IGalleryViewModel.OnSpeakingParticiantUpdatedDelegate)global::System.Delegate.Remove(this.m_onSpeakingParticiantUpdated, value);
            global::System.GC.KeepAlive(this);
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnSpeakingParticiantUpdated(IParticipantViewModel speaker)
    {
        IGalleryViewModel.OnSpeakingParticiantUpdatedDelegate handler;
        handler = this.m_onSpeakingParticiantUpdated;
        if (handler != null)
        {
            handler.Invoke(speaker);
        }
    }

    public virtual event IGalleryViewModel.OnTextualSpeakingIndicatorUpdatedDelegate OnTextualSpeakingIndicatorUpdated
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            this.m_onTextualSpeakingIndicatorUpdated = (IGalleryViewModel.OnTextualSpeakingIndicatorUpdatedDelegate)global::System.Delegate.Combine(this.m_onTextualSpeakingIndicatorUpdated, value);
            global::System.GC.KeepAlive(this);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            this.m_onTextualSpeakingIndicatorUpdated = (IGalleryViewModel.OnTextualSpeakingIndicatorUpdatedDelegate)global::System.Delegate.Remove(this.m_onTextualSpeakingIndicatorUpdated, value);
            global::System.GC.KeepAlive(this);
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnTextualSpeakingIndicatorUpdated(IParticipantViewModel textualSpeakingIndicator)
    {
        IGalleryViewModel.OnTextualSpeakingIndicatorUpdatedDelegate handler;
        handler = this.m_onTextualSpeakingIndicatorUpdated;
        if (handler != null)
        {
            handler.Invoke(textualSpeakingIndicator);
        }
    }

    public virtual event IGalleryViewModel.OnShowPaginationDelegate OnShowPagination
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            this.m_onShowPagination = (IGalleryViewModel.OnShowPaginationDelegate)global::System.Delegate.Combine(this.m_onShowPagination, value);
            global::System.GC.KeepAlive(this);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            this.m_onShowPagination = (IGalleryViewModel.OnShowPaginationDelegate)global::System.Delegate.Remove(this.m_onShowPagination, value);
            global::System.GC.KeepAlive(this);
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnShowPagination(int index, int count)
    {
        IGalleryViewModel.OnShowPaginationDelegate handler;
        handler = this.m_onShowPagination;
        if (handler != null)
        {
            handler.Invoke(index, count);
        }
    }

    public virtual event IGalleryViewModel.OnHidePaginationDelegate OnHidePagination
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            this.m_onHidePagination = (IGalleryViewModel.OnHidePaginationDelegate)global::System.Delegate.Combine(this.m_onHidePagination, value);
            global::System.GC.KeepAlive(this);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            this.m_onHidePagination = (IGalleryViewModel.OnHidePaginationDelegate)global::System.Delegate.Remove(this.m_onHidePagination, value);
            global::System.GC.KeepAlive(this);
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnHidePagination()
    {
        IGalleryViewModel.OnHidePaginationDelegate handler;
        handler = this.m_onHidePagination;
        if (handler != null)
        {
            handler.Invoke();
        }
    }

    /// <summary>
    /// The lower-case members implement IGalleryViewModel by forwarding to m_source, so the wrapper
    /// can itself be handed out wherever an IGalleryViewModel is expected.
    /// </summary>
    public virtual void init()
    {
        m_source.init();
        global::System.GC.KeepAlive(this);

    }
    public virtual void clean()
    {
        m_source.clean();
        global::System.GC.KeepAlive(this);

    }
    /// <summary>
    /// Sinks added here are registered directly on the source, alongside the wrapper's own sink.
    /// They receive callbacks from the source, not from this wrapper's events.
    /// </summary>
    public virtual void addSink(IGalleryViewModelSink sink)
    {
        m_source.addSink(sink);
        global::System.GC.KeepAlive(this);

    }
    public virtual void removeSink(IGalleryViewModelSink sink)
    {
        m_source.removeSink(sink);
        global::System.GC.KeepAlive(this);

    }
    /// <summary>
    /// Pulls the current indicator from the source on demand, alongside the pushed
    /// OnTextualSpeakingIndicatorUpdated event.
    /// </summary>
    public virtual IParticipantViewModel getTextualSpeakingIndicator()
    {
        IParticipantViewModel indicator;
        indicator = m_source.getTextualSpeakingIndicator();
        global::System.GC.KeepAlive(this);

        return indicator;
    }
    public virtual global::System.Collections.Generic.List<IViewPortViewModel> getViewPortList()
    {
        global::System.Collections.Generic.List<IViewPortViewModel> list;
        list = m_source.getViewPortList();
        global::System.GC.KeepAlive(this);

        return list;
    }
    /// <summary>
    /// Index and count are read from the source in separate calls, as pull counterparts of the pair
    /// pushed through OnShowPagination.
    /// </summary>
    public virtual int getPaginationIndex()
    {
        int index;
        index = m_source.getPaginationIndex();
        global::System.GC.KeepAlive(this);

        return index;
    }
    public virtual int getPaginationCount()
    {
        int count;
        count = m_source.getPaginationCount();
        global::System.GC.KeepAlive(this);

        return count;
    }
    public virtual void bindDisplayInfo(string id)
    {
        m_source.bindDisplayInfo(id);
        global::System.GC.KeepAlive(this);

    }
    /// <summary>
    /// Width and height go straight to the source, with no checking or conversion in this wrapper.
    /// </summary>
    public virtual void setScreenSharingCellSize(double width, double height)
    {
        m_source.setScreenSharingCellSize(width, height);
        global::System.GC.KeepAlive(this);

    }
    public virtual void setGalleryCellSize(double width, double height)
    {
        m_source.setGalleryCellSize(width, height);
        global::System.GC.KeepAlive(this);

    }
    /// <summary>
    /// Creates a standalone source through the same factory the parameterless constructor uses. The
    /// result is returned without being stored or given a sink.
    /// </summary>
    private IGalleryViewModel CreateTargetInstance()
    {
        IGalleryViewModel instance;
        instance = IGalleryViewModel.createInstance();
        global::System.GC.KeepAlive(this);

        return instance;
    }
    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ReleaseSource();
        }
    }
    /// <summary>
    /// Releases the source through Dispose(true), then suppresses finalization for this object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }

}
}
