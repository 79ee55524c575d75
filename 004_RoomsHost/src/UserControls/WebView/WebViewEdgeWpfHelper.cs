/*
 * Binds the WPF helper base to WebViewEdgeWpf, passing the attach and detach callbacks through
 * unchanged.
 */
using System;

namespace RoomsHost.UserControls.WebView
{
    public class WebViewEdgeWpfHelper : BaseWebViewEdgeWpfHelper<WebViewEdgeWpf>
    {
        public WebViewEdgeWpfHelper(Action<WebViewEdgeWpf> webViewSetParentAction, Action<WebViewEdgeWpf> webViewRemoveFromParentAction) : base(webViewSetParentAction, webViewRemoveFromParentAction)
        {
        }
    }
}
