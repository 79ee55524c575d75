/*
 * Unlike most interfaces here, initialize returns a one-byte bool instead of void.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IRebootConnector
  {
    [return: MarshalAs(UnmanagedType.U1)]
    bool initialize();
    void clean();
    void setDelegate(IRebootConnectorDelegate @delegate);
  }
}
