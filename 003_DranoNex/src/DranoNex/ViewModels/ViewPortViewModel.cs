/*
 * Wraps another IViewPortViewModel and forwards every interface call to it, while turning the
 * source's callbacks into C# events. A private ViewPortViewModelSink is created and registered on
 * the source. When the source calls that sink, the sink calls this object's raise_ methods, which
 * fire the events. The parameterless constructor leaves the source unset, so SetViewModelSource
 * must run before any forwarding method, or those methods throw NullReferenceException. Dispose
 * unregisters the sink, calls clean on the source and drops it, after which forwarding calls throw
 * again.
 */
using System;
using System.Runtime.InteropServices;


namespace DranoNex.ViewModels
{
  public class ViewPortViewModel : System.ComponentModel.INotifyPropertyChanged, IViewPortViewModel, IDisposable
  {
    public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    public virtual event IViewPortViewModel.OnVideoStateUpdatedDelegate OnVideoStateUpdated;

    public virtual event IViewPortViewModel.OnVideoUpdatedDelegate OnVideoUpdated;

    public virtual event IViewPortViewModel.OnFirstFrameUpdatedDelegate OnFirstFrameUpdated;

    public virtual event IViewPortViewModel.OnFrameSizeChangedDelegate OnFrameSizeChanged;



    /// <summary>
    /// The sink currently registered on m_source, kept so the exact same instance can be handed to
    /// removeSink when the source is replaced or this object is disposed.
    /// </summary>
    private ViewPortViewModelSink m_delegate = null;
    /// <summary>
    /// Target of every forwarded call; null until SetViewModelSource runs, and null again after
    /// disposal.
    /// </summary>
    private IViewPortViewModel m_source = null;

    public ViewPortViewModel(IViewPortViewModel source)
    {
      SetViewModelSource(source);
    }

    public ViewPortViewModel()
    {
    }

    /// <summary>
    /// Returns at once when no source is set, so repeated Dispose calls do nothing. Otherwise the
    /// sink is unregistered before clean is called on the source, and then both fields are cleared.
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
    /// Init and init reach the same source method, as do Clean and clean. GC.KeepAlive(this) keeps
    /// this object reachable until the forwarded call has returned, and every forwarding method
    /// ends the same way.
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
    /// Calling this again removes the earlier sink from the old source before replacing
    /// m_source.
    /// </summary>
    public virtual void SetViewModelSource(IViewPortViewModel source)
    {
      if (m_source != null && m_delegate != null)
      {
        m_source.removeSink(m_delegate);
      }
      // The old source is only unhooked here, not cleaned. A null source leaves m_source null, and
      // the addSink call below then throws NullReferenceException.
      m_source = source;
      ViewPortViewModelSink sink = new ViewPortViewModelSink(this);
      m_delegate = sink;
      m_source.addSink(sink);
      GC.KeepAlive(this);
    }

    protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Copying the event to a local first means a handler that unsubscribes between the null
      // check and the call cannot cause a null invocation; every raise_ method uses this pattern.
      System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    /// <summary>
    /// U1 marks the bool as a one-byte value for unmanaged marshaling; with no subscribers the call
    /// does nothing.
    /// </summary>
    protected virtual void raise_OnVideoStateUpdated([MarshalAs(UnmanagedType.U1)] bool isVideoOn)
    {
      IViewPortViewModel.OnVideoStateUpdatedDelegate handler = OnVideoStateUpdated;
      if (handler != null)
      {
        handler(isVideoOn);
      }
    }

    protected virtual void raise_OnVideoUpdated([MarshalAs(UnmanagedType.U1)] bool hasVideo)
    {
      IViewPortViewModel.OnVideoUpdatedDelegate handler = OnVideoUpdated;
      if (handler != null)
      {
        handler(hasVideo);
      }
    }

    protected virtual void raise_OnFirstFrameUpdated()
    {
      IViewPortViewModel.OnFirstFrameUpdatedDelegate handler = OnFirstFrameUpdated;
      if (handler != null)
      {
        handler();
      }
    }

    protected virtual void raise_OnFrameSizeChanged(int width, int height)
    {
      IViewPortViewModel.OnFrameSizeChangedDelegate handler = OnFrameSizeChanged;
      if (handler != null)
      {
        handler(width, height);
      }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool hasVideo()
    {
      bool result = this.m_source.hasVideo();
      System.GC.KeepAlive(this);
      return result;
    }

    public virtual int getFrameWidth()
    {
      int i = this.m_source.getFrameWidth();
      System.GC.KeepAlive(this);
      return i;
    }

    public virtual int getFrameHeight()
    {
      int i = this.m_source.getFrameHeight();
      System.GC.KeepAlive(this);
      return i;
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

    public virtual IParticipantViewModel getViewPortParticiant()
    {
      IParticipantViewModel iparticipantViewModel = this.m_source.getViewPortParticiant();
      System.GC.KeepAlive(this);
      return iparticipantViewModel;
    }

    public virtual string getDebugText()
    {
      string text = this.m_source.getDebugText();
      System.GC.KeepAlive(this);
      return text;
    }

    public virtual string getSimpleMediaInfo()
    {
      string text = this.m_source.getSimpleMediaInfo();
      System.GC.KeepAlive(this);
      return text;
    }

    /// <summary>
    /// Sinks added here register directly on the source and bypass this wrapper's events, so they
    /// must be removed with the matching remove method.
    /// </summary>
    public virtual void addSink(IViewPortViewModelSink sink)
    {
      this.m_source.addSink(sink);
      System.GC.KeepAlive(this);
    }

    public virtual void addVideoFrameSink(IVideoFrameSink sink)
    {
      this.m_source.addVideoFrameSink(sink);
      System.GC.KeepAlive(this);
    }

    public virtual void addVideoFrameNativeSink(IVideoFrameNativeSink sink)
    {
      this.m_source.addVideoFrameNativeSink(sink);
      System.GC.KeepAlive(this);
    }

    public virtual void removeSink(IViewPortViewModelSink sink)
    {
      this.m_source.removeSink(sink);
      System.GC.KeepAlive(this);
    }

    public virtual void removeVideoFrameSink(IVideoFrameSink sink)
    {
      this.m_source.removeVideoFrameSink(sink);
      System.GC.KeepAlive(this);
    }

    public virtual void removeVideoFrameNativeSink(IVideoFrameNativeSink sink)
    {
      this.m_source.removeVideoFrameNativeSink(sink);
      System.GC.KeepAlive(this);
    }

    public virtual void updateBounds(int x, int y, int width, int height)
    {
      this.m_source.updateBounds(x, y, width, height);
      System.GC.KeepAlive(this);
    }

    public virtual void reset()
    {
      this.m_source.reset();
      System.GC.KeepAlive(this);
    }


    public virtual void setTransToken(string transToken)
    {
      this.m_source.setTransToken(transToken);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Only the disposing path does work; a call with false leaves the source and sink untouched.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        this.Dispose_();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      // Tells the runtime not to run a finalizer for this object, since disposal is already done.
      System.GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Bridges source callbacks to the owning view model: each on... method calls the matching
    /// raise_ method and passes its arguments through unchanged. After this sink's own Dispose,
    /// m_viewModel is null and any further callback throws NullReferenceException.
    /// </summary>
    private class ViewPortViewModelSink : IViewPortViewModelSink, IDisposable
    {
      private ViewPortViewModel m_viewModel;

      public ViewPortViewModelSink(ViewPortViewModel viewModel)
      {
        this.m_viewModel = viewModel;
      }

      void Dispose_()
      {
        this.m_viewModel = null;
      }

      public virtual void onVideoStateUpdated([MarshalAs(UnmanagedType.U1)] bool isVideoOn)
      {
        m_viewModel.raise_OnVideoStateUpdated(isVideoOn);
        GC.KeepAlive(this);
      }

      public virtual void onVideoUpdated([MarshalAs(UnmanagedType.U1)] bool hasVideo)
      {
        m_viewModel.raise_OnVideoUpdated(hasVideo);
        GC.KeepAlive(this);
      }

      public virtual void onFirstFrameUpdated()
      {
        m_viewModel.raise_OnFirstFrameUpdated();
        GC.KeepAlive(this);
      }

      public virtual void onFrameSizeChanged(int width, int height)
      {
        m_viewModel.raise_OnFrameSizeChanged(width, height);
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
