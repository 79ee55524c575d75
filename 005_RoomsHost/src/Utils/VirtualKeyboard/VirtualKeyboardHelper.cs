/*
 * Shows, hides, closes or kills the Windows touch keyboard and tracks the last show or hide
 * request in IsVirtualKeyboardShow. Show and Hide queue their work on the WPF dispatcher. They
 * read the current visibility, flip the keyboard through the ITipInvocation COM toggle only when
 * the state differs, then poll up to ten times, 50 ms apart, until the change appears. Close posts
 * SC_CLOSE to the TabTip window and polls for hidden on the caller's thread, and Kill ends every
 * TextInputHost process. Visibility comes from a chain of checks: the shell input-host COM broker
 * first, then the TabTip window's style and cloak state, then a search for the UWP text-input core
 * window.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using RoomsHost.Common;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils.VirtualKeyboard
{
    public class VirtualKeyboardHelper
    {
        #region pInvoke
        /// <summary>
        /// Win32 values: the WS_VISIBLE and WS_DISABLED style bits are read through GetWindowLong
        /// with the GWL_STYLE index, WM_SYSCOMMAND with SC_CLOSE asks a window to close, and
        /// DWMWA_CLOAKED is the DWM attribute for cloaked windows.
        /// </summary>
        const uint WS_VISIBLE = 0x10000000;

        const int GWL_STYLE = -16;

        const int WM_SYSCOMMAND = 0x112;
        const uint SC_CLOSE = 0xF060;
        const int WS_DISABLED = 0x8000000, DWMWA_CLOAKED = 14;
        /// <summary>
        /// Window class names and the caption that FindTextInputWindow uses to find the text-input
        /// core window inside an application frame.
        /// </summary>
        const string ApplicationFrameHostClassName = "ApplicationFrameWindow", CoreWindowClassName = "Windows.UI.Core.CoreWindow", TextInputApplicationCaption = "Microsoft Text Input Application";

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool PostMessage(IntPtr hWnd, int msg, uint wParam, uint lParam);

        [DllImport("kernel32.dll", EntryPoint = "Wow64DisableWow64FsRedirection", SetLastError = true)]
        private static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        [DllImport("kernel32.dll", EntryPoint = "Wow64RevertWow64FsRedirection", SetLastError = true)]
        static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        static extern IntPtr GetDesktopWindow();

        [DllImport("dwmapi.dll", EntryPoint = "DwmGetWindowAttribute")]
        static extern int DwmGetWindowAttribute(IntPtr intPtr, int dwAttribute, out int pvAttribute, uint cbAttribute);
        #endregion

        /// <summary>
        /// Executable launched by Show when no TabTip window exists. It is started through the
        /// shell.
        /// </summary>
        const string Win10TabTipPath = @"C:\Program Files\Common Files\microsoft shared\ink\TabTip.exe";
        private const string TabTipWindowClassName = "IPTIP_Main_Window";
        /// <summary>
        /// Set at the start of Show (true) and Hide (false), before the outcome is known, so it
        /// records the last request rather than the real state. Close and Kill leave it unchanged.
        /// </summary>
        public static Boolean IsVirtualKeyboardShow { get; private set; }

        /// <summary>
        /// Turns a caller path into a short tag for log lines. For example,
        /// C:\src\MainWindow.xaml.cs becomes MainWindow.xaml.cs, then MainWindow.xaml, then
        /// MainWindow. A null or empty path yields an empty string.
        /// </summary>
        private static string GetCallerFileName(string callerFilePath)
        {
            if (!string.IsNullOrEmpty(callerFilePath))
            {
                return System.IO.Path.GetFileName(callerFilePath).Replace(".cs", "").Replace(".xaml", "");
            }
            return string.Empty;
        }

        /// <summary>
        /// Kills every process named TextInputHost. The compiler fills the caller member name and
        /// file path so the log can name the call site. Both outcomes are logged at Error level. If
        /// one Kill throws, the loop stops, any remaining processes are left running, and the
        /// exception is only logged.
        /// </summary>
        public static void KillVirtualKeyboard(string callSource = "Method", [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Common.Data.RealtimeDebugData.Instance.AddLog("Start,CloseVirtualKeyboard", callerMemberName, callerFilePath);
            string logTag = $"[VirtualKeyboard]--Kill--callSource:{callSource}--{GetCallerFileName(callerFilePath)}.{callerMemberName}";
            try
            {
                Boolean flag = false;
                var array = Process.GetProcessesByName("TextInputHost");
                foreach (var item in array)
                {
                    item.Kill();
                    flag = true;
                }

                if (flag)
                {
                    Log.Instance.Error($"{logTag}--Kill Success");

                }
                else
                {
                    Log.Instance.Error($"{logTag}--Not Found");
                }
            }
            catch (Exception ex)
            {
                Log.Instance.Error($"{logTag}--Error:{ex}");
            }

        }
        /// <summary>
        /// Runs synchronously on the calling thread and can block for about 500 ms. PostMessage
        /// returns without waiting for the window to handle the close, so the loop below polls for
        /// the result. Unlike Hide, it does not change IsVirtualKeyboardShow.
        /// </summary>
        public static void CloseVirtualKeyboard(string callSource = "Method", [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Common.Data.RealtimeDebugData.Instance.AddLog("Start,CloseVirtualKeyboard", callerMemberName, callerFilePath);
            string logTag = $"[VirtualKeyboard]--Close--callSource:{callSource}--{GetCallerFileName(callerFilePath)}.{callerMemberName}";
            try
            {
                IntPtr touchhWnd = FindWindow("IPTip_Main_Window", null);
                if (touchhWnd == IntPtr.Zero)
                {
                    Log.Instance.Info($"{logTag}--Return:touchhWnd == IntPtr.Zero");
                    Common.Data.RealtimeDebugData.Instance.AddLog("Return,CloseVirtualKeyboard,Can't found IPTip_Main_Window", callerMemberName, callerFilePath);
                    return;
                }
                PostMessage(touchhWnd, VirtualKeyboardHelper.WM_SYSCOMMAND, VirtualKeyboardHelper.SC_CLOSE, 0);
                string statMsg = string.Empty;
                // Polls at most 10 times and sleeps 50 ms after each check that is still visible,
                // so it waits about 500 ms at most. If the keyboard reads hidden on the fourth
                // check, i is 3 and the log says Cost=150ms.
                for (int i = 0; i < 10; i++)
                {
                    var curWindowVisible = IsWin10OnScreenKeyboardVisible();
                    statMsg = $"Cost={i * 50}ms--{curWindowVisible.Item2}";
                    if (curWindowVisible.Item1 == false)
                    {
                        break;
                    }
                    Thread.Sleep(50);
                }
                Log.Instance.Info($"{logTag}--{statMsg}--End");
                Common.Data.RealtimeDebugData.Instance.AddLog("End,CloseVirtualKeyboard", callerMemberName, callerFilePath);
            }
            catch (Exception ex)
            {
                Log.Instance.Error($"{logTag}--Error:{ex}");
                Common.Data.RealtimeDebugData.Instance.AddLog("Error,CloseVirtualKeyboard," + ex.Message, callerMemberName, callerFilePath);
            }
        }

        /// <summary>
        /// Queues the work on the application dispatcher and returns at once. The Thread.Sleep
        /// calls inside therefore block the UI thread while they run. Any exception, including one
        /// from the COM toggle, is logged and swallowed.
        /// </summary>
        public static void ShowVirtualKeyboard(string callSource = "Method", [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                Common.Data.RealtimeDebugData.Instance.AddLog("Start,ShowVirtualKeyboard", callerMemberName, callerFilePath);
                string logTag = $"[VirtualKeyboard]--Show--callSource:{callSource}--{GetCallerFileName(callerFilePath)}.{callerMemberName}";
                try
                {
                    IsVirtualKeyboardShow = true;
                    if (!IsTabTipProcessPresent())
                    {
                        Process p = new();
                        p.StartInfo.FileName = Win10TabTipPath;
                        p.StartInfo.UseShellExecute = true;
                        p.Start();
                        //部分win10机器可能TabTip.exe会特别慢(>1s)，导致最开始的CloseVirtualKeyboard函数反而无法找到TabTip窗口
                        for (int i = 0; i < 5 && !IsValidHandle(FindWindow(TabTipWindowClassName, "")); i++)
                        {
                            Thread.Sleep(100);
                            Log.Instance.Info($"{logTag}--!IsTabTipProcessPresent--TryCount={i + 1}");
                        }
                    }
                    // Returns if the keyboard is already visible, because the same toggle call is
                    // what Hide uses to hide it.
                    var curWindowVisible = IsWin10OnScreenKeyboardVisible();
                    if (curWindowVisible.Item1)
                    {
                        Log.Instance.Info($"{logTag}--Return:IsWin10OnScreenKeyboardVisible--{curWindowVisible.Item2}");
                        Common.Data.RealtimeDebugData.Instance.AddLog("Return,ShowVirtualKeyboard," + curWindowVisible.Item2, callerMemberName, callerFilePath);
                        return;
                    }
                    ToggleKeyboard();
                    string statMsg = string.Empty;
                    // Same polling as in Close, except it waits for the keyboard to become
                    // visible.
                    for (int i = 0; i < 10; i++)
                    {
                        curWindowVisible = IsWin10OnScreenKeyboardVisible();
                        statMsg = $"Cost={i * 50}ms--{curWindowVisible.Item2}";
                        if (curWindowVisible.Item1)
                        {
                            break;
                        }
                        Thread.Sleep(50);
                    }
                    Log.Instance.Info($"{logTag}--{statMsg}--End");
                    Common.Data.RealtimeDebugData.Instance.AddLog("End,ShowVirtualKeyboard", callerMemberName, callerFilePath);
                }
                catch (Exception ex)
                {
                    Log.Instance.Error($"{logTag}--Error:{ex}");
                    Common.Data.RealtimeDebugData.Instance.AddLog("Error,ShowVirtualKeyboard," + ex.Message, callerMemberName, callerFilePath);
                }
            });
        }

        /// <summary>
        /// The mirror of Show. It returns without toggling when there is no TabTip window or the
        /// keyboard already reads hidden, since a toggle in that state would show it.
        /// </summary>
        public static void HideVirtualKeyboard(string callSource = "Method", [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                Common.Data.RealtimeDebugData.Instance.AddLog("Error,HideVirtualKeyboard", callerMemberName, callerFilePath);
                string logTag = $"[VirtualKeyboard]--Hide--callSource:{callSource}--{GetCallerFileName(callerFilePath)}.{callerMemberName}";
                try
                {
                    IsVirtualKeyboardShow = false;
                    if (!IsTabTipProcessPresent())
                    {
                        Log.Instance.Info($"{logTag}--Return:!IsTabTipProcessPresent");
                        Common.Data.RealtimeDebugData.Instance.AddLog("Return,HideVirtualKeyboard,IsTabTipProcessPresent=false", callerMemberName, callerFilePath);
                        return;
                    }

                    var curWindowVisible = IsWin10OnScreenKeyboardVisible();
                    if (!curWindowVisible.Item1)
                    {
                        Log.Instance.Info($"{logTag}--Return:!IsWin10OnScreenKeyboardVisible--{curWindowVisible.Item2}");
                        Common.Data.RealtimeDebugData.Instance.AddLog("Return,HideVirtualKeyboard," + curWindowVisible.Item2, callerMemberName, callerFilePath);
                        return;
                    }

                    ToggleKeyboard();
                    string statMsg = string.Empty;
                    for (int i = 0; i < 10; i++)
                    {
                        curWindowVisible = IsWin10OnScreenKeyboardVisible();
                        statMsg = $"Cost={i * 50}ms--{curWindowVisible.Item2}";
                        if (!curWindowVisible.Item1)
                        {
                            break;
                        }
                        Thread.Sleep(50);
                    }
                    Log.Instance.Info($"{logTag}--{statMsg}--End");
                    Common.Data.RealtimeDebugData.Instance.AddLog("End,HideVirtualKeyboard", callerMemberName, callerFilePath);
                }
                catch (Exception ex)
                {
                    Log.Instance.Error($"{logTag}--Error:{ex}");
                    Common.Data.RealtimeDebugData.Instance.AddLog("Error,HideVirtualKeyboard," + ex.Message, callerMemberName, callerFilePath);
                }
            });
        }

        /// <summary>
        /// Item1 is the visibility and Item2 is a diagnostic text for the logs. A non-null COM
        /// answer always wins. Without it, a missing TabTip window means hidden. A style or cloak
        /// verdict comes next, and only when both are inconclusive is the result whether the
        /// text-input core window exists.
        /// </summary>
        private static Tuple<bool, string> IsWin10OnScreenKeyboardVisible()
        {
            Tuple<bool, string> visibleByCom = IsVisibleByCom();
            if (visibleByCom != null)
            {
                return visibleByCom;
            }
            var tabTipWindowHandle = FindWindow(TabTipWindowClassName, "");
            if (!IsValidHandle(tabTipWindowHandle))
            {
                return new Tuple<bool, string>(false, "FindWindow=false");
            }
            var visibleByHandle = IsWindowVisibleByHandle(tabTipWindowHandle);
            if (visibleByHandle != null)
            {
                return visibleByHandle;
            }
            var hasTextInputWindow = IsValidHandle(FindTextInputWindow());
            return new Tuple<bool, string>(hasTextInputWindow, $"FindTextInputWindow={hasTextInputWindow}");
        }

        /// <summary>
        /// Returns null when the broker has no input host manager, so the caller falls back to
        /// window checks. Visible requires a mode other than Hidden and a rectangle with positive
        /// width and height. For example, (0,600,1920,1080) gives 1920 × 480, which counts as
        /// visible. Each COM object is released once it is no longer needed.
        /// </summary>
        private static Tuple<bool, string> IsVisibleByCom()
        {
            IImmersiveShellBroker shellBroker = (IImmersiveShellBroker)new ImmersiveShellBroker();
            var inputHostManagerBroker = shellBroker.GetInputHostManagerBroker();
            Marshal.ReleaseComObject(shellBroker);
            if (inputHostManagerBroker == null)
            {
                Log.Instance.Error("[VirtualKeyboard]--_inputHostManagerBroker=null");
                return null;
            }
            inputHostManagerBroker.GetIhmLocation(out Rect ihmRect, out DisplayMode mode);
            bool isVisible = false;
            if (mode != DisplayMode.Hidden && ihmRect.Right - ihmRect.Left > 0 && ihmRect.Bottom - ihmRect.Top > 0)
            {
                isVisible = true;
            }
            else
            {
                isVisible = false;
            }
            Marshal.ReleaseComObject(inputHostManagerBroker);
            return new Tuple<bool, string>(isVisible, $"IsVisibleByCom={isVisible},mode={mode},Rect=({ihmRect.Left},{ihmRect.Top},{ihmRect.Right},{ihmRect.Bottom})");
        }

        /// <summary>
        /// Walks the top-level ApplicationFrameWindow windows, passing the previous handle to
        /// continue the search after it. In each frame it looks for a child CoreWindow with the
        /// text-input caption and returns the first one found. It returns IntPtr.Zero once
        /// FindWindowEx runs out of frames.
        /// </summary>
        private static IntPtr FindTextInputWindow()
        {
            IntPtr appFrameHandle = IntPtr.Zero;
            do
            {
                //HACK By default, there are two types of On-Screen Keyboard launched.
                // The search of UWP CoreWindow handle will fail if the On-Screen Keyboard belongs to the other application frame sharing the same class and caption with this one.
                // Let's do another search for more specific result if this happens.
                appFrameHandle = FindWindowEx(IntPtr.Zero, appFrameHandle, ApplicationFrameHostClassName, null);
                if (IsValidHandle(appFrameHandle))
                {
                    IntPtr coreWindowHandle = FindWindowEx(appFrameHandle, IntPtr.Zero, CoreWindowClassName, TextInputApplicationCaption);
                    if (IsValidHandle(coreWindowHandle))
                    {
                        return coreWindowHandle;
                    }
                }
            }
            while (IsValidHandle(appFrameHandle));
            return IntPtr.Zero;
        }

        /// <summary>
        /// The checks run in order: disabled means hidden even if WS_VISIBLE is set, then
        /// WS_VISIBLE means visible, then a successful DWM query (return 0) with a nonzero cloak
        /// value means hidden. Null means undetermined. For example, style 0x18000000 has the
        /// disabled bit set and gives false. The size argument 4 matches the int output.
        /// </summary>
        private static Tuple<bool, string> IsWindowVisibleByHandle(IntPtr handle)
        {
            var style = GetWindowLong(handle, GWL_STYLE);
            if ((style & WS_DISABLED) != 0)
            {
                return new Tuple<bool, string>(false, "IsWindowVisibleByHandle=false,(style & WS_DISABLED) != 0");
            }
            if ((style & WS_VISIBLE) != 0)
            {
                return new Tuple<bool, string>(true, "IsWindowVisibleByHandle=true,(style & WS_VISIBLE) != 0");
            }

            int isCloaked;
            if (DwmGetWindowAttribute(handle, DWMWA_CLOAKED, out isCloaked, 4) == 0 && isCloaked != 0)
            {
                return new Tuple<bool, string>(false, "IsWindowVisibleByHandle=false,DwmGetWindowAttribute,cloaked != 0");
            }
            return null;
        }

        /// <summary>
        /// Reads the handle as a 32- or 64-bit value according to the process pointer size. Only
        /// positive values count as valid, so zero and negative handles fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool IsValidHandle(IntPtr handle) => IntPtr.Size != 4 ? handle.ToInt64() > 0 : handle.ToInt32() > 0;


        /// <summary>
        /// Despite the name, this checks for the TabTip window, not the process, using the same
        /// positive-handle test as IsValidHandle.
        /// </summary>
        private static bool IsTabTipProcessPresent()
        {
            var hr = FindWindow(TabTipWindowClassName, "");
            return IntPtr.Size != 4 ? hr.ToInt64() > 0 : hr.ToInt32() > 0;
        }

        /// <summary>
        /// Creates the COM object from ComTypes.TipInvocationType and toggles the keyboard against
        /// the desktop window. The finally block releases the object even if Toggle throws, and the
        /// exception then reaches Show's or Hide's catch.
        /// </summary>
        private static void ToggleKeyboard()
        {
            ITipInvocation tipInvocation = null;
            try
            {
                tipInvocation = (ITipInvocation)Activator.CreateInstance(ComTypes.TipInvocationType);
                tipInvocation.Toggle(GetDesktopWindow());
            }
            finally
            {
                if (tipInvocation != null)
                {
                    Marshal.ReleaseComObject(tipInvocation);
                }
            }
        }
    }
}
