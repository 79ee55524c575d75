/*
 * Extension methods that read and change a window's screen rectangle, and its owner or parent,
 * through its native handle. Every method copies the incoming LogTransInfo into a new instance and
 * writes Start and End log lines around its work. Positioning goes through CheckWindowPosition
 * first, so the native SetWindowPos runs only when the current rectangle differs from the
 * requested one. SyncWindowPos and SetWindowSize build the requested rectangle from GetWindowRect
 * before that check. The ownership helpers call SetWindowInteropOwner, except the IntPtr overload
 * of SetChild, which calls NativeMethods.SetParent.
 */
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Win32Api;
using NativeStructs = RoomsHost.Utils.Win32Api.NativeStructs;
using RoomsHost.Views.Bases;
using System.Diagnostics;

namespace RoomsHost.Utils.Windows
{
    public static class WindowExtensions
    {
        public static void ShowForeground(this RoomsBaseWindow window, LogTransInfo logTransInfo)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);
            Log.Instance.Info($"Start,{window.KeyWord}", _LogTransInfo);
            // Activate asks for the window to come forward and become active; Focus then moves
            // keyboard focus into it.
            window.Activate();
            window.Focus();
            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }

        public static void CancelTopmost(this RoomsWindow window, LogTransInfo logTransInfo)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);
            Log.Instance.Info($"Start,{window.KeyWord}", _LogTransInfo);
            window.Topmost = false;
            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }

        public static void SetWindowPos(this RoomsBaseWindow window, LogTransInfo logTransInfo, int left, int top, int width, int height)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);
            Stopwatch _Stopwatch = Stopwatch.StartNew();

            Log.Instance.Info($"Start,{window.KeyWord}, left: {left}, top: {top}, width: {width}, height: {height}", _LogTransInfo);

            bool isPositionEqual = CheckWindowPosition(window, _LogTransInfo, left, top, width, height);
            if (!isPositionEqual)
            {
                // Flags 0 sets no SWP_NO* bit, so in Win32 terms the zero insert-after handle
                // (HWND_TOP) also raises the window in the Z order besides moving and sizing it.
                bool _result = NativeMethods.SetWindowPos(window.Handle, IntPtr.Zero, left, top, width, height, 0);
                // The Boolean result is only logged; a false result does not stop the rest of the
                // method.
                Log.Instance.Warn($"{window.KeyWord} SetWindowPos Result: {_result}", _LogTransInfo);
            }

            // This runs whether or not the position changed. Convert.ToInt16 rounds to nearest
            // with halves to even, so opacity 0.4 or 0.5 becomes 0 and is reset to 1, while 0.6
            // becomes 1 and is left as it is.
            if (System.Convert.ToInt16(window.Opacity) == 0)
            {
                window.Opacity = 1;
            }

            _Stopwatch.Stop();
            // The elapsed time covers the position check, the native call and the opacity step.
            Log.Instance.Info($"End,[HighCPU],{window.KeyWord},isPositionEqual={isPositionEqual},{_Stopwatch.ElapsedMilliseconds}ms", _LogTransInfo);
        }

        public static void SetWindowSize(this RoomsBaseWindow window, LogTransInfo logTransInfo, int width, int height)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start,{window.KeyWord},width:{width},height:{height}", _LogTransInfo);

            IntPtr _handle = window.Handle;
            NativeStructs.RECT rect = default(NativeStructs.RECT);
            // GetWindowRect fills the outer frame in screen coordinates. Only Left and Top are
            // reused, so the window keeps its corner and changes only its size.
            NativeMethods.GetWindowRect(_handle, ref rect);
            Log.Instance.Info($"window:{window.GetHashCode()}, left: {rect.Left}, top: {rect.Top}, width: {width}, height: {height}", _LogTransInfo);

            // Example: a current rect of 100,50 to 900,650 (800x600) with a request for 800x600
            // compares equal and skips the native call.
            bool isPositionEqual = CheckWindowPosition(window, _LogTransInfo, rect.Left, rect.Top, width, height);
            if (!isPositionEqual)
            {
                bool _result = NativeMethods.SetWindowPos(_handle, IntPtr.Zero, rect.Left, rect.Top, width, height, 0);
                Log.Instance.Warn($"{window.KeyWord} SetWindowPos Result: {_result}", _LogTransInfo);
            }

            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }

        public static void SyncWindowPos(this RoomsBaseWindow window, LogTransInfo logTransInfo, RoomsWindow target)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);
            Log.Instance.Info($"Start,{window.KeyWord}" + ",Target" + target.KeyWord, _LogTransInfo);

            NativeStructs.RECT rect = default(NativeStructs.RECT);
            NativeMethods.GetWindowRect(target.Handle, ref rect);
            int left = rect.Left;
            int top = rect.Top;
            // RECT holds edges rather than a size, so width and height are differences: Left 10
            // and Right 810 give a width of 800.
            int width = rect.Right - rect.Left;
            int height = rect.Bottom - rect.Top;
            Log.Instance.Info($"target window:{window.GetHashCode()}, left: {left}, top: {top}, width: {width}, height: {height}", _LogTransInfo);

            // Going through SetWindowPos means the target's rectangle is applied only when it
            // differs, and this window's opacity reset runs as well.
            SetWindowPos(window, _LogTransInfo, left, top, width, height);
            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }

        public static NativeStructs.RECT GetWindowPos(this RoomsBaseWindow window, LogTransInfo logTransInfo)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start,{window.KeyWord}", _LogTransInfo);

            NativeStructs.RECT rect = default(NativeStructs.RECT);
            NativeMethods.GetWindowRect(window.Handle, ref rect);
            int left = rect.Left;
            int top = rect.Top;
            int width = rect.Right - rect.Left;
            int height = rect.Bottom - rect.Top;
            Log.Instance.Info($"End,{window.KeyWord}, left: {left}, top: {top}, width: {width}, height: {height}0..0", _LogTransInfo);

            // Returns the raw edges; callers that want a size must subtract as above.
            return rect;
        }

        public static void SetOwner(this RoomsBaseWindow window, LogTransInfo logTransInfo, RoomsWindow parent)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start,{window.KeyWord},Child" + parent.KeyWord, _LogTransInfo);

            //set owner
            window.SetWindowInteropOwner(parent.Handle);
            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }
        public static void SetOwner(this RoomsBaseWindow window, LogTransInfo logTransInfo, IntPtr parent)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start,{window.KeyWord}", _LogTransInfo);

            //set owner
            window.SetWindowInteropOwner(parent);
            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }

        /// <summary>
        /// The roles are reversed from SetOwner: the child is given this window's handle as its
        /// owner.
        /// </summary>
        public static void SetChild(this RoomsBaseWindow window, LogTransInfo logTransInfo, RoomsWindow child)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start,{window.KeyWord},Child" + child.KeyWord, _LogTransInfo);

            //set Child
            child.SetWindowInteropOwner(window.Handle);
            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }

        /// <summary>
        /// Unlike the RoomsWindow overload, this calls NativeMethods.SetParent with the child
        /// handle first and this window's handle second, instead of going through
        /// SetWindowInteropOwner.
        /// </summary>
        public static void SetChild(this RoomsBaseWindow window, LogTransInfo logTransInfo, IntPtr child)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start,{window.KeyWord}", _LogTransInfo);

            //set Child
            NativeMethods.SetParent(child, window.Handle);
            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }

        /// <summary>
        /// Passing IntPtr.Zero as the owner handle is how this helper detaches the window from its
        /// owner.
        /// </summary>
        public static void RemoveOwner(this RoomsBaseWindow window, LogTransInfo logTransInfo)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start,{window.KeyWord}", _LogTransInfo);

            //remove owner
            window.SetWindowInteropOwner(IntPtr.Zero);
            Log.Instance.Info($"End,{window.KeyWord}", _LogTransInfo);
        }

        public static bool CheckWindowPosition(this RoomsBaseWindow window, LogTransInfo logTransInfo, int left, int top, int width, int height)
        {
            LogTransInfo _LogTransInfo = new LogTransInfo(logTransInfo);

            Log.Instance.Info($"Start,{window.KeyWord}", _LogTransInfo);

            NativeStructs.RECT rect = default(NativeStructs.RECT);
            NativeMethods.GetWindowRect(window.Handle, ref rect);
            int oldLeft = rect.Left;
            int oldTop = rect.Top;
            int oldWidth = rect.Right - rect.Left;
            int oldHeight = rect.Bottom - rect.Top;

            Log.Instance.Info($"oldLeft: {oldLeft}, oldTop: {oldTop}, oldWidth: {oldWidth}, oldHeight: {oldHeight}, left: {left}, top: {top}, width: {width}, height: {height}", _LogTransInfo);

            // All four values must match exactly. Example: a current 0,0,1024x768 against a
            // request for 0,0,1024x769 gives false, so SetWindowPos will resize.
            bool isPositionEqual = oldLeft == left && oldTop == top && oldWidth == width && oldHeight == height;
            Log.Instance.Info($"End,{window.KeyWord},isPositionEqual: {isPositionEqual}", _LogTransInfo);
            return isPositionEqual;
        }
    }
}
