using System.Runtime.InteropServices;

namespace RoomsHost.Common.Utils.Hook
{
    /// <summary>
    /// The user32 low-level hook calls shared by MouseHook and KeyboardHook.
    /// </summary>
    internal static class HookNativeMethods
    {
        public const int WH_KEYBOARD_LL = 13;
        public const int WH_MOUSE_LL = 14;

        public delegate IntPtr LowLevelHookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(int idHook, LowLevelHookProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr GetModuleHandle(string lpModuleName);

        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// Installs a process-wide hook; returns IntPtr.Zero when Windows refuses it.
        /// </summary>
        public static IntPtr Install(int hookId, LowLevelHookProc proc)
        {
            using var module = System.Diagnostics.Process.GetCurrentProcess().MainModule;
            return SetWindowsHookEx(hookId, proc, GetModuleHandle(module?.ModuleName ?? string.Empty), 0);
        }
    }
}
