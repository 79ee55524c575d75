/*
 * Describes a web view controller that joins bounds, Init and Clean, and DPI handling with a
 * WinForms-hosted WebView2 helper. It also offers InitWebView, navigation, script calls and
 * reload, and reports an obsolete controller type.
 */
using RoomsHost.UserControls.WebView.Filter;
using RoomsHost.Utils.Render;
using Microsoft.Web.WebView2.Core;
using System.Windows;
using System.Windows.Interop;

namespace RoomsHost.UserControls.WebView
{
    public interface IWebViewController : IBounds, IInitClean, IDPI
    {
        WebViewEdgeWinformsHelper WinformWebView { get; }

        WebViewControllerType WebViewType { get; }

        void InitWebView();

        void Init();

        void Navigate(string uri);

        void InvokeJS(string js);

        void Reload();
    }
}
