/*
 * COM initialization flags; multithreaded is 0, apartment-threaded 0x2, combinable with the other
 * bits.
 */
namespace RoomsHost.Utils.Win32Api.NativeStructs
{
    public enum COINIT : uint
    {
        COINIT_MULTITHREADED = 0x0,
        COINIT_APARTMENTTHREADED = 0x2,
        COINIT_DISABLE_OLE1DDE = 0x4,
        COINIT_SPEED_OVER_MEMORY = 0x8,
    }
}
