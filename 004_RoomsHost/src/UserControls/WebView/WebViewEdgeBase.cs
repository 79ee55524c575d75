using Microsoft.Web.WebView2.Core;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.UserControls.WebView.Base;
using RoomsHost.UserControls.WebView.Filter;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace RoomsHost.UserControls.WebView;

/// <summary>
/// Owns one WebView2 control of type T: creates it on Init and hands it to the host through the
/// set-parent action, starts its core with the chosen language, and removes and disposes it on
/// Clean. Navigations pass the navigation filter and, while blocked, none starts. With timeouts
/// enabled each navigation that the timeout filter lets through shows loading until it completes
/// or its time runs out; a timeout stops loading and offers the retry page.
/// </summary>
public abstract class WebViewEdgeBase<T> : RoomsBaseClass where T : class, IWebViewEdgeBase, new()
{
    /// <summary>
    /// Compared as an exact string, the blank page skips the block and the navigation filter and
    /// never gets a timeout timer.
    /// </summary>
    private const string BlankUri = "about:blank";
    private const int DefaultTimeoutSeconds = 30;

    private readonly Action<T> _webViewSetParentAction;
    private readonly Action<T> _webViewRemoveFromParentAction;
    /// <summary>
    /// Keyed by NavigationId. Each entry has its own timer, but any timer's tick times out every
    /// pending navigation.
    /// </summary>
    private readonly Dictionary<ulong, (Uri Uri, DispatcherTimer Timer)> _pendingNavigations = new();
    private WebDebugHandler<T> _webDebugHandler;
    private IWebViewNavigationFilter _navigationFilter;
    private IWebviewTimeoutFilter _timeoutFilter;
    private bool _isTimeoutEnabled;
    /// <summary>
    /// Used only after EnableTimeoutSettings turns timeouts on.
    /// </summary>
    private TimeSpan _timeout = TimeSpan.FromSeconds(DefaultTimeoutSeconds);
    private bool _isValidateHtmlDom;
    private bool _isBlocked;
    /// <summary>
    /// Held here so a setting made before the core is ready is applied when initialization
    /// completes.
    /// </summary>
    private bool _isAudioOn = true;
    private bool _isBuiltInErrorPageEnabled;
    /// <summary>
    /// Read only when the core starts in Init, so SetLanguage must come before Init.
    /// </summary>
    private string _language;

    public event EventHandler<LogTransInfo> OnInitSuccessed;
    public event EventHandler<TransEntity<WebViewEdgeEventReason>> OnInitFailed;
    public event EventHandler<TransEntity<WebViewEdgeEventReason>> OnShowLoading;
    public event EventHandler<TransEntity<WebViewEdgeEventReason>> OnHideLoading;
    public event EventHandler<TransEntity<WebViewEdgeEventReason>> OnShowRetryPage;
    public event EventHandler<TransEntity<WebViewEdgeEventReason>> OnHideRetryPage;
    public event EventHandler<TransEntity<CoreWebView2NavigationStartingEventArgs>> OnNavigationStarting;
    public event EventHandler<TransEntity<CoreWebView2NavigationCompletedEventArgs>> OnNavigationCompletedSuccess;
    public event EventHandler<TransEntity<CoreWebView2NavigationCompletedEventArgs>> OnNavigationCompletedFailed;
    public event EventHandler<TransEntity<List<Uri>>> OnNavigationTimeout;
    public event EventHandler<TransEntity<CoreWebView2WebMessageReceivedEventArgs>> OnWebMessageReceived;

    protected WebViewEdgeBase(Action<T> webViewSetParentAction, Action<T> webViewRemoveFromParentAction)
    {
        _webViewSetParentAction = webViewSetParentAction;
        _webViewRemoveFromParentAction = webViewRemoveFromParentAction;
    }

    public T WebViewControl { get; private set; }

    /// <summary>
    /// The page the control shows; a reload goes back to it.
    /// </summary>
    public Uri TargetUri { get; private set; }

    private CoreWebView2 Core => WebViewControl?.CoreWebView2;

    public abstract void OnInit(LogTransInfo logTransInfo);

    public abstract void OnClean(LogTransInfo logTransInfo);

    protected abstract void WebViewBeginInit(LogTransInfo logTransInfo);

    protected abstract void WebViewEndInit(LogTransInfo logTransInfo);

    public void Init(LogTransInfo logTransInfo)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", transInfo);
        WebViewControl = new T();
        WebViewBeginInit(transInfo);
        // Hooked before WebViewEndInit so a completion raised from there on is not missed.
        WebViewControl.CoreWebView2InitializationCompleted += WebViewControl_CoreWebView2InitializationCompleted;
        WebViewEndInit(transInfo);
        _webViewSetParentAction?.Invoke(WebViewControl);
        _webDebugHandler = new WebDebugHandler<T>(this);
        OnInit(transInfo);
        // Not awaited: Init returns before the core is ready, and failures arrive only through
        // OnInitFailed.
        _ = InitCoreWebView2Async(transInfo);
        LogInfo("End", transInfo);
    }

    public void Clean(LogTransInfo logTransInfo)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", transInfo);
        // The subclass cleans up first, while the control and core still exist. The timers stop
        // next, so no timeout fires after Clean.
        OnClean(transInfo);
        StopTimeoutTimers();
        _webDebugHandler?.RemoveDebugHandel();
        _webDebugHandler = null;
        if (WebViewControl != null)
        {
            WebViewControl.CoreWebView2InitializationCompleted -= WebViewControl_CoreWebView2InitializationCompleted;
            if (Core != null)
            {
                Core.NavigationStarting -= CoreWebView2_NavigationStarting;
                Core.NavigationCompleted -= CoreWebView2_NavigationCompleted;
                Core.WebMessageReceived -= CoreWebView2_WebMessageReceived;
                Core.ProcessFailed -= CoreWebView2_ProcessFailed;
            }
            _webViewRemoveFromParentAction?.Invoke(WebViewControl);
            WebViewControl.Dispose();
            // With the control gone, Core is null, so later calls only log or do nothing.
            WebViewControl = null;
        }
        LogInfo("End", transInfo);
    }

    private async Task InitCoreWebView2Async(LogTransInfo logTransInfo)
    {
        try
        {
            // Throws when no WebView2 runtime is installed; this is reported as unsupported, not
            // as an initialization failure.
            string version = CoreWebView2Environment.GetAvailableBrowserVersionString();
            LogInfo($"WebView2 runtime={version},language={_language}", logTransInfo);
        }
        catch (Exception ex)
        {
            LogError($"WebView2 runtime not available,{ex.Message}", logTransInfo);
            RaiseReason(OnInitFailed, logTransInfo, WebViewEdgeEventReason.CoreWebView2UnSupported);
            return;
        }
        try
        {
            var options = new CoreWebView2EnvironmentOptions();
            if (!string.IsNullOrEmpty(_language))
            {
                // Left unset when empty, so the runtime picks its default language.
                options.Language = _language;
            }
            var environment = await CoreWebView2Environment.CreateAsync(null, null, options);
            // Clean may have run while the environment was being created; the core is then not
            // started.
            if (WebViewControl != null)
            {
                await WebViewControl.EnsureCoreWebView2Async(environment);
            }
        }
        catch (Exception ex)
        {
            LogError($"EnsureCoreWebView2Async failed,{ex}", logTransInfo);
            RaiseReason(OnInitFailed, logTransInfo, WebViewEdgeEventReason.CoreWebView2InitializationException);
        }
    }

    private void WebViewControl_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
    {
        var logTransInfo = new LogTransInfo();
        LogInfo($"Start,IsSuccess={e.IsSuccess}", logTransInfo);
        if (!e.IsSuccess || Core == null)
        {
            LogError($"InitializationException={e.InitializationException}", logTransInfo);
            RaiseReason(OnInitFailed, logTransInfo, WebViewEdgeEventReason.CoreWebView2InitializationFail);
            return;
        }
        Core.NavigationStarting += CoreWebView2_NavigationStarting;
        Core.NavigationCompleted += CoreWebView2_NavigationCompleted;
        Core.WebMessageReceived += CoreWebView2_WebMessageReceived;
        Core.ProcessFailed += CoreWebView2_ProcessFailed;
        Core.Settings.IsBuiltInErrorPageEnabled = _isBuiltInErrorPageEnabled;
        Core.IsMuted = !_isAudioOn;
        OnInitSuccessed?.Invoke(this, logTransInfo);
        // A target set before the core was ready was only recorded, so it is loaded here.
        if (TargetUri != null)
        {
            Navigate(TargetUri.ToString(), logTransInfo);
        }
        LogInfo("End", logTransInfo);
    }

    private void CoreWebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
    {
        var logTransInfo = new LogTransInfo();
        bool isBlank = e.Uri == BlankUri;
        // Blocked navigations are cancelled before the filter runs and before subscribers hear of
        // them.
        if (_isBlocked && !isBlank)
        {
            LogWarn($"navigation blocked,uri={e.Uri.UrlDesensitization()}", logTransInfo);
            e.Cancel = true;
            return;
        }
        if (!isBlank && _navigationFilter != null && !_navigationFilter.AllowNavigation(e.Uri))
        {
            e.Cancel = true;
            return;
        }
        OnNavigationStarting?.Invoke(this, new TransEntity<CoreWebView2NavigationStartingEventArgs>(logTransInfo, e));
        // A subscriber may set Cancel; a cancelled navigation gets no timer and no loading.
        if (e.Cancel || isBlank || !_isTimeoutEnabled)
        {
            return;
        }
        // A URI that does not parse is stored as null; the timeout log allows for that.
        Uri.TryCreate(e.Uri, UriKind.Absolute, out var uri);
        if (_timeoutFilter != null && _timeoutFilter.ShouldBlockStart((int)e.NavigationId, uri))
        {
            return;
        }
        var timer = new DispatcherTimer { Interval = _timeout };
        timer.Tick += TimeoutTimer_Tick;
        _pendingNavigations[e.NavigationId] = (uri, timer);
        timer.Start();
        // Loading is shown per timed navigation. It is hidden on completion, on timeout or on
        // process failure.
        RaiseReason(OnShowLoading, logTransInfo, WebViewEdgeEventReason.NavigationStartingFormTimeoutHandleTimer);
    }

    private async void CoreWebView2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
    {
        var logTransInfo = new LogTransInfo();
        LogInfo($"IsSuccess={e.IsSuccess},WebErrorStatus={e.WebErrorStatus},NavigationId={e.NavigationId}", logTransInfo);
        // A completion with no pending entry leaves loading alone. This covers blank pages,
        // untimed or filtered navigations, and ones already timed out. The timeout filter can also
        // keep the timer running past completion.
        if (_pendingNavigations.TryGetValue(e.NavigationId, out var pending)
            && (_timeoutFilter == null || !_timeoutFilter.ShouldBlockStop((int)e.NavigationId)))
        {
            pending.Timer.Stop();
            _pendingNavigations.Remove(e.NavigationId);
            RaiseReason(OnHideLoading, logTransInfo, WebViewEdgeEventReason.NavigationCompletedFormTimeoutHandleTimer);
        }
        var entity = new TransEntity<CoreWebView2NavigationCompletedEventArgs>(logTransInfo, e);
        if (!e.IsSuccess)
        {
            OnNavigationCompletedFailed?.Invoke(this, entity);
            // Cancelled loads and anything while blocked show no retry page, though
            // OnNavigationCompletedFailed has already been raised.
            if (e.WebErrorStatus == CoreWebView2WebErrorStatus.OperationCanceled || _isBlocked)
            {
                return;
            }
            // Reads the live setting, so a change made through GetCoreWebView2Settings counts too.
            if (Core?.Settings.IsBuiltInErrorPageEnabled == true)
            {
                LogInfo($"Reason={WebViewEdgeEventReason.CoreWebView2BuiltInErrorPage}", logTransInfo);
                return;
            }
            RaiseReason(OnShowRetryPage, logTransInfo, WebViewEdgeEventReason.None);
            return;
        }
        // Only an absolute source URI is checked.
        if (_isValidateHtmlDom && Core != null && Uri.TryCreate(Core.Source, UriKind.Absolute, out var source))
        {
            // The DOM comes back JSON-encoded, the form HtmlDomHelper looks for.
            string htmlDom = await Core.ExecuteScriptAsync("document.documentElement.outerHTML");
            if (HtmlDomHelper.ValidaeHtmlDomHasError(htmlDom ?? string.Empty, source))
            {
                RaiseReason(OnShowRetryPage, logTransInfo, WebViewEdgeEventReason.ValidaeHtmlDomHasErrorFormWebviewEvent);
                return;
            }
        }
        RaiseReason(OnHideRetryPage, logTransInfo, WebViewEdgeEventReason.NavigationCompletedSuccessFormWebviewEvent);
        OnNavigationCompletedSuccess?.Invoke(this, entity);
    }

    private void TimeoutTimer_Tick(object sender, EventArgs e)
    {
        var logTransInfo = new LogTransInfo();
        // Every pending navigation is reported, not just the one whose timer fired, because
        // Core.Stop stops them all. With two pending, both are listed and both timers stop.
        var timedOut = _pendingNavigations.Values.Select(x => x.Uri).ToList();
        LogWarn($"navigation timeout,uris={string.Join("|", timedOut.Select(x => x?.ToString().UrlDesensitization()))}", logTransInfo);
        // The timers are cleared before Core.Stop, so the completion of the stopped load finds no
        // entry and raises no second OnHideLoading.
        StopTimeoutTimers();
        Core?.Stop();
        RaiseReason(OnHideLoading, logTransInfo, WebViewEdgeEventReason.NavigationTimeout);
        RaiseReason(OnShowRetryPage, logTransInfo, WebViewEdgeEventReason.NavigationTimeout);
        OnNavigationTimeout?.Invoke(this, new TransEntity<List<Uri>>(logTransInfo, timedOut));
    }

    private void CoreWebView2_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
    {
        OnWebMessageReceived?.Invoke(this, new TransEntity<CoreWebView2WebMessageReceivedEventArgs>(new LogTransInfo(), e));
    }

    private void CoreWebView2_ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
    {
        var logTransInfo = new LogTransInfo();
        LogError($"ProcessFailedKind={e.ProcessFailedKind},Reason={e.Reason},ExitCode={e.ExitCode}", logTransInfo);
        // Unlike a failed load, this shows the retry page even while blocked.
        StopTimeoutTimers();
        RaiseReason(OnHideLoading, logTransInfo, WebViewEdgeEventReason.CoreWebView2ProcessFailed);
        RaiseReason(OnShowRetryPage, logTransInfo, WebViewEdgeEventReason.CoreWebView2ProcessFailed);
    }

    private void StopTimeoutTimers()
    {
        foreach (var pending in _pendingNavigations.Values)
        {
            pending.Timer.Stop();
        }
        _pendingNavigations.Clear();
    }

    private void RaiseReason(EventHandler<TransEntity<WebViewEdgeEventReason>> handler, LogTransInfo logTransInfo, WebViewEdgeEventReason reason)
    {
        LogInfo($"Reason={reason}", logTransInfo);
        handler?.Invoke(this, new TransEntity<WebViewEdgeEventReason>(logTransInfo, reason));
    }

    private void Navigate(string uri, LogTransInfo logTransInfo)
    {
        // Before the core is ready only the log records the URI; SetTargetUri keeps it in
        // TargetUri so initialization loads it.
        if (Core == null)
        {
            LogWarn($"CoreWebView2=null,uri={uri.UrlDesensitization()} waits for init", logTransInfo);
            return;
        }
        // Checked here as well as in NavigationStarting, so a blocked page is never requested.
        if (_isBlocked && uri != BlankUri)
        {
            LogWarn($"blocked,uri={uri.UrlDesensitization()}", logTransInfo);
            return;
        }
        try
        {
            Core.Navigate(uri);
        }
        catch (ArgumentException ex)
        {
            // A URI the core rejects is only logged.
            LogError($"Navigate failed,uri={uri.UrlDesensitization()},{ex.Message}", logTransInfo);
        }
    }

    /// <summary>
    /// Sets the page to show and navigates there now, or once the core is ready.
    /// </summary>
    public void SetTargetUri(LogTransInfo logTransInfo, string uri)
    {
        // A relative or malformed URI leaves TargetUri unchanged.
        if (!Uri.TryCreate(uri, UriKind.Absolute, out var target))
        {
            LogError($"invalid uri={uri?.UrlDesensitization()}", logTransInfo);
            return;
        }
        TargetUri = target;
        Navigate(target.ToString(), logTransInfo);
    }

    /// <summary>
    /// The UI language the browser uses; read when Init starts the core.
    /// </summary>
    public void SetLanguage(LogTransInfo logTransInfo, string language)
    {
        LogInfo($"language={language}", logTransInfo);
        _language = language;
    }

    /// <summary>
    /// Only navigations that start later use the new value. A negative value makes the timer
    /// interval throw when the next timed navigation starts.
    /// </summary>
    public void EnableTimeoutSettings(LogTransInfo logTransInfo, int timeoutSeconds = DefaultTimeoutSeconds)
    {
        LogInfo($"timeoutSeconds={timeoutSeconds}", logTransInfo);
        _isTimeoutEnabled = true;
        _timeout = TimeSpan.FromSeconds(timeoutSeconds);
    }

    /// <summary>
    /// A page that loads as an error page (HtmlDomHelper) is then treated as failed and offers the
    /// retry page.
    /// </summary>
    public void SetValidaeHtmlDomHasError(LogTransInfo logTransInfo)
    {
        LogInfo("Enter", logTransInfo);
        _isValidateHtmlDom = true;
    }

    public void AssembleTimeoutFilter(LogTransInfo logTransInfo, IWebviewTimeoutFilter timeoutFilter)
    {
        LogInfo($"filter={timeoutFilter?.GetType().Name}", logTransInfo);
        _timeoutFilter = timeoutFilter;
    }

    public void AssembleNavigationFilter(LogTransInfo logTransInfo, IWebViewNavigationFilter navigationFilter)
    {
        LogInfo($"filter={navigationFilter?.GetType().Name}", logTransInfo);
        _navigationFilter = navigationFilter;
    }

    /// <summary>
    /// While blocked no navigation starts and a failed load offers no retry page.
    /// </summary>
    public void UpdateBlockedMethod(LogTransInfo logTransInfo, bool isBlocked, string reason)
    {
        LogInfo($"isBlocked={isBlocked},reason={reason}", logTransInfo);
        // Unblocking does not reload; ReLoadWebView does.
        _isBlocked = isBlocked;
    }

    public void Stop(LogTransInfo logTransInfo)
    {
        LogInfo("Enter", logTransInfo);
        StopTimeoutTimers();
        Core?.Stop();
    }

    /// <summary>
    /// Loads the target page again (the current page when there is no target).
    /// </summary>
    public void ReLoadWebView(LogTransInfo logTransInfo)
    {
        // The retry page is hidden even when nothing can load because the core is not ready.
        RaiseReason(OnHideRetryPage, logTransInfo, WebViewEdgeEventReason.CoreWebView2ReLoading);
        if (TargetUri != null)
        {
            Navigate(TargetUri.ToString(), logTransInfo);
        }
        else
        {
            Core?.Reload();
        }
    }

    public void LoadBlankWebView(LogTransInfo logTransInfo)
    {
        LogInfo($"Reason={WebViewEdgeEventReason.CoreWebView2NavigateBlank}", logTransInfo);
        Navigate(BlankUri, logTransInfo);
    }

    public async Task<string> ExecuteScriptAsync(string javaScript, LogTransInfo logTransInfo)
    {
        if (Core == null)
        {
            LogWarn("CoreWebView2=null", logTransInfo);
            // Null while the core is not ready, so callers must allow for it.
            return null;
        }
        // The result is JSON-encoded, so a string result comes back quoted.
        return await Core.ExecuteScriptAsync(javaScript);
    }

    public void SetZoomFactor(double zoomFactor, LogTransInfo logTransInfo)
    {
        LogInfo($"zoomFactor={zoomFactor}", logTransInfo);
        if (WebViewControl != null)
        {
            WebViewControl.ZoomFactor = zoomFactor;
        }
    }

    public void SetWebviewAudioSwitch(LogTransInfo logTransInfo, bool isAudioOn)
    {
        LogInfo($"isAudioOn={isAudioOn}", logTransInfo);
        _isAudioOn = isAudioOn;
        if (Core != null)
        {
            Core.IsMuted = !isAudioOn;
        }
    }

    public CoreWebView2Settings GetCoreWebView2Settings(LogTransInfo logTransInfo)
    {
        // Null while the core is not ready.
        return Core?.Settings;
    }

    public void OpenDevToolsWindow(LogTransInfo logTransInfo)
    {
        LogInfo("Enter", logTransInfo);
        Core?.OpenDevToolsWindow();
    }

    /// <summary>
    /// Uses the user agent that the application controller gives for web views.
    /// </summary>
    public void SetCustomWebviewUserAgent(LogTransInfo logTransInfo)
    {
        string userAgent = CommonServiceCenter.ApplicationService.GetUserAgent();
        LogInfo($"userAgent={userAgent}", logTransInfo);
        // Before the core is ready this has no effect and is not applied later.
        if (Core != null && !string.IsNullOrEmpty(userAgent))
        {
            Core.Settings.UserAgent = userAgent;
        }
    }

    /// <summary>
    /// Shows the browser's own error page instead of the retry page.
    /// </summary>
    public void EnableWebViewErrorPage(LogTransInfo logTransInfo)
    {
        LogInfo("Enter", logTransInfo);
        // Kept so that initialization also applies it if the core is not ready yet.
        _isBuiltInErrorPageEnabled = true;
        if (Core != null)
        {
            Core.Settings.IsBuiltInErrorPageEnabled = true;
        }
    }
}
