/*
 * Binds the WPF helper base to the WebViewEdgeWpfComposition control, passing the attach and
 * detach callbacks through unchanged.
 */
using RoomsHost.UserControls.WebView.Base;
using System;

namespace RoomsHost.UserControls.WebView
{
    public class WebViewEdgeWpfCompositionHelper : BaseWebViewEdgeWpfHelper<WebViewEdgeWpfComposition>
    {
        public WebViewEdgeWpfCompositionHelper(Action<WebViewEdgeWpfComposition> webViewSetParentAction, Action<WebViewEdgeWpfComposition> webViewRemoveFromParentAction) : base(webViewSetParentAction, webViewRemoveFromParentAction)
        {
        }
    }
}
