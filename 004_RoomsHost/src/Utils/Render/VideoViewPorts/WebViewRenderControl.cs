/*
 * Render control that forwards its bounds and DPI to an attached web view controller and logs
 * status changes. A controller is attached with SetController and detached by RemoveController or
 * Clean. While no controller is attached, bounds changes reach only the base class. The class is
 * marked Obsolete, so code that uses it gets compiler warnings.
 */
using RoomsHost.Utils.Logger;
using System.Drawing;
using System.Windows;
using RoomsHost.UserControls.WebView;
using RoomsHost.Utils.Render.Layers;
namespace RoomsHost.Utils.Render.VideoViewPorts;

[Obsolete]
public class WebViewRenderControl : BaseRenderControl
{
    public IWebViewController _webViewController { get; private set; }
    public WebViewControllerType WebViewType { get; set; }
    public RenderControlStatus ControlStatus { get; private set; }

    public WebViewRenderControl(VideoRenderLayerForm layerForm, int indexId) : base(layerForm, indexId)
    {
        BackColor = Color.White;
    }

    public void UpdateStatus(RenderControlStatus status)
    {
        // Status is only stored and logged here; nothing else in this class reads it.
        ControlStatus = status;

        Log.Instance.Info(
            $"[{nameof(WebViewRenderControl)}] Status updated: " +
            $"controlId={IndexID}, " +
            $"type={WebViewType}, " +
            $"status={status}"
        );
    }

    public void SetController(IWebViewController webViewController)
    {
        Log.Instance.Info($"[{nameof(WebViewRenderControl)}]<{GetHashCode()}>-{KeyWord}, webviewController:{webViewController}.");
        _webViewController = webViewController;
    }

    public void RemoveController()
    {
        _webViewController = null;
        Log.Instance.Info($"[{nameof(WebViewRenderControl)}]<{GetHashCode()}>-{KeyWord}, exit.");
    }

    /// <summary>
    /// Base bounds are applied first. On every change, DPI is then sent to the controller before
    /// the host rectangle.
    /// </summary>
    protected override void OnSetBounds(Rectangle rect)
    {
        base.OnSetBounds(rect);
        _webViewController?.SetDPI(DpiValue, OriginalDpiValue);
        _webViewController?.SetHostBounds(rect.X, rect.Y, rect.Width, rect.Height);
        Log.Instance.Info($"[{nameof(WebViewRenderControl)}]<{GetHashCode()}|{KeyWord}> setBounds:{rect}");
    }

    /// <summary>
    /// The controller is dropped before base cleanup runs.
    /// </summary>
    public override void Clean()
    {
        RemoveController();
        base.Clean();
    }
}
