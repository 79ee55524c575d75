/*
 * Enumerates reasons for Edge web view events: an unsupported runtime, the start, exception or
 * failure of initialization, navigation success or timeout, timer-driven navigation start and
 * completion, reload, blank navigation, the built-in error page and process failure.
 */
namespace RoomsHost.UserControls.WebView
{
    public enum WebViewEdgeEventReason
    {
        None,
        CoreWebView2UnSupported,
        CoreWebView2InitializationStarting,
        CoreWebView2InitializationException,
        CoreWebView2InitializationFail,
        ValidaeHtmlDomHasErrorFormWebviewEvent,
        NavigationCompletedSuccessFormWebviewEvent,
        NavigationTimeout,
        NavigationCompletedFormTimeoutHandleTimer,
        NavigationStartingFormTimeoutHandleTimer,
        CoreWebView2ReLoading,
        CoreWebView2NavigateBlank,
        CoreWebView2BuiltInErrorPage,
        CoreWebView2ProcessFailed
    }
}
