/*
 * Native rectangle of four ints with computed Width and Height; properties add no fields to
 * marshal.
 */
using System.Runtime.InteropServices;

namespace RoomsHost.Utils.Win32Api.NativeStructs
{
    /// <summary>
    /// 窗口状态信息
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        /// <summary>
        /// Left 100 and Right 500 give Width 400; reversed edges give a negative result.
        /// </summary>
        public int Width => Right - Left;
        public int Height => Bottom - Top;
    }
}
