using RoomsHost.Event;
using RoomsHost.Utils.Logger;

namespace RoomsHost.UserControls.WebView.Base;

/// <summary>
/// Routes debug events to the wrapped WebView, with one handler per instance holding a fresh
/// LogTransInfo for each event.
/// </summary>
public class WebDebugHandler<T> where T : class, IWebViewEdgeBase, new()
{
    WebViewEdgeBase<T> _webViewEdge;

    public WebDebugHandler(WebViewEdgeBase<T> webViewEdgeBase)
    {
        this._webViewEdge = webViewEdgeBase;
    }


    /// <summary>
    /// Detaches this handler from RoomsEventManager by the name passed in, so the instance can be
    /// dropped without the manager still holding it.
    /// </summary>
    public void RemoveDebugHandel()
    {
        RoomsEventManager.RemoveHandler(this, nameof(RemoveDebugHandel));
    }

    /// <summary>
    /// Event types not listed here are ignored, so a new debug command needs its own branch.
    /// </summary>
    void HandelDebugEvent(object sender, RoomsEvent e)
    {
        var logTransInfo = new LogTransInfo();

        if (e.EventType == RoomsEventType.OpenWebViewDevTools)
        {
            _webViewEdge.OpenDevToolsWindow(logTransInfo);
        }
        else if (e.EventType == RoomsEventType.ReLoadWebView)
        {
            _webViewEdge.ReLoadWebView(logTransInfo);
        }
        else if (e.EventType == RoomsEventType.SetCustomWebviewUserAgent)
        {
            _webViewEdge.SetCustomWebviewUserAgent(logTransInfo);
        }
        else if (e.EventType == RoomsEventType.AppEnableWebviewErrorPage)
        {
            _webViewEdge.EnableWebViewErrorPage(logTransInfo);
        }
    }
}
