/*
 * Opaque 16-byte struct with sequential layout, marked as a native C++ class; its long field sets
 * 8-byte alignment.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin {
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  [NativeCppClass]
  internal struct IRoomAdminViewModelControllerDelegateCsCppImpl
  {
    private long alignment;
  }
}
