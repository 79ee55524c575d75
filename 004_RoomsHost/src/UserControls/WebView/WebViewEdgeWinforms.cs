/*
 * Adapts the WebView2 controls to the app's interfaces. The WinForms subclass implements
 * IWebViewEdgeBase explicitly and forwards the initialization event, EnsureCoreWebView2Async,
 * CoreWebView2 and ZoomFactor to the base control, so these members are reached through the
 * interface while the base members stay visible. The WPF subclass declares no members of its own.
 */
using Microsoft.Web.WebView2.Wpf;
using Microsoft.Web.WebView2.WinForms;
using RoomsHost.UserControls.WebView.Base;
using System;
using System.Threading.Tasks;

namespace RoomsHost.UserControls.WebView
{
    public class WebViewEdgeWinforms : Microsoft.Web.WebView2.WinForms.WebView2, IWebViewEdgeBase
    {
        public WebViewEdgeWinforms()
        {
        }

        /// <summary>
        /// The accessors pass handlers straight to the base event, so a handler added through the
        /// interface can be removed through the control and vice versa.
        /// </summary>
        event EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs> IWebViewEdgeBase.CoreWebView2InitializationCompleted
        {
            add
            {
                base.CoreWebView2InitializationCompleted += value;
            }
            remove
            {
                base.CoreWebView2InitializationCompleted -= value;
            }
        }

        Task IWebViewEdgeBase.EnsureCoreWebView2Async(Microsoft.Web.WebView2.Core.CoreWebView2Environment environment, Microsoft.Web.WebView2.Core.CoreWebView2ControllerOptions controllerOptions)
        {
            return base.EnsureCoreWebView2Async(environment, controllerOptions);
        }

        Microsoft.Web.WebView2.Core.CoreWebView2 IWebViewEdgeBase.CoreWebView2
        {
            get
            {
                return base.CoreWebView2;
            }
        }

        double IWebViewEdgeBase.ZoomFactor
        {
            get => base.ZoomFactor;
            set => base.ZoomFactor = value;
        }
    }

    public class WebViewEdgeWpf : Microsoft.Web.WebView2.Wpf.WebView2, IWebViewEdgeWpfBase, IWebViewEdgeBase
    {
        public WebViewEdgeWpf()
        {
        }
    }

}
