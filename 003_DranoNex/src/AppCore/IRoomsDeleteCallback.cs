/*
 * Reports a room deletion result as a one-byte bool.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IRoomsDeleteCallback
  {
    void onDeleteRoom([MarshalAs(UnmanagedType.U1)] bool result);
  }
}
