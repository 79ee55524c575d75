/*
 * Four ints in declaration order, sixteen bytes, filled by native code through GetIhmLocation.
 */
using System.Runtime.InteropServices;

namespace RoomsHost.Utils.VirtualKeyboard
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
