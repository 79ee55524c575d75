/*
 * Two ints in declaration order, eight bytes, matching the Win32 ANIMATIONINFO layout.
 */
using System.Runtime.InteropServices;

namespace RoomsHost.Common.Utils.Win32Api.NativeStructs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct ANIMATIONINFO
    {
        public int cbSize;
        public int iMinAnimate;
    }
}
