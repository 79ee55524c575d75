using System.Runtime.InteropServices;
using System.Windows.Input;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Utils.Hook
{
    public class KeyboardHookEventArgs : EventArgs
    {
        public Key Key { get; init; }
        public bool IsAltKeyDown { get; init; }
        public bool IshiftKeyDown { get; init; }
        public bool IsControlKeyDown { get; init; }
    }

    /// <summary>
    /// Global low-level keyboard hook: reports every key press with the modifier state at that
    /// moment, whichever application has the focus.
    /// </summary>
    public class KeyboardHook
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int VK_SHIFT = 0x10;
        private const int VK_CONTROL = 0x11;
        private const int VK_MENU = 0x12;

        private readonly HookNativeMethods.LowLevelHookProc hookProc;
        private IntPtr hookHandle = IntPtr.Zero;

        public event EventHandler<KeyboardHookEventArgs>? KeyDown;

        public KeyboardHook()
        {
            hookProc = HookCallback;
        }

        public void Start(LogTransInfo logTransInfo)
        {
            if (hookHandle != IntPtr.Zero)
            {
                return;
            }
            hookHandle = HookNativeMethods.Install(HookNativeMethods.WH_KEYBOARD_LL, hookProc);
            Log.Instance.Info($"KeyboardHook Start,Installed={hookHandle != IntPtr.Zero}", logTransInfo);
        }

        public void Stop(LogTransInfo logTransInfo)
        {
            if (hookHandle == IntPtr.Zero)
            {
                return;
            }
            HookNativeMethods.UnhookWindowsHookEx(hookHandle);
            hookHandle = IntPtr.Zero;
            Log.Instance.Info("KeyboardHook Stop", logTransInfo);
        }

        private static bool IsDown(int virtualKey)
        {
            return (HookNativeMethods.GetAsyncKeyState(virtualKey) & 0x8000) != 0;
        }

        private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            int message = wParam.ToInt32();
            if (nCode >= 0 && (message == WM_KEYDOWN || message == WM_SYSKEYDOWN))
            {
                // KBDLLHOOKSTRUCT starts with the virtual-key code.
                int virtualKey = Marshal.ReadInt32(lParam);
                KeyDown?.Invoke(this, new KeyboardHookEventArgs
                {
                    Key = KeyInterop.KeyFromVirtualKey(virtualKey),
                    IsAltKeyDown = IsDown(VK_MENU),
                    IshiftKeyDown = IsDown(VK_SHIFT),
                    IsControlKeyDown = IsDown(VK_CONTROL),
                });
            }
            return HookNativeMethods.CallNextHookEx(hookHandle, nCode, wParam, lParam);
        }
    }
}
