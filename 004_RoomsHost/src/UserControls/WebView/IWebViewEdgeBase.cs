using Microsoft.Web.WebView2.Core;
using System;
using System.Threading.Tasks;

namespace RoomsHost.UserControls.WebView
{
    /// <summary>
    /// Shared surface of the WPF and Windows Forms WebView2 hosts, so the callers can use either
    /// one.
    /// </summary>
    public interface IWebViewEdgeBase
    {
        /// <summary>
        /// 初始化完成事件
        /// WebView初始化完成后触发
        /// </summary>
        event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;

        /// <summary>
        /// CoreWebView2 is only usable after this task finishes. Passing a null environment uses
        /// the default environment.
        /// </summary>
        Task EnsureCoreWebView2Async(CoreWebView2Environment? environment = null, CoreWebView2ControllerOptions? controllerOptions = null);

        /// <summary>
        /// Gets the web view that the control is using to provide browser functionality. Read-only.
        /// <see href="/microsoft-edge/webview2/reference/dotnet/microsoft.web.webview2.wpf/webview2#corewebview2">See Microsoft.Web.WebView2.WPF.WebView2.CoreWebView2.</see>
        /// </summary>
        CoreWebView2 CoreWebView2 { get; }

        /// <summary>
        /// Gets or sets the zoom factor for the WebView. The default is 1.0.
        /// <see href="/microsoft-edge/webview2/reference/dotnet/microsoft.web.webview2.wpf/webview2#zoomfactor">See Microsoft.Web.WebView2.WPF.WebView2.ZoomFactor.</see>
        /// </summary>
        double ZoomFactor { get; set; }

        /// <summary>
        /// After disposing, do not call CoreWebView2 or Navigate again.
        /// </summary>
        void Dispose();
    }
}
