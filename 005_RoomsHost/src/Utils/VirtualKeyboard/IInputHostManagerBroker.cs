/*
 * COM interface returning a Rect and a DisplayMode through out parameters, marshalled into the
 * sequential Rect fields.
 */
using System.Runtime.InteropServices;

namespace RoomsHost.Utils.VirtualKeyboard
{
    [ComImport, Guid("2166ee67-71df-4476-8394-0ced2ed05274"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInputHostManagerBroker
    {
        void GetIhmLocation(out Rect rect, out DisplayMode mode);
    }
}
