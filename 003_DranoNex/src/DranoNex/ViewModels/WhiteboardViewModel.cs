/*
 * Wraps an IWhiteboardViewModel, forwarding every interface call to it and turning the source's
 * callbacks into C# events through a private WhiteboardViewModelSink registered on the source. The
 * parameterless constructor does not leave the source empty: it obtains one from
 * IWhiteboardViewModel.createInstance and registers the sink itself. The source reaches back
 * through the sink to raise OnOpenWhiteboard, OnReady and the other events. Dispose unregisters
 * the sink, cleans the source and clears both fields.
 */
using System;
using System.Runtime.InteropServices;


namespace DranoNex.ViewModels
{
  public class WhiteboardViewModel : System.ComponentModel.INotifyPropertyChanged, IWhiteboardViewModel, IDisposable
  {
    public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    public virtual event IWhiteboardViewModel.OnOpenWhiteboardDelegate OnOpenWhiteboard;

    public virtual event IWhiteboardViewModel.OnCloseWhiteboardDelegate OnCloseWhiteboard;

    public virtual event IWhiteboardViewModel.OnParticipantChangeDelegate OnParticipantChange;

    public virtual event IWhiteboardViewModel.OnWhiteboardLDChangedDelegate OnWhiteboardLDChanged;

    public virtual event IWhiteboardViewModel.OnPlatformTokenRefreshDelegate OnPlatformTokenRefresh;

    public virtual event IWhiteboardViewModel.OnReadyDelegate OnReady;



    /// <summary>
    /// Sink registered on m_source, kept so the same instance can be unregistered on replacement or
    /// disposal.
    /// </summary>
    private WhiteboardViewModelSink m_delegate = null;
    /// <summary>
    /// Target of all forwarded calls; null after Dispose.
    /// </summary>
    private IWhiteboardViewModel m_source = null;

    public WhiteboardViewModel(IWhiteboardViewModel source)
    {
      SetViewModelSource(source);
    }

    public WhiteboardViewModel()
    {
      // Repeats the steps of SetViewModelSource without the removal check, since a new object has
      // no earlier sink yet.
      IWhiteboardViewModel source = CreateTargetInstance();
      GC.KeepAlive(this);
      m_source = source;
      WhiteboardViewModelSink sink = new WhiteboardViewModelSink(this);
      m_delegate = sink;
      m_source.addSink(sink);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Returns at once when no source is set, so a second Dispose does nothing. Otherwise the sink
    /// is unregistered before the source is cleaned, and then both fields are cleared.
    /// </summary>
    void Dispose_()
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

    /// <summary>
    /// Init and init, and likewise Clean and clean, reach the same source methods.
    /// GC.KeepAlive(this) after each forwarded call keeps this wrapper reachable until the call
    /// returns.
    /// </summary>
    public virtual void Init()
    {
      m_source.init();
      GC.KeepAlive(this);
    }

    public virtual void Clean()
    {
      m_source.clean();
      GC.KeepAlive(this);
    }

    /// <summary>
    /// A second call removes the earlier sink from the old source before replacing m_source.
    /// </summary>
    public virtual void SetViewModelSource(IWhiteboardViewModel source)
    {
      if (m_source != null && m_delegate != null)
      {
        m_source.removeSink(m_delegate);
      }
      // The old source is only unhooked, not cleaned. A null source leaves m_source null and makes
      // the addSink call below throw NullReferenceException.
      m_source = source;
      WhiteboardViewModelSink sink = new WhiteboardViewModelSink(this);
      m_delegate = sink;
      m_source.addSink(sink);
      GC.KeepAlive(this);
    }

    protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // The local copy keeps a handler that unsubscribes between the null check and the call from
      // causing a null invocation; all raise_ methods do the same.
      System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    /// <summary>
    /// Returns the subscriber's int result, or 0 when nothing is subscribed. With several
    /// subscribers every handler runs but only the last one's return value is kept: handlers
    /// returning 1 then 2 give 2.
    /// </summary>
    protected virtual int raise_OnOpenWhiteboard(string meetingId)
    {
      IWhiteboardViewModel.OnOpenWhiteboardDelegate handler = OnOpenWhiteboard;
      if (handler != null)
      {
        int res = handler(meetingId);
        GC.KeepAlive(this);
        return res;
      }
      GC.KeepAlive(this);
      return 0;
    }

    protected virtual void raise_OnCloseWhiteboard()
    {
      IWhiteboardViewModel.OnCloseWhiteboardDelegate handler = OnCloseWhiteboard;
      if (handler != null)
      {
        handler();
      }
    }

    protected virtual void raise_OnParticipantChange()
    {
      IWhiteboardViewModel.OnParticipantChangeDelegate handler = OnParticipantChange;
      if (handler != null)
      {
        handler();
      }
    }

    /// <summary>
    /// U1 marks the bool as a one-byte value for unmanaged marshaling.
    /// </summary>
    protected virtual void raise_OnWhiteboardLDChanged([MarshalAs(UnmanagedType.U1)] bool isEnbale)
    {
      IWhiteboardViewModel.OnWhiteboardLDChangedDelegate handler = OnWhiteboardLDChanged;
      if (handler != null)
      {
        handler(isEnbale);
      }
    }

    protected virtual void raise_OnPlatformTokenRefresh()
    {
      IWhiteboardViewModel.OnPlatformTokenRefreshDelegate handler = OnPlatformTokenRefresh;
      if (handler != null)
      {
        handler();
      }
    }

    protected virtual void raise_OnReady()
    {
      IWhiteboardViewModel.OnReadyDelegate handler = OnReady;
      if (handler != null)
      {
        handler();
      }
    }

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

    public virtual IViewPortViewModel getSharingViewPort()
    {
      IViewPortViewModel iviewPortViewModel = this.m_source.getSharingViewPort();
      System.GC.KeepAlive(this);
      return iviewPortViewModel;
    }

    public virtual int openWhiteboard()
    {
      int i = this.m_source.openWhiteboard();
      System.GC.KeepAlive(this);
      return i;
    }

    public virtual void closeWhiteboard()
    {
      this.m_source.closeWhiteboard();
      System.GC.KeepAlive(this);
    }


    /// <summary>
    /// Sinks added here attach straight to the source and are not routed through this wrapper's
    /// events.
    /// </summary>
    public virtual void addSink(IWhiteboardViewModelSink sink)
    {
      this.m_source.addSink(sink);
      System.GC.KeepAlive(this);
    }

    public virtual void removeSink(IWhiteboardViewModelSink sink)
    {
      this.m_source.removeSink(sink);
      System.GC.KeepAlive(this);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool isWhiteboardLDEnable()
    {
      bool result = this.m_source.isWhiteboardLDEnable();
      System.GC.KeepAlive(this);
      return result;
    }

    public virtual string getWhiteboardUrl(string meetingId, string language)
    {
      string text = this.m_source.getWhiteboardUrl(meetingId, language);
      System.GC.KeepAlive(this);
      return text;
    }

    /// <summary>
    /// The ...ForWb getters return strings produced by the source; this wrapper neither builds nor
    /// checks them.
    /// </summary>
    public virtual string getParticipantListObjectForWb()
    {
      string text = this.m_source.getParticipantListObjectForWb();
      System.GC.KeepAlive(this);
      return text;
    }

    public virtual string getLocalParticipantObjectForWb()
    {
      string text = this.m_source.getLocalParticipantObjectForWb();
      System.GC.KeepAlive(this);
      return text;
    }

    public virtual string getViewStatusObjectForWb([MarshalAs(UnmanagedType.U1)] bool isViewOnly)
    {
      string text = this.m_source.getViewStatusObjectForWb(isViewOnly);
      System.GC.KeepAlive(this);
      return text;
    }

    public virtual string getUrlObjectForWb()
    {
      string text = this.m_source.getUrlObjectForWb();
      System.GC.KeepAlive(this);
      return text;
    }

    public virtual string getTokenObjectForWb()
    {
      string text = this.m_source.getTokenObjectForWb();
      System.GC.KeepAlive(this);
      return text;
    }

    /// <summary>
    /// onLoaded, onError and onMessage run opposite to the events: they pass notifications into the
    /// source rather than out of it.
    /// </summary>
    public virtual void onLoaded()
    {
      this.m_source.onLoaded();
      System.GC.KeepAlive(this);
    }

    public virtual void onError(long errorCode)
    {
      this.m_source.onError(errorCode);
      System.GC.KeepAlive(this);
    }

    public virtual void onMessage(string message)
    {
      this.m_source.onMessage(message);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Obtains a fresh source from the static factory. The parameterless constructor needs a
    /// non-null result here, or its addSink call throws.
    /// </summary>
    IWhiteboardViewModel CreateTargetInstance()
    {
      IWhiteboardViewModel handler = IWhiteboardViewModel.createInstance();
      GC.KeepAlive(this);

      return handler;
    }

    /// <summary>
    /// Only disposing true does work; false leaves source and sink as they are.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        Dispose_();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      // Tells the runtime not to run a finalizer for this object, since disposal is already done.
      System.GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Bridges source callbacks to the owning view model: each on... method calls the matching
    /// raise_ method with unchanged arguments. After this sink's own Dispose, m_viewModel is null
    /// and any further callback throws NullReferenceException.
    /// </summary>
    private class WhiteboardViewModelSink : IWhiteboardViewModelSink, IDisposable
    {
      private WhiteboardViewModel m_viewModel;
      public WhiteboardViewModelSink(WhiteboardViewModel viewModel)
      {
        this.m_viewModel = viewModel;
      }

      void Dispose_()
      {
        this.m_viewModel = null;
      }

      public virtual int onOpenWhiteboard(string meetingId)
      {
        // The result of raise_OnOpenWhiteboard goes back to the source as this callback's return
        // value, which is 0 when no handler is attached.
        int res = m_viewModel.raise_OnOpenWhiteboard(meetingId);
        GC.KeepAlive(this);
        return res;
      }

      public virtual void onCloseWhiteboard()
      {
        m_viewModel.raise_OnCloseWhiteboard();
        GC.KeepAlive(this);
      }

      public virtual void onParticipantChange()
      {
        m_viewModel.raise_OnParticipantChange();
        GC.KeepAlive(this);
      }

      public virtual void onWhiteboardLDChanged([MarshalAs(UnmanagedType.U1)] bool isEnbale)
      {
        m_viewModel.raise_OnWhiteboardLDChanged(isEnbale);
        GC.KeepAlive(this);
      }

      public virtual void onPlatformTokenRefresh()
      {
        m_viewModel.raise_OnPlatformTokenRefresh();
        GC.KeepAlive(this);
      }

      public virtual void onReady()
      {
        m_viewModel.raise_OnReady();
        GC.KeepAlive(this);
      }

      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          Dispose_();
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
