/*
 * Manages one child rectangle on a VideoRenderLayerForm that can be placed, stacked and clipped to
 * rounded corners. Callers create it and call Init, which adds it to the form and parks it at the
 * off-screen HideBounds. SetBounds then stores the requested rectangle in TheoreticalRect, applies
 * it, rebuilds the corner clip and restores its stacking. The size and location change handlers
 * compare the real bounds with TheoreticalRect and re-apply it when they differ, with the number
 * of tries limited by _tryCount. Clean takes it off the form, and Dispose and the finalizer
 * release any cached region handle.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;
using RoomsHost.Utils.Render.Layers;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Win32Api;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace RoomsHost.Utils.Render
{
    public class HostControl : Control
    {
        /// <summary>
        /// Parking rectangle whose right and bottom edges sit at 0, so a control placed here is
        /// wholly outside the client area; IsHideControl counts only exactly these bounds as
        /// hidden.
        /// </summary>
        public readonly static Rectangle HideBounds = new Rectangle(-64, -64, 64, 64);
        /// <summary>
        /// Holds the handle as read in the constructor; reading Handle creates the native window if
        /// it does not exist yet.
        /// </summary>
        private readonly nint renderHandle;
        private ViewType _viewName = ViewType.Unknown;
        public readonly int IndexID;
        public readonly int HashCode;
        /// <summary>
        /// Holds a region only between CreateRoundRectRgn and SetWindowRgn, and is zero otherwise,
        /// because once applied the region belongs to the system.
        /// </summary>
        private nint _roundedRegion = nint.Zero;
        /// <summary>
        /// Radius and size of the last region applied; UpdateRoundedCorners skips work when all
        /// three match, and CleanupRoundedRegion zeros them to force a rebuild.
        /// </summary>
        private int _lastCornerRadius = 0;
        private int _lastUpdateRoundedCornersWidth = 0;
        private int _lastUpdateRoundedCornersHeight = 0;
        public Rectangle LastBounds = HideBounds;
        private bool _isAlwaysTop = false;
        private int _zIndex = 0;
        private int _cornerRadius = 0;
        /// <summary>
        /// Counts corrective re-applications of TheoreticalRect; it is reset when a new target is
        /// set or when the real bounds match it.
        /// </summary>
        protected int _tryCount = 0;
        /// <summary>
        /// The requested bounds, kept apart from the real ones so the size and location handlers
        /// can detect and undo a later change.
        /// </summary>
        private Rectangle _theoreticalRect;
        protected Rectangle TheoreticalRect { get { return _theoreticalRect; } private set { _theoreticalRect = value; } }
        public int CornerRadius
        {
            get { return _cornerRadius; }
            // Negative values are stored as 0, which UpdateRoundedCorners treats as no rounding.
            set { _cornerRadius = Math.Max(0, value); }
        }
        public VideoRenderLayerForm OwnerForm { get; }
        public Rectangle ControlBounds { get; protected set; }
        public Rectangle ControlLocation { get; protected set; } = HideBounds;
        public string AutomationId { get; protected set; } = string.Empty;
        public string TransToken { get; protected set; } = string.Empty;
        public readonly string TypeName = string.Empty;
        private string _keyWord = string.Empty;
        public ControlLifeCycle LifeCycle { get; protected set; }
        public RenderControlSizeType SizeType { get; protected set; }
        public nint RenderHandle { get { return renderHandle; } }
        /// <summary>
        /// Falls back to 1.0 when there is no owner; SetBounds does nothing when this is 0.
        /// </summary>
        public double DpiValue { get { return OwnerForm?.DpiValue ?? 1.0; } }
        public double OriginalDpiValue { get { return OwnerForm?.OriginalDpiValue ?? 1.0; } }
        public ViewType ViewName { get { return _viewName; } set { _viewName = value; } }
        public RenderControlStatus ControlStatus { get; protected set; }
        public string KeyWord { get { return _keyWord; } }
        public HostControl(VideoRenderLayerForm layerForm, int indexId)
        {
            IndexID = indexId;
            OwnerForm = layerForm;
            renderHandle = Handle;
            BackColor = ColorTranslator.FromHtml("#FF1A1A1A");
            ControlStatus = RenderControlStatus.Available;
            TypeName = GetType().Name;
            HashCode = GetHashCode();
            // KeyWord, for example VideoRenderControl<42>_0x1F0A(0_3) for hash 42, handle 0x1F0A,
            // display 0 and index 3, names the control and prefixes every log line.
            _keyWord = $"{TypeName}<{HashCode}>_0x{Handle:X}({OwnerForm.DisplayIndex}_{IndexID})";
            Name = KeyWord;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
            // Registered under its hash code, and the finalizer removes the same entry.
            RoomsLifecycleDebugManager.Insert(TypeName, HashCode);
        }
        ~HostControl()
        {
            // Deletes only a region this object still holds and drops the lifecycle entry added in
            // the constructor.
            CleanupRoundedRegion();
            RoomsLifecycleDebugManager.Remove(HashCode);
            LogInfo("destructor");
        }
        public void SetConfig(ControlLifeCycle renderControlLifeCycle, RenderControlSizeType sizeType)
        {
            LifeCycle = renderControlLifeCycle;
            SizeType = sizeType;
        }
        protected override void Dispose(bool disposing)
        {
            LogInfo("Start");
            CleanupRoundedRegion();
            base.Dispose(disposing);
            LogInfo("End");
        }
        public void Init(LogTransInfo logTransInfo)
        {
            // Joins the owner's Controls and is parked at HideBounds, which also sets
            // TheoreticalRect so the drift check keeps it there until SetBounds is called.
            OwnerForm.Controls.Add(this);
            HideSelf();
            LogInfo("set owner layerform:" + OwnerForm.KeyWord);
        }
        public void Clean(LogTransInfo logTransInfo)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", currentLogTransInfo);
            // Only detaches the control from the owner; disposal is left to the caller, as
            // RenderViewItem.OnClean does.
            OwnerForm.Controls.Remove(this);
            LogInfo("End", currentLogTransInfo);
        }
        private void SetControlBounds(Rectangle rect)
        {
            LogInfo($"rect: {rect}");
            // A new target restarts the retry budget used by TryFixSizeOrLocation.
            if (TheoreticalRect != rect)
            {
                _tryCount = 0;
            }
            // Set before moving, because the move raises the size and location handlers, which
            // must compare against the new target and not the old one.
            TheoreticalRect = rect;
            SetBounds(rect.X, rect.Y, rect.Width, rect.Height);
            // Records what WinForms actually applied, which can differ from rect if the base class
            // adjusts it.
            ControlBounds = new Rectangle(Location.X, Location.Y, Width, Height);
            UpdateRoundedCorners();
            LogInfo($"TheoreticalRect: {TheoreticalRect}, ControlBounds:{ControlBounds}");
        }
        protected virtual void OnSetBounds(Rectangle rect) { }
        /// <summary>
        /// Public way to show or move the control: it records the request in LastBounds and
        /// ControlLocation, applies it, restores stacking, and then lets subclasses react through
        /// OnSetBounds.
        /// </summary>
        public void SetBounds(Rectangle rect)
        {
            LogInfo($"Start,rect: {rect}");
            if (DpiValue.Equals(0))
            {
                return;
            }
            LastBounds = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
            ControlLocation = rect;
            SetControlBounds(rect);
            // Reapplied after every move so the control keeps its front or back position among the
            // owner's children.
            SetVisualLevel();
            OnSetBounds(rect);
            LogInfo($"End,rect: {rect}");
        }
        protected void SetVisualLevel()
        {
            SetTopmost(_isAlwaysTop);
        }
        protected void UpdateAlwaysTop(bool isAlwaysTop)
        {
            // Stored so later SetBounds calls keep the same layering through SetVisualLevel.
            _isAlwaysTop = isAlwaysTop;
            LogInfo($"isAlwaysTop: {isAlwaysTop}");
            SetTopmost(_isAlwaysTop);
        }
        private void SetTopmost(bool alwaysTop)
        {
            if (OwnerForm == null)
            {
                return;
            }
            // 将控件移到顶层或底层
            if (alwaysTop)
            {
                // TopMost状态 - 直接置于顶层
                BringToFront();
            }
            else
            {
                // 正常状态 - 置于底层
                SendToBack();
            }
            // Child index 0 is the front of the WinForms z-order, so a topmost control logs 0; the
            // value is used only in logs and GetDebugInfo.
            _zIndex = OwnerForm.Controls.GetChildIndex(this);
            LogInfo($"AlwaysTop={alwaysTop},Actual Index={_zIndex}");
        }
        /// <summary>
        /// Re-applies TheoreticalRect when the real bounds drift from it. SetBounds moves the
        /// control and raises the size and location handlers again, so this recurses. _tryCount
        /// limits it to 16 corrections per target: counts 1 through 16 pass, and then the &gt;15
        /// check stops it.
        /// </summary>
        private void TryFixSizeOrLocation([CallerMemberName] string caller = "unknow")
        {
            LogInfo($"Location:({Location.X},{Location.Y},{Width},{Height})," +
                $"TheoreticalRect:({TheoreticalRect.X},{TheoreticalRect.Y},{TheoreticalRect.Width},{TheoreticalRect.Height})," +
                $"WindowState={OwnerForm?.WindowState}," +
                $"caller:{caller}");
            if (_tryCount > 15)
            {
                LogInfo("tryCount > 15 return");
                return;
            }
            //隐藏或者未Set都跳过
            if (TheoreticalRect.Left == 0 && TheoreticalRect.Top == 0 && TheoreticalRect.Height == 0 && TheoreticalRect.Width == 0)
            {
                LogInfo("TheoreticalRect is empty return");
                return;
            }
            //或者现实区域不对才Set
            if (TheoreticalRect.Left != Left || TheoreticalRect.Top != Top ||
                TheoreticalRect.Height != Height || TheoreticalRect.Width != Width)
            {
                _tryCount++;
                string debug = $"TryCount={_tryCount}, " +
                $"TargetLocation({TheoreticalRect.Left},{TheoreticalRect.Top},{TheoreticalRect.Width},{TheoreticalRect.Height})," +
                $"CurrentLocation({Left},{Top},{Width},{Height})";
                LogInfo(debug);
                var newRect = new Rectangle(TheoreticalRect.X, TheoreticalRect.Y, TheoreticalRect.Width, TheoreticalRect.Height);
                //设置成合法大小
                SetBounds(newRect);
            }
            else
            {
                //smooth success clean record
                _tryCount = 0;
            }
        }
        private void CleanupRoundedRegion()
        {
            // Deletes only a region still held by this object, then zeros the cache so the next
            // UpdateRoundedCorners call rebuilds the clip.
            if (_roundedRegion != nint.Zero)
            {
                NativeMethods.DeleteObject(_roundedRegion);
                _roundedRegion = nint.Zero;
            }
            _lastCornerRadius = 0;
            _lastUpdateRoundedCornersWidth = 0;
            _lastUpdateRoundedCornersHeight = 0;
        }
        /// <summary>
        /// Clips the window to a rounded rectangle sized to the current Width and Height. It is
        /// skipped before the handle exists (OnHandleCreated tries again), while the control is
        /// parked at HideBounds, and when the radius and size match the last region applied.
        /// </summary>
        private void UpdateRoundedCorners()
        {
            try
            {
                if (!IsHandleCreated)
                {
                    LogInfo("Handle not created yet, deferring rounded corners update");
                    return;
                }
                //hide only skip it
                if (IsHideControl())
                {
                    return;
                }
                if (_cornerRadius == _lastCornerRadius && Width == _lastUpdateRoundedCornersWidth && Height == _lastUpdateRoundedCornersHeight)
                {
                    return;
                }
                // A zero radius or an empty size removes any region, so the control is rectangular
                // again.
                if (_cornerRadius <= 0 || Width <= 0 || Height <= 0)
                {
                    CleanupRoundedRegion();
                    NativeMethods.SetWindowRgn(Handle, IntPtr.Zero, true);
                    LogInfo("Rounded corners disabled or invalid parameters");
                    return;
                }
                //set corner len =>> radius len
                var radius = Math.Min(_cornerRadius, Math.Min(Width, Height) / 2);
                // An applied region belongs to the system, which frees it when the next one is
                // applied, so only the cache is cleared here.
                CleanupRoundedRegion();
                // Example: radius 20 on a 30x100 control is clamped to min(20, 30/2) = 15, giving
                // a diameter of 30, because CreateRoundRectRgn takes the corner ellipse's width
                // and height, not a radius.
                int diameter = radius * 2;
                int adjustment = 0;
                // 创建圆角区域
                _roundedRegion = NativeMethods.CreateRoundRectRgn(
                    0 - adjustment, 0 - adjustment,
                    Width + adjustment * 2,
                    Height + adjustment * 2,
                    diameter, diameter);
                if (_roundedRegion != nint.Zero)
                {
                    // 应用区域，让系统管理资源
                    NativeMethods.SetWindowRgn(Handle, _roundedRegion, true);
                    // Stops a later DeleteObject from touching the handle the window now uses.
                    _roundedRegion = nint.Zero;
                    // 强制重绘
                    Invalidate();
                    Update();
                    // The cache is updated only on success, so a failed creation is tried again on
                    // the next call.
                    _lastCornerRadius = _cornerRadius;
                    _lastUpdateRoundedCornersWidth = Width;
                    _lastUpdateRoundedCornersHeight = Height;
                }
                else
                {
                    LogInfo("Failed to create rounded region");
                }
            }
            catch (Exception ex)
            {
                // On any exception the control falls back to a plain rectangular window with the
                // cache reset.
                LogInfo("Error applying rounded corners: " + ex.Message);
                CleanupRoundedRegion();
                if (IsHandleCreated)
                {
                    NativeMethods.SetWindowRgn(Handle, IntPtr.Zero, true);
                }
            }
        }
        public string GetDebugInfo()
        {
            return $"Control:{KeyWord}|ZIndex={_zIndex}|Location:{Left},{Top},{Width},{Height}";
        }
        public void HideSelf()
        {
            SetControlBounds(HideBounds);
            LogInfo($"SetBounds({HideBounds})");
        }
        public bool IsHideControl()
        {
            // Requires an exact match with HideBounds; any other position or size, even one partly
            // off-screen, counts as shown.
            return Left == HideBounds.X && Top == HideBounds.Y && Width == HideBounds.Width && Height == HideBounds.Height;
        }
        // 处理控件创建事件
        protected override void OnHandleCreated(EventArgs e)
        {
            // Applies a corner radius that was set before the handle existed, because
            // UpdateRoundedCorners returns early without a handle.
            base.OnHandleCreated(e);
            //current layer apply self circle => rounded
            if (_cornerRadius > 0)
            {
                UpdateRoundedCorners();
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // The correction runs first, then the region is rebuilt for the new size, because the
            // clip depends on Width and Height.
            TryFixSizeOrLocation();
            if (_cornerRadius > 0)
            {
                if (IsHandleCreated)
                {
                    UpdateRoundedCorners();
                }
            }
            base.OnSizeChanged(e);
        }
        protected override void OnLocationChanged(EventArgs e)
        {
            // A location-only change needs no new region, only the drift check.
            TryFixSizeOrLocation();
            base.OnLocationChanged(e);
        }
        protected void LogError(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            // The caller attributes are passed on, so the log records the member that called this
            // helper rather than the helper, and each message starts with KeyWord.
            var newMessage = KeyWord + "," + message;
            Log.Instance.Error(newMessage, callerMemberName, callerFilePath, callerLineNumber);
        }
        protected void LogError(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            var newMessage = KeyWord + "," + message;
            Log.Instance.Error(newMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
        }
        protected void LogInfo(string message, LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            var newMessage = KeyWord + "," + message;
            Log.Instance.Info(newMessage, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
        }
        protected void LogInfo(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            var newMessage = KeyWord + "," + message;
            Log.Instance.Info(newMessage, callerMemberName, callerFilePath, callerLineNumber);
        }
    }
}
