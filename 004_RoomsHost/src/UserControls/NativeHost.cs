using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Hosts a plain native child window in the WPF tree, whose handle native code draws into
    /// (video rendering, screen mirroring). Dispose destroys the window.
    /// </summary>
    public class NativeHost : HwndHost
    {
        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;
        private const int WS_CLIPCHILDREN = 0x02000000;
        private const int WS_CLIPSIBLINGS = 0x04000000;

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            // WS_CHILD is needed because the window must be a child of the host's parent handle;
            // it starts at zero size, and HwndHost sizes and positions it. The clip styles keep
            // its painting off its children and siblings.
            IntPtr hwnd = CreateWindowEx(0, "static", string.Empty, WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN | WS_CLIPSIBLINGS,
                0, 0, 0, 0, hwndParent.Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            if (hwnd == IntPtr.Zero)
            {
                // Reading the last error here only works because the import sets SetLastError.
                throw new InvalidOperationException($"CreateWindowEx failed, error {Marshal.GetLastWin32Error()}");
            }
            return new HandleRef(this, hwnd);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyWindow(hwnd.Handle);
        }

        [DllImport("user32.dll", EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
            int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyWindow(IntPtr hwnd);
    }
}
