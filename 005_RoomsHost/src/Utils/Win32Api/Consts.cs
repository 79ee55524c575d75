/*
 * Win32 window-style, z-order, message and layered-window constants kept as plain numbers for
 * interop calls.
 */
namespace RoomsHost.Utils.Win32Api
{
    /// <summary>
    /// 和window处理相关的常量
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// The WS_EX_ values are bit flags combined with OR into the style read through
        /// GWL_EXSTYLE.
        /// </summary>
        public const int WS_EX_TRANSPARENT = 0x20;
        public const int WS_EX_NOACTIVATE = 0x08000000;
        public const int GWL_EXSTYLE = -20;
        public const int LWA_ALPHA = 2;
        public const int HWND_TOP = 0;
        public const int HWND_BOTTOM = 1;
        /// <summary>
        /// HWND_ values are handle sentinels, converted to IntPtr before use as insert-after
        /// handles.
        /// </summary>
        public const int HWND_TOPMOST = -1;
        public const int HWND_NOTOPMOST = -2;
        public const int WM_MOVING = 0x216;
        public const int WM_SIZE = 5;
        public const int WM_SIZING = 0x0214;
        public const int WS_EX_LAYERED = 0x00080000;
        public const int CS_NOCLOSE = 0x200;
        public const byte AC_SRC_OVER = 0;
        public const byte AC_SRC_ALPHA = 1;
        public const int ULW_ALPHA = 2;
    }
}
