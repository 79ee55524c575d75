/*
 * Mirrors a 16-byte native object as an opaque struct whose assignment is handed to a native
 * helper through raw pointers.
 */
using NativeLayouts;

namespace NativeLayouts
{
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
    struct NativeCppCell
    {
        private long m_value;

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void AssignFrom(NativeCppCell* _Pthis, NativeCppCell* other)
        {
            // A null target skips the call; only the target pointer is tested here.
            if (_Pthis != null)
            {
                Module1.adxc(_Pthis, other);
            }
        }
    }
}
