using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace RoomsHost.UserControls.WebView 
{
    /// <summary>
    /// A hosted web page. Check IsSupported before Init, because the browser engine may be missing.
    /// </summary>
    public interface IRoomsWebView
    {
        bool IsLoaded { get; }

        bool IsDisposed { get; }

        bool IsSupported { get; }

        /// <summary>
        /// 获取 WebViewEdge 前端浏览器引擎版本号
        /// </summary>
        string WebViewVersion { get; }

        bool CanGoBack { get; }

        /// <summary>
        /// Webview2 User Data Path
        /// </summary>
        string UserDataPath { get; }

        bool IsBuiltInErrorPageEnabled { get; }

        /// <summary>
        /// UserAgent
        /// </summary>
        bool IsUseWebviewV1UserAgent { get; }

        /// <summary>
        /// Navigate Url
        /// </summary>
        /// <param name="uri">Navigate Url</param>
        void Navigate(string uri);

        /// <summary>
        /// Invoke JS Function
        /// </summary>
        /// <param name="javaScript">js</param>
        void InvokeJSFunction(string javaScript);

        /// <summary>
        /// 当WebView可以回退时，进入回退动作
        /// </summary>
        void GoBack();

        /// <summary>
        /// Stop
        /// </summary>
        void Stop();

        /// <summary>
        /// CallerMemberName fills in the caller's name for logging. Pass the argument only when
        /// forwarding a call.
        /// </summary>
        Task Init([CallerMemberName] string caller = "unknow");
        void Exit([CallerMemberName] string caller = "unknow");

        /// <summary>
        /// Takes the display scale, for example 1.5 for 150 percent.
        /// </summary>
        void UpdateDPI(double dpiValue);

        /// <summary>
        /// Shows the error page for the given failure code instead of the web content.
        /// </summary>
        void ShowErrorMessage(int errorCode);
    }
}
