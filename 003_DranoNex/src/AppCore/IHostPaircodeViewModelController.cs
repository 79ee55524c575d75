/*
 * Pair-code pairing: requestPairCode asks for a code and isPaired reports the state as a one-byte
 * bool.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IHostPaircodeViewModelController
  {
    void initialize();
    void clean();
    void setDelegate(IHostPaircodeViewModelControllerDelegate @delegate);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isPaired();
    void requestPairCode();
  }
}
