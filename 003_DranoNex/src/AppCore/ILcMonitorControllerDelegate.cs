/*
 * A single callback that carries the new shouldAlertDisconnection value as a one-byte bool.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ILcMonitorControllerDelegate
  {
    void onLcAlertStatusChanged( [MarshalAs(UnmanagedType.U1)] bool shouldAlertDisconnection);
  }
}
