/*
 * Exposes shouldAlertDisconnection as a one-byte bool; changes are reported through
 * ILcMonitorControllerDelegate.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ILcMonitorController
  {
    void initialize();
    void clean();
    void setDelegate(ILcMonitorControllerDelegate @delegate);
    [return: MarshalAs(UnmanagedType.U1)]
    bool shouldAlertDisconnection();
  }
}
