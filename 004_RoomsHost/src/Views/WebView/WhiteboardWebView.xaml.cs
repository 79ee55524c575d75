/*
 * Hosts a whiteboard web page inside a WPF control and relays traffic between that page and a
 * WhiteboardWebViewManager. OnInitialize subscribes to the composition helper's and the manager's
 * events, then calls Manager.Init before the helper's Init. The manager's events push script or a
 * target URI into the page, and page messages go either to the keyboard handler or to the manager.
 * Init and navigation failures become numeric codes passed to Manager.ReceiveError. OnClean
 * unsubscribes everything first, then cleans the helper, then the manager.
 */
using Microsoft.Web.WebView2.Core;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.UserControls.WebView;
using RoomsHost.UserControls.WebView.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System.Windows;

namespace RoomsHost.Views.WebView;

/// <summary>
/// WhiteboardWebView.xaml 的交互逻辑
/// </summary>
public partial class WhiteboardWebView : RoomsUserControl
{
    /// <summary>
    /// The helper decides when the composition element is created or dropped, and reports back
    /// through the SetWebView and RemoveWebView callbacks given in the constructor.
    /// </summary>
    private readonly WebViewEdgeWpfCompositionHelper _webViewEdgeWpf;

    #region Class For uno

    public WhiteboardWebViewManager Manager { get; private set; } = new WhiteboardWebViewManager();
    private readonly WebMessageHandler _webMessageHandler = new WebMessageHandler();
    /// <summary>
    /// These codes are the only values this control passes to Manager.ReceiveError.
    /// </summary>
    public readonly long WhiteboardNetworkError = 3019898881L;
    public readonly long WhiteboardOpenFailed = 10001L;
    /// <summary>
    /// Banner messages whose text contains this substring are dropped instead of being forwarded to
    /// the manager.
    /// </summary>
    public readonly string WhiteboardLockedWarning = "You tried to update object locked by another participant";
    #endregion


    public WhiteboardWebView()
    {
        this.InitializeComponent();

        _webViewEdgeWpf = new WebViewEdgeWpfCompositionHelper(SetWebView, RemoveWebView);
    }

    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (e.HeightChanged || e.WidthChanged)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(e.HeightChanged)}={e.HeightChanged},{nameof(e.WidthChanged)}={e.WidthChanged}", logTransInfo);
            // Any change in height or width reloads the web view. For example, a change from
            // 800x600 to 800x700 sets HeightChanged and triggers a reload.
            _webViewEdgeWpf?.ReLoadWebView(logTransInfo);
            LogInfo("End", logTransInfo);
        }
    }

    private void SetWebView(WebViewEdgeWpfComposition webViewEdgeWpfBase)
    {
        gridWebview.Children.Add(webViewEdgeWpfBase);

        Log.Instance.Info(KeyWord??"");
    }

    private void RemoveWebView(WebViewEdgeWpfComposition webViewEdgeWpfBase)
    {
        // Clear removes every child of the grid, not only the element the helper passed in.
        gridWebview.Children.Clear();

        Log.Instance.Info(KeyWord ?? "");
    }


    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        this.SizeChanged += OnSizeChanged;
        // The culture is handed to the helper before its Init call at the end of this method.
        _webViewEdgeWpf.SetLanguage(logTransInfo, I18NManager.Culture.CurrentCultureName);
        _webViewEdgeWpf.OnNavigationCompletedSuccess += OnNavigationCompletedSuccess;
        _webViewEdgeWpf.OnNavigationCompletedFailed += OnNavigationCompletedFailed;
        _webViewEdgeWpf.OnInitFailed += OnInitFailed;
        _webViewEdgeWpf.OnWebMessageReceived += OnWebMessageReceived;

        Manager.OnPostJSONContent += OnPostJSONContent;
        Manager.OnNavigateTargetUri += OnNavigateTargetUri;

        // The manager is initialised after its events are subscribed and before the helper starts,
        // so URIs or scripts it raises reach the helper.
        Manager.Init();

        _webViewEdgeWpf.Init(logTransInfo);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Handlers are detached before the helper and manager are cleaned, so events raised during
        // their cleanup do not reach this control.
        this.SizeChanged -= OnSizeChanged;

        Manager.OnPostJSONContent -= OnPostJSONContent;
        Manager.OnNavigateTargetUri -= OnNavigateTargetUri;

        _webViewEdgeWpf.OnNavigationCompletedSuccess -= OnNavigationCompletedSuccess;
        _webViewEdgeWpf.OnNavigationCompletedFailed -= OnNavigationCompletedFailed;
        _webViewEdgeWpf.OnInitFailed -= OnInitFailed;
        _webViewEdgeWpf.OnWebMessageReceived -= OnWebMessageReceived;

        _webViewEdgeWpf.Clean(logTransInfo);

        Manager.Clean();

        base.OnClean(logTransInfo);
    }

    private void OnPostJSONContent(object? sender, TransEntity<string> e)
    {
        LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
        var jsContent = e.Data;

        LogInfo("Start", logTransInfo);
        // jsContent is placed into the script verbatim as a JavaScript expression. For example,
        // {"a":1} becomes window.postMessage(JSON.stringify({"a":1})); and the page receives the
        // serialized string.
        string postMsg = $"window.postMessage(JSON.stringify({jsContent}));";
        _webViewEdgeWpf.ExecuteScriptAsync(postMsg, logTransInfo);
        if (Global.IsSensitiveLogEnabled)
        {
            LogInfo($"End, jsContent:{jsContent}, postMsg is: {postMsg}", logTransInfo);
        }
        else
        {
            LogInfo($"End", logTransInfo);
        }
    }

    private void OnNavigateTargetUri(object? sender, TransEntity<string> e)
    {
        LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
        var targetUri = e.Data;

        LogInfo("Start", logTransInfo);
        _webViewEdgeWpf.SetTargetUri(logTransInfo, targetUri);
        // The URI is passed through UrlDesensitization before it is logged.
        LogInfo($"End,navigate:{targetUri.UrlDesensitization()}", logTransInfo);
    }

    private void OnWebMessageReceived(object? sender, TransEntity<CoreWebView2WebMessageReceivedEventArgs> e)
    {
        LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
        LogInfo("Start", logTransInfo);

        var message = e.Data.TryGetWebMessageAsString();
        // Keyboard-toggle messages are handled locally, banner messages go to the manager, and any
        // other type is only logged.
        var messageType = _webMessageHandler.CheckMessageType(message);
        if (messageType == WebMessageType.KeyboardToggle)
        {
            _webMessageHandler.HandleKeyboardMessage();
        }
        else if (messageType == WebMessageType.Banner)
        {
            if (!string.IsNullOrEmpty(message))
            {
                if(message.Contains(WhiteboardLockedWarning))
                {
                    LogWarn("Return, whiteboard locked warning received", logTransInfo);
                    // This early return skips the closing log entry.
                    return;
                }
                Manager.ReceiveMessage(message);
            }
        }
        if (Global.IsSensitiveLogEnabled)
        {
            LogInfo($"End,message:{message}", logTransInfo);
        }
        else
        {
            LogInfo($"End", logTransInfo);
        }
    }

    private void OnInitFailed(object? sender, TransEntity<WebViewEdgeEventReason> e)
    {
        LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
        // Every helper init failure is reported with the same open-failed code, whatever reason it
        // carries.
        LogInfo($"Start,{e}", logTransInfo);
        Manager.ReceiveError(WhiteboardOpenFailed);
        LogInfo("End", logTransInfo);
    }

    private void OnNavigationCompletedFailed(object? sender, TransEntity<CoreWebView2NavigationCompletedEventArgs> e)
    {
        LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
        LogInfo($"Start,e.IsSuccess:{e.Data.IsSuccess}, e.WebErrorStatus:{e.Data.WebErrorStatus}", logTransInfo);
        // A completion event that reports success changes nothing here and writes no End log.
        if (!e.Data.IsSuccess)
        {
            // Disconnected and Timeout statuses map to the network error code, and every other
            // failure status maps to the open-failed code.
            if (e.Data.WebErrorStatus == CoreWebView2WebErrorStatus.Disconnected ||
                e.Data.WebErrorStatus == CoreWebView2WebErrorStatus.Timeout)
            {
                Manager.ReceiveError(WhiteboardNetworkError); //基础设施问题
                LogInfo("End,WhiteboardNetworkError", logTransInfo);
            }
            else
            {
                Manager.ReceiveError(WhiteboardOpenFailed); //服务问题
                LogInfo("End,WhiteboardOpenFailed", logTransInfo);
            }
        }
    }

    private void OnNavigationCompletedSuccess(object? sender, TransEntity<CoreWebView2NavigationCompletedEventArgs> e)
    {
        LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
        LogInfo("Start", logTransInfo);
        // The manager is told that loading succeeded, with the same trace info carried through.
        Manager.NavigationCompletedSuccess(logTransInfo);
        LogInfo("End", logTransInfo);
    }
}
