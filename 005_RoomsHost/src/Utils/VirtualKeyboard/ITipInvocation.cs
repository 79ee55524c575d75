/*
 * IUnknown-based COM interface whose single Toggle method takes a native window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace RoomsHost.Utils.VirtualKeyboard
{
    [ComImport, Guid("37c994e7-432b-4834-a2f7-dce1f13b834b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITipInvocation
    {
        void Toggle(IntPtr hwnd);
    }
}
