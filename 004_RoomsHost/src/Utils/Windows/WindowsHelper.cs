using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils.Windows
{
    /// <summary>
    /// Whether this program owns the foreground window, and bringing a window of it to the front.
    /// </summary>
    internal static class WindowsHelper
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// True when the foreground window belongs to this process; the caller is named in the
        /// log line.
        /// </summary>
        public static bool IsApplicationInForeground(string caller)
        {
            IntPtr foregroundWindow = GetForegroundWindow();
            uint processId = 0;
            if (foregroundWindow != IntPtr.Zero)
            {
                GetWindowThreadProcessId(foregroundWindow, out processId);
            }
            bool isInForeground = processId == (uint)Environment.ProcessId;
            Log.Instance.Info($"caller={caller},foregroundWindow={foregroundWindow},processId={processId},isInForeground={isInForeground}");
            return isInForeground;
        }

        /// <summary>
        /// A null window or one without a handle yet is left alone.
        /// </summary>
        public static void SetApplicationInForeground(Window window)
        {
            if (window is null)
            {
                Log.Instance.Warn("Return,window is null");
                return;
            }
            IntPtr handle = new WindowInteropHelper(window).Handle;
            if (handle == IntPtr.Zero)
            {
                Log.Instance.Warn("Return,window has no handle");
                return;
            }
            window.Activate();
            bool result = SetForegroundWindow(handle);
            Log.Instance.Info($"handle={handle},SetForegroundWindow={result}");
        }
    }
}
