/*
 * Fixes a 16-byte sequential layout around one long handle, leaving eight bytes past the field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ISpringThemeControllerDelegateCsCppImpl
{
    private long nativeHandle;
}
