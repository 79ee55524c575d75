/*
 * Sends report events. reportEvent takes a KibanaEventType and a body string, while
 * reportEventOrginal takes the event type as plain text; both return one-byte bools.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IKibanaReportController
  {
    void initialize();
    void clean();
    void setDelegate(IKibanaReportControllerDelegate @delegate);
    [return: MarshalAs(UnmanagedType.U1)]
    bool reportEvent(KibanaEventType eventType,String eventBody);
    [return: MarshalAs(UnmanagedType.U1)]
    bool reportEventOrginal(String eventType,String eventBody);
  }
}
