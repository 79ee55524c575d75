/*
 * IUnknown-based COM interface; methods fill vtable slots in declaration order, so Dummy keeps the
 * broker getter second.
 */
using System.Runtime.InteropServices;

namespace RoomsHost.Utils.VirtualKeyboard
{
    [ComImport, Guid("9767060c-9476-42e2-8f7b-2f10fd13765c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImmersiveShellBroker
    {
        void Dummy();
        IInputHostManagerBroker GetInputHostManagerBroker();
    }
}
