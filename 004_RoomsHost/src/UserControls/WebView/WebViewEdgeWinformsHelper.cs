/*
 * Manages a WinForms WebView2 control by keeping a target rectangle and a zoom factor and pushing
 * the control back to them. SetHostBounds records the target and applies it. LocationChanged and
 * SizeChanged handlers, attached in OnInit and detached in OnClean, call
 * TryWebViewFixSizeOrLocation, which reapplies the target when the control drifts, up to a limit.
 * SetDPI derives the zoom, and FixSizeLocationDpi reapplies both bounds and zoom.
 */
using System;
using System.Drawing;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;

namespace RoomsHost.UserControls.WebView
{
    public class WebViewEdgeWinformsHelper : WebViewEdgeBase<WebViewEdgeWinforms>, IBounds, IInitClean, IDPI
    {
        /// <summary>
        /// Counts corrective SetBounds calls and returns to 0 only when the control matches the
        /// target. The cap check runs before that reset, so once the count reaches 16, corrections
        /// stop for good.
        /// </summary>
        private int _webViewTryCount = 0;
        private Rectangle _webViewTheoreticalRect = new Rectangle();
        protected Rectangle WebViewTheoreticalRect
        {
            get => _webViewTheoreticalRect;
            private set
            {
                _webViewTheoreticalRect = value;
                Log.Instance.Info($"WebViewControlTheoreticalRect: {_webViewTheoreticalRect}");
            }
        }

        /// <summary>
        /// These hold the last SetDPI arguments. dpiValue stays 0 until SetDPI runs, and
        /// UpdateZoomFactor then turns that 0 into a zoom of 1.
        /// </summary>
        private double _designDpi = 1;
        private double _originalDpiValue = 1;
        private double dpiValue = 0;

        public WebViewEdgeWinformsHelper(Action<WebViewEdgeWinforms> webViewSetParentAction, Action<WebViewEdgeWinforms> webViewRemoveFromParentAction) : base(webViewSetParentAction, webViewRemoveFromParentAction)
        {
        }

        /// <summary>
        /// If WebViewControl is null here, no handlers are attached and automatic bounds correction
        /// never runs for this helper.
        /// </summary>
        public override void OnInit(LogTransInfo logTransInfo)
        {
            if (WebViewControl != null)
            {
                WebViewControl.LocationChanged += WebViewControl_LocationChanged;
                WebViewControl.SizeChanged += WebViewControl_SizeChanged;
            }
        }

        public override void OnClean(LogTransInfo logTransInfo)
        {
            if (WebViewControl != null)
            {
                WebViewControl.LocationChanged -= WebViewControl_LocationChanged;
                WebViewControl.SizeChanged -= WebViewControl_SizeChanged;
            }
        }

        protected override void WebViewBeginInit(LogTransInfo logTransInfo)
        {
        }

        protected override void WebViewEndInit(LogTransInfo logTransInfo)
        {
        }

        public void SetControlBounds(int x, int y, int width, int height, double designDpi, double originalDpiValue)
        {
        }

        private void WebViewControl_LocationChanged(object sender, EventArgs e)
        {
            if (WebViewControl == null)
            {
                return;
            }
            Log.Instance.Info($"{"WebViewControl_LocationChanged"}: HashCode:{WebViewControl.GetHashCode()}");
            TryWebViewFixSizeOrLocation();
        }

        private void WebViewControl_SizeChanged(object sender, EventArgs e)
        {
            if (WebViewControl == null)
            {
                return;
            }
            Log.Instance.Info($"{"WebViewControl_SizeChanged"}: HashCode:{WebViewControl.GetHashCode()}");
            TryWebViewFixSizeOrLocation();
        }

        private void TryWebViewFixSizeOrLocation()
        {
            if (WebViewControl == null)
            {
                return;
            }
            var method = nameof(TryWebViewFixSizeOrLocation);
            var Logger = Log.Instance;
            Logger.Info($"[{method}], HashCode={WebViewControl.GetHashCode()}," +
                $"Location:({WebViewControl.Location.X},{WebViewControl.Location.Y},{WebViewControl.Width},{WebViewControl.Height})," +
                $"WebViewTheoreticalRect:({WebViewTheoreticalRect.X},{WebViewTheoreticalRect.Y},{WebViewTheoreticalRect.Width},{WebViewTheoreticalRect.Height})");

            if (_webViewTryCount > 15)
            {
                Log.Instance.Warn($"[{method}], tryCount > 15 return");
                return;
            }

            // An all-zero target counts as unset. SetHostBounds always stores x and y as 0, so a
            // call with zero width and height also disables correction.
            if (WebViewTheoreticalRect.Left == 0 && WebViewTheoreticalRect.Top == 0 && WebViewTheoreticalRect.Height == 0 && WebViewTheoreticalRect.Width == 0)
            {
                Log.Instance.Warn($"[{method}], WebViewTheoreticalRect is empty return");
                return;
            }
            // One mismatched edge is enough to correct. SetBounds raises LocationChanged or
            // SizeChanged again, which re-enters this method to confirm or retry; the attempt cap
            // keeps this from looping without end.
            if (WebViewTheoreticalRect.Left != WebViewControl.Left
                || WebViewTheoreticalRect.Top != WebViewControl.Top
                || WebViewTheoreticalRect.Height != WebViewControl.Height
                || WebViewTheoreticalRect.Width != WebViewControl.Width)
            {
                _webViewTryCount++;
                var logger = $"[{method}], TryCount={_webViewTryCount}, " +
                    $"TargetLocation({WebViewTheoreticalRect.Left},{WebViewTheoreticalRect.Top},{WebViewTheoreticalRect.Width},{WebViewTheoreticalRect.Height})," +
                    $"CurrentLocation({WebViewControl.Left},{WebViewControl.Top},{WebViewControl.Width},{WebViewControl.Height})";
                Log.Instance.Warn(logger, method);
                WebViewControl?.SetBounds(WebViewTheoreticalRect.X, WebViewTheoreticalRect.Y, WebViewTheoreticalRect.Width, WebViewTheoreticalRect.Height);
                return;
            }
            Log.Instance.Info($"[{method}], WebViewTheoreticalRect is equal with current");
            _webViewTryCount = 0;
        }

        private void UpdateZoomFactor(double dpiValue)
        {
            // Zero or negative values become 1. When originalDpiValue is 0, SetDPI divides by a
            // zero s and makes dpiValue infinite, and Convert.ToDecimal throws OverflowException
            // on that value.
            if (Convert.ToDecimal(dpiValue) <= 0)
            {
                dpiValue = 1;
            }
            if (WebViewControl != null)
            {
                WebViewControl.ZoomFactor = dpiValue;
            }
            Log.Instance.Info($"{KeyWord} update DPI, DeviceDpi:{WebViewControl?.DeviceDpi}, dpiValue:{dpiValue}, webview.ZoomFactor:{WebViewControl?.ZoomFactor}, end!");
        }

        public void SetHostBounds(int x, int y, int width, int height)
        {
            // Exactly this rectangle is logged and ignored, leaving both the target and the
            // control unchanged.
            if (x == -64 && y == -64 && width == 64 && height == 64)
            {
                Log.Instance.Info($"{KeyWord} x,y,width,height:{x},{y},{width},{height}");
                return;
            }
            // The requested position is discarded and only the size is kept; for example, (10, 20,
            // 800, 600) becomes (0, 0, 800, 600).
            x = 0;
            y = 0;
            // The target is set before SetBounds so that the change events SetBounds raises
            // compare against the new rectangle.
            this.WebViewTheoreticalRect = new Rectangle(x, y, width, height);
            WebViewControl?.SetBounds(x, y, width, height);
            Log.Instance.Info($"{KeyWord} new webview.Size:{WebViewControl?.Size}, start point:{WebViewControl?.Left},{WebViewControl?.Top}; " +
                $"setBounds:{x},{y},{width},{height}; ");
        }
        public void SetDPI(double designDpi, double originalDpiValue)
        {
            Log.Instance.Info($"{KeyWord} designDpi:{designDpi}, dpiValue:{originalDpiValue}, oldDesignDpi:{_designDpi}");
            _designDpi = designDpi;
            _originalDpiValue = originalDpiValue;
            // For example, originalDpiValue 150 gives s = 1.5; designDpi 1.5 then gives a zoom of
            // 1.0, and designDpi 1 gives about 0.67.
            var s = Math.Round(_originalDpiValue / 100, 2);
            dpiValue = _designDpi / s;
            UpdateZoomFactor(dpiValue);
        }

        /// <summary>
        /// Subject to the same attempt cap and unset-target rule as the event-driven correction.
        /// </summary>
        public void FixSizeLocationDpi()
        {
            Log.Instance.Info($"{KeyWord} dpiValue:{dpiValue},Start");
            TryWebViewFixSizeOrLocation();
            UpdateZoomFactor(dpiValue);
            Log.Instance.Info($"{KeyWord} dpiValue:{dpiValue},End");
        }

        /// <summary>
        /// Each wrapper creates a fresh LogTransInfo and surrounds the base Init or Clean call with
        /// Start and End log entries.
        /// </summary>
        public void Init()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            Init(logTransInfo);
            LogInfo("End", logTransInfo);
        }
        public void Clean()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            Clean(logTransInfo);
            LogInfo("End", logTransInfo);
        }
    }
}
