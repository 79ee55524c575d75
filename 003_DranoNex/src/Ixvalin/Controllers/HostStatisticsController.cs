/*
 * Bridges a statistics controller obtained from a factory to managed event subscribers in both
 * directions. Outgoing calls such as initialize, clean and the provideBuiltIn methods are
 * forwarded to the wrapped source. Their results come back unchanged, or null when no source is
 * held. Incoming requests take the opposite path: the constructor registers a private callback
 * object with the source, that object's on methods call the matching raise_ method, and each
 * raise_ method invokes the subscribed handlers and hands their result back. Dispose cleans and
 * drops the source, after which every forwarding call returns null without doing anything.
 */
namespace Ixvalin.Controllers {

  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

public class HostStatisticsController : IHostStatisticsController, IDisposable {
  /// <summary>
  /// One backing field per event, each holding the combined invocation list of its subscribers, or
  /// null when none is subscribed; the add and remove accessors below are the only code that writes
  /// them.
  /// </summary>
  private IHostStatisticsController.OnProvideCpuDataDelegate m_onProvideCpuData;
  private IHostStatisticsController.OnProvideMemoryDataDelegate m_onProvideMemoryData;
  private IHostStatisticsController.OnProvideNetworkDataDelegate m_onProvideNetworkData;
  private IHostStatisticsController.OnProvideMeetingVideoDataDelegate m_onProvideMeetingVideoData;
  private IHostStatisticsController.OnProvideMeetingAudioDataDelegate m_onProvideMeetingAudioData;
  private IHostStatisticsController.OnProvideMeetingSharingDataDelegate m_onProvideMeetingSharingData;
  private IHostStatisticsController.OnProvideParticipantDataDelegate m_onProvideParticipantData;
  private IHostStatisticsController.OnTriggerUpdatedDelegate m_onTriggerUpdated;

  /// <summary>
  /// The wrapped controller that every public method forwards to. It is null when construction
  /// received null or after disposal, and every use goes through ?. so a null source turns calls
  /// into no-ops that return null.
  /// </summary>
  private Ixvalin.IHostStatisticsController m_source;
  
  /// <summary>
  /// Kept in a field so the callback object handed to the source stays referenced by this
  /// controller; privateDispose clears it.
  /// </summary>
  private HostStatisticsControllerDelegate m_delegate;
  
  public HostStatisticsController(Ixvalin.IHostStatisticsController source) 
  {
    m_source = source;
    
    // The callback object is built with a back reference to this instance before it is registered,
    // so calls the source makes on it reach the raise_ methods. If source is null no registration
    // happens and no source ever triggers the events.
    m_delegate = new HostStatisticsControllerDelegate(this);
    m_source?.setDelegate(m_delegate);
    GC.KeepAlive(this);
  }
  

  /// <summary>
  /// Asks the factory for a new source through CreateTargetInstance, then runs the constructor
  /// above with it.
  /// </summary>
  public HostStatisticsController() : this(CreateTargetInstance())
  {
  }

  
  private void privateDispose()
  {
    m_delegate = null;
    
    // clean is called on the source before the field is dropped, and the nulled field makes a
    // second Dispose skip clean instead of calling it twice.
    m_source?.clean();
    m_source = null;
  }

  public virtual event IHostStatisticsController.OnProvideCpuDataDelegate OnProvideCpuData
  {
    // Synchronized makes add and remove lock on this instance, so concurrent subscriptions cannot
    // overwrite each other's update of the field; every event below repeats this pattern.
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      m_onProvideCpuData = (IHostStatisticsController.OnProvideCpuDataDelegate)Delegate.Combine(m_onProvideCpuData, value);
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      // Delegate.Remove returns the list unchanged when the handler was never subscribed, and null
      // once the last handler leaves, which makes raise_OnProvideCpuData return null again.
      m_onProvideCpuData = (IHostStatisticsController.OnProvideCpuDataDelegate)Delegate.Remove(m_onProvideCpuData, value);
      GC.KeepAlive(this);
    }
  }

  /// <summary>
  /// Called through the callback object when the source asks for CPU data. With several subscribers
  /// each handler runs in subscription order and only the last return value is kept: handlers A
  /// then B returning a and b yield b. With none subscribed, null is returned.
  /// </summary>
  protected virtual StatisticsCpuData raise_OnProvideCpuData()
  {
    // Reads take no lock; copying to a local means a handler removed on another thread between the
    // null check and the call cannot leave a null field to be invoked.
    IHostStatisticsController.OnProvideCpuDataDelegate myEvent = m_onProvideCpuData;
    if (myEvent != null)
    {
      StatisticsCpuData ret = myEvent();
      GC.KeepAlive(this);
      return ret;
    }
    GC.KeepAlive(this);
    return null;
  }

  public virtual event IHostStatisticsController.OnProvideMemoryDataDelegate OnProvideMemoryData
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      m_onProvideMemoryData = (IHostStatisticsController.OnProvideMemoryDataDelegate)Delegate.Combine(m_onProvideMemoryData, value);
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      m_onProvideMemoryData = (IHostStatisticsController.OnProvideMemoryDataDelegate)Delegate.Remove(m_onProvideMemoryData, value);
      GC.KeepAlive(this);
    }
  }

  protected virtual StatisticsMemoryData raise_OnProvideMemoryData()
  {
    IHostStatisticsController.OnProvideMemoryDataDelegate myEvent = m_onProvideMemoryData;
    if (myEvent != null)
    {
      StatisticsMemoryData ret = myEvent();
      GC.KeepAlive(this);
      return ret;
    }
    GC.KeepAlive(this);
    return null;
  }

  public virtual event IHostStatisticsController.OnProvideNetworkDataDelegate OnProvideNetworkData
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      m_onProvideNetworkData = (IHostStatisticsController.OnProvideNetworkDataDelegate)Delegate.Combine(m_onProvideNetworkData, value);
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      m_onProvideNetworkData = (IHostStatisticsController.OnProvideNetworkDataDelegate)Delegate.Remove(m_onProvideNetworkData, value);
      GC.KeepAlive(this);
    }
  }

  /// <summary>
  /// Same pattern as the other raise_ methods, except that the millisecond interval supplied by the
  /// source is passed to each handler unchanged.
  /// </summary>
  protected virtual StatisticsNetworkData raise_OnProvideNetworkData(long timerIntervalMs)
  {
    IHostStatisticsController.OnProvideNetworkDataDelegate myEvent = m_onProvideNetworkData;
    if (myEvent != null)
    {
      StatisticsNetworkData ret = myEvent(timerIntervalMs);
      GC.KeepAlive(this);
      return ret;
    }
    GC.KeepAlive(this);
    return null;
  }

  public virtual event IHostStatisticsController.OnProvideMeetingVideoDataDelegate OnProvideMeetingVideoData
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      m_onProvideMeetingVideoData = (IHostStatisticsController.OnProvideMeetingVideoDataDelegate)Delegate.Combine(m_onProvideMeetingVideoData, value);
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      m_onProvideMeetingVideoData = (IHostStatisticsController.OnProvideMeetingVideoDataDelegate)Delegate.Remove(m_onProvideMeetingVideoData, value);
      GC.KeepAlive(this);
    }
  }

  protected virtual StatisticsMeetingData raise_OnProvideMeetingVideoData()
  {
    IHostStatisticsController.OnProvideMeetingVideoDataDelegate myEvent = m_onProvideMeetingVideoData;
    if (myEvent != null)
    {
      StatisticsMeetingData ret = myEvent();
      GC.KeepAlive(this);
      return ret;
    }
    GC.KeepAlive(this);
    return null;
  }

  public virtual event IHostStatisticsController.OnProvideMeetingAudioDataDelegate OnProvideMeetingAudioData
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      m_onProvideMeetingAudioData = (IHostStatisticsController.OnProvideMeetingAudioDataDelegate)Delegate.Combine(m_onProvideMeetingAudioData, value);
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      m_onProvideMeetingAudioData = (IHostStatisticsController.OnProvideMeetingAudioDataDelegate)Delegate.Remove(m_onProvideMeetingAudioData, value);
      GC.KeepAlive(this);
    }
  }

  protected virtual StatisticsMeetingData raise_OnProvideMeetingAudioData()
  {
    IHostStatisticsController.OnProvideMeetingAudioDataDelegate myEvent = m_onProvideMeetingAudioData;
    if (myEvent != null)
    {
      StatisticsMeetingData ret = myEvent();
      GC.KeepAlive(this);
      return ret;
    }
    GC.KeepAlive(this);
    return null;
  }

  public virtual event IHostStatisticsController.OnProvideMeetingSharingDataDelegate OnProvideMeetingSharingData
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      m_onProvideMeetingSharingData = (IHostStatisticsController.OnProvideMeetingSharingDataDelegate)Delegate.Combine(m_onProvideMeetingSharingData, value);
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      m_onProvideMeetingSharingData = (IHostStatisticsController.OnProvideMeetingSharingDataDelegate)Delegate.Remove(m_onProvideMeetingSharingData, value);
      GC.KeepAlive(this);
    }
  }

  protected virtual StatisticsMeetingData raise_OnProvideMeetingSharingData()
  {
    IHostStatisticsController.OnProvideMeetingSharingDataDelegate myEvent = m_onProvideMeetingSharingData;
    if (myEvent != null)
    {
      StatisticsMeetingData ret = myEvent();
      GC.KeepAlive(this);
      return ret;
    }
    GC.KeepAlive(this);
    return null;
  }

  public virtual event IHostStatisticsController.OnProvideParticipantDataDelegate OnProvideParticipantData
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      m_onProvideParticipantData = (IHostStatisticsController.OnProvideParticipantDataDelegate)Delegate.Combine(m_onProvideParticipantData, value);
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      m_onProvideParticipantData = (IHostStatisticsController.OnProvideParticipantDataDelegate)Delegate.Remove(m_onProvideParticipantData, value);
      GC.KeepAlive(this);
    }
  }

  /// <summary>
  /// Returns whichever list the last subscriber returned, not a merge of all the subscribers'
  /// lists; null when nobody is subscribed.
  /// </summary>
  protected virtual System.Collections.Generic.List<StatisticsParticipantData> raise_OnProvideParticipantData()
  {
    IHostStatisticsController.OnProvideParticipantDataDelegate myEvent = m_onProvideParticipantData;
    if (myEvent != null)
    {
      System.Collections.Generic.List<StatisticsParticipantData> ret = myEvent();
      GC.KeepAlive(this);
      return ret;
    }
    GC.KeepAlive(this);
    return null;
  }

  public virtual event IHostStatisticsController.OnTriggerUpdatedDelegate OnTriggerUpdated
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      m_onTriggerUpdated = (IHostStatisticsController.OnTriggerUpdatedDelegate)Delegate.Combine(m_onTriggerUpdated, value);
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      m_onTriggerUpdated = (IHostStatisticsController.OnTriggerUpdatedDelegate)Delegate.Remove(m_onTriggerUpdated, value);
      GC.KeepAlive(this);
    }
  }

  /// <summary>
  /// Unlike the other raise_ methods this one returns nothing, so subscribers run only for their
  /// side effects and receive the flag as given. The U1 attribute marshals the flag as a one-byte
  /// value.
  /// </summary>
  protected virtual void raise_OnTriggerUpdated([MarshalAs(UnmanagedType.U1)] bool isStoped)
  {
    IHostStatisticsController.OnTriggerUpdatedDelegate myEvent = m_onTriggerUpdated;
    if (myEvent != null)
      myEvent(isStoped);
  }

  public virtual void initialize()
  {
    m_source?.initialize();
    GC.KeepAlive(this);
  }
  
  public virtual void clean()
  {
    m_source?.clean();
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Hands the given object straight to the source without wrapping it, so calls the source makes
  /// on it go to that object and not through the raise_ methods here.
  /// </summary>
  public virtual void setDelegate(IHostStatisticsControllerDelegate @delegate)
  {
    m_source?.setDelegate(@delegate);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Each provideBuiltIn method below has the same shape: ask the source, return its object as is,
  /// or return null when no source is held.
  /// </summary>
  public virtual StatisticsMemoryData provideBuiltInMemoryData()
  {
    StatisticsMemoryData ret = m_source?.provideBuiltInMemoryData();
    GC.KeepAlive(this);
    return ret;
  }

  public virtual StatisticsMeetingData provideBuiltInSipVideoData()
  {
    StatisticsMeetingData ret = m_source?.provideBuiltInSipVideoData();
    GC.KeepAlive(this);
    return ret;
  }

  public virtual StatisticsMeetingData provideBuiltInSipAudioData()
  {
    StatisticsMeetingData ret = m_source?.provideBuiltInSipAudioData();
    GC.KeepAlive(this);
    return ret;
  }

  public virtual StatisticsMeetingData provideBuiltInBeldavoVideoData()
  {
    StatisticsMeetingData ret = m_source?.provideBuiltInBeldavoVideoData();
    GC.KeepAlive(this);
    return ret;
  }

  public virtual StatisticsMeetingData provideBuiltInBeldavoAudioData()
  {
    StatisticsMeetingData ret = m_source?.provideBuiltInBeldavoAudioData();
    GC.KeepAlive(this);
    return ret;
  }

  public virtual StatisticsMeetingData provideBuiltInBeldavoSharingData()
  {
    StatisticsMeetingData ret = m_source?.provideBuiltInBeldavoSharingData();
    GC.KeepAlive(this);
    return ret;
  }

  /// <summary>
  /// The id list goes to the source as given, with no copy or check here; a null source yields
  /// null, not an empty list.
  /// </summary>
  public virtual System.Collections.Generic.List<StatisticsParticipantData> provideBuiltInParticipantData(System.Collections.Generic.List<long> modelIds)
  {
    System.Collections.Generic.List<StatisticsParticipantData> ret = m_source?.provideBuiltInParticipantData(modelIds);
    GC.KeepAlive(this);
    return ret;
  }
  
  /// <summary>
  /// Static because it runs before the instance exists, as the argument to the chaining
  /// constructor; it gets the factory through getInstance and asks it for a new source.
  /// </summary>
  private static Ixvalin.IHostStatisticsController CreateTargetInstance()
  {
    Ixvalin.IHostStatisticsController ret = IControllerFactory.getInstance().createHostStatisticsController();
    GC.KeepAlive(null);
    return ret;
  }

  /// <summary>
  /// Only the explicit path does any work; with disposing false nothing happens, and subclasses can
  /// override this to add their own release steps.
  /// </summary>
  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing) {
      privateDispose();
    }
  }
  
  /// <summary>
  /// Runs the release path, then tells the runtime that no finalizer needs to run for this object.
  /// A repeat call does no further work because privateDispose finds the source already null.
  /// </summary>
  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
  /// <summary>
  /// Private callback object registered with the source. Each on method forwards to the owning
  /// controller's matching raise_ method and returns its result, or returns null once the back
  /// reference is cleared.
  /// </summary>
  private class HostStatisticsControllerDelegate : IHostStatisticsControllerDelegate, IDisposable {
    private HostStatisticsController m_controller;
    
    public HostStatisticsControllerDelegate(HostStatisticsController controller) : base()
    {
      m_controller = controller;
    }

    public virtual StatisticsCpuData onProvideCpuData()
    {
      StatisticsCpuData ret = m_controller?.raise_OnProvideCpuData();
      GC.KeepAlive(this);
      return ret;
    }

    public virtual StatisticsMemoryData onProvideMemoryData()
    {
      StatisticsMemoryData ret = m_controller?.raise_OnProvideMemoryData();
      GC.KeepAlive(this);
      return ret;
    }

    public virtual StatisticsNetworkData onProvideNetworkData(long timerIntervalMs)
    {
      StatisticsNetworkData ret = m_controller?.raise_OnProvideNetworkData(timerIntervalMs);
      GC.KeepAlive(this);
      return ret;
    }

    public virtual StatisticsMeetingData onProvideMeetingVideoData()
    {
      StatisticsMeetingData ret = m_controller?.raise_OnProvideMeetingVideoData();
      GC.KeepAlive(this);
      return ret;
    }

    public virtual StatisticsMeetingData onProvideMeetingAudioData()
    {
      StatisticsMeetingData ret = m_controller?.raise_OnProvideMeetingAudioData();
      GC.KeepAlive(this);
      return ret;
    }

    public virtual StatisticsMeetingData onProvideMeetingSharingData()
    {
      StatisticsMeetingData ret = m_controller?.raise_OnProvideMeetingSharingData();
      GC.KeepAlive(this);
      return ret;
    }

    public virtual System.Collections.Generic.List<StatisticsParticipantData> onProvideParticipantData()
    {
      System.Collections.Generic.List<StatisticsParticipantData> ret = m_controller?.raise_OnProvideParticipantData();
      GC.KeepAlive(this);
      return ret;
    }

    public virtual void onTriggerUpdated([MarshalAs(UnmanagedType.U1)] bool isStoped)
    {
      m_controller?.raise_OnTriggerUpdated(isStoped);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Clearing the back reference makes every on method return null and leaves onTriggerUpdated
    /// with nothing to do.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing) {
        m_controller = null;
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
