/*
 * Declares an opaque 16-byte native struct whose only managed field is an 8-byte handle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IShareActionUiControllerDelegateCsCppImpl
{
    private long nativeHandle;
}
