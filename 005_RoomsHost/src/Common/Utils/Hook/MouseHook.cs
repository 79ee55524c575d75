using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Utils.Hook
{
    public class MouseHookEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Global low-level mouse hook: reports moves, presses and releases anywhere on the screen.
    /// </summary>
    public class MouseHook
    {
        private const int WM_MOUSEMOVE = 0x0200;
        private static readonly int[] buttonDownMessages = { 0x0201, 0x0204, 0x0207 };
        private static readonly int[] buttonUpMessages = { 0x0202, 0x0205, 0x0208 };

        private readonly HookNativeMethods.LowLevelHookProc hookProc;
        private IntPtr hookHandle = IntPtr.Zero;

        public event EventHandler<MouseHookEventArgs>? MouseMove;
        public event EventHandler<MouseHookEventArgs>? MouseDown;
        public event EventHandler<MouseHookEventArgs>? MouseUp;

        public MouseHook()
        {
            // Kept in a field so the delegate handed to Windows is not collected.
            hookProc = HookCallback;
        }

        public void Start(LogTransInfo logTransInfo)
        {
            if (hookHandle != IntPtr.Zero)
            {
                return;
            }
            hookHandle = HookNativeMethods.Install(HookNativeMethods.WH_MOUSE_LL, hookProc);
            Log.Instance.Info($"MouseHook Start,Installed={hookHandle != IntPtr.Zero}", logTransInfo);
        }

        public void Stop(LogTransInfo logTransInfo)
        {
            if (hookHandle == IntPtr.Zero)
            {
                return;
            }
            HookNativeMethods.UnhookWindowsHookEx(hookHandle);
            hookHandle = IntPtr.Zero;
            Log.Instance.Info("MouseHook Stop", logTransInfo);
        }

        private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                int message = wParam.ToInt32();
                if (message == WM_MOUSEMOVE)
                {
                    MouseMove?.Invoke(this, new MouseHookEventArgs());
                }
                else if (buttonDownMessages.Contains(message))
                {
                    MouseDown?.Invoke(this, new MouseHookEventArgs());
                }
                else if (buttonUpMessages.Contains(message))
                {
                    MouseUp?.Invoke(this, new MouseHookEventArgs());
                }
            }
            return HookNativeMethods.CallNextHookEx(hookHandle, nCode, wParam, lParam);
        }
    }
}
