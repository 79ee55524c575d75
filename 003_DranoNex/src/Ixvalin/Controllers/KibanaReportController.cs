/*
 * Wraps a report controller obtained from a factory and forwards initialize, clean, setDelegate
 * and the two report calls to it. A report returns false when no source is held. The constructor
 * registers a private callback object with the source, and Dispose cleans and drops the source so
 * later calls do nothing.
 */
namespace Ixvalin.Controllers {

  using System;
  using System.Runtime.InteropServices;

public class KibanaReportController : IKibanaReportController, IDisposable {
  private Ixvalin.IKibanaReportController m_source;
  
  private KibanaReportControllerDelegate m_delegate;
  
  public KibanaReportController(Ixvalin.IKibanaReportController source) 
  {
    m_source = source;
    
    m_delegate = new KibanaReportControllerDelegate(this);
    m_source?.setDelegate(m_delegate);
    GC.KeepAlive(this);
  }
  

  public KibanaReportController() : this(CreateTargetInstance())
  {
  }

  
  private void privateDispose()
  {
    m_delegate = null;
    
    // clean runs before the reference is dropped; a second Dispose finds the field null and skips
    // it.
    m_source?.clean();
    m_source = null;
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

  public virtual void setDelegate(IKibanaReportControllerDelegate @delegate)
  {
    m_source?.setDelegate(@delegate);
    GC.KeepAlive(this);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool reportEvent(KibanaEventType eventType, string eventBody)
  {
    // The ?? false turns a missing source into a false result, so a disposed controller, or one
    // built without a source, returns false instead of throwing.
    bool ret = m_source?.reportEvent(eventType, eventBody) ?? false;
    GC.KeepAlive(this);
    return ret;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool reportEventOrginal(string eventType, string eventBody)
  {
    // Same as reportEvent, but the event type reaches the source as a string rather than an
    // enumeration value.
    bool ret = m_source?.reportEventOrginal(eventType, eventBody) ?? false;
    GC.KeepAlive(this);
    return ret;
  }
  
  private static Ixvalin.IKibanaReportController CreateTargetInstance()
  {
    Ixvalin.IKibanaReportController ret = IControllerFactory.getInstance().createKibanaReportController();
    GC.KeepAlive(null);
    return ret;
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing) {
      privateDispose();
    }
  }
  
  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
  /// <summary>
  /// Callback object handed to the source; it keeps only the back reference to its controller,
  /// which its own Dispose clears.
  /// </summary>
  private class KibanaReportControllerDelegate : IKibanaReportControllerDelegate, IDisposable {
    private KibanaReportController m_controller;
    
    public KibanaReportControllerDelegate(KibanaReportController controller) : base()
    {
      m_controller = controller;
    }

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
