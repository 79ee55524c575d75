/*
 * Opaque 16-byte native struct holding one long handle field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ITrackingModeProviderCsCppImpl
{
    private long nativeHandle;
}
