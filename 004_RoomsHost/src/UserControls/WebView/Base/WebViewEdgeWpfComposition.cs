using Microsoft.Web.WebView2.Wpf;

namespace RoomsHost.UserControls.WebView.Base;

/// <summary>
/// WPF composition模式的WebView2控件
/// </summary>
public class WebViewEdgeWpfComposition : WebView2CompositionControl, IWebViewEdgeWpfBase
{

}
