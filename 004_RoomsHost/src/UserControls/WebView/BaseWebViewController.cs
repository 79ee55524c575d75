/*
 * Hosts a WebView2 browser inside a WinForms render control and forwards navigation, script,
 * bounds and DPI calls to a WebViewEdgeWinformsHelper. The constructor creates the helper and
 * passes it SetWebView and RemoveWebView as callbacks. These add its browser control to
 * HostControl, the render control built by InitHostControl, or remove it from there. Init and
 * Clean wrap the helper's and the base class's lifecycle between overridable before and after
 * hooks. After Clean the helper is null, so the forwarding methods silently do nothing.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using RoomsHost.Common.Extensions;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.VideoViewPorts;
using System;
using System.Collections.Concurrent;
using System.Windows;
using Base = RoomsHost.Utils.Base;

namespace RoomsHost.UserControls.WebView;

[Obsolete]
public abstract class BaseWebViewController<T> : BaseController<T>, IWebViewController where T:class,IInitClean,new()
{
    /// <summary>
    /// Eight hex digits from a hyphen-free GUID, giving for example "WB_3f2a9c1d". It is appended
    /// to KeyWord so that log lines from different instances can be told apart.
    /// </summary>
    public readonly string RenderControlToken = "WB_" + Guid.NewGuid().ToString("N").Substring(0, 8);
    public abstract WebViewControllerType WebViewType { get; }

    public WebViewEdgeWinformsHelper WinformWebView { get;private set; }

    public override string KeyWord => base.KeyWord  + $"<{RenderControlToken}>";

    public override ControllerType ControllerType => ControllerType.WebView;

    /// <summary>
    /// InitWebView is virtual and runs from this constructor, so an override executes before any
    /// derived constructor body has run.
    /// </summary>
    public BaseWebViewController() 
    {
        InitWebView();
    }

    public virtual void InitWebView()
    {
        LogInfo(nameof(InitWebView),nameof(InitWebView));

        WinformWebView = new WebViewEdgeWinformsHelper(SetWebView, RemoveWebView);
    }

	/// <summary>
	/// The returned control holds no browser yet. SetWebView can attach one only while HostControl
	/// is a WebViewRenderControl.
	/// </summary>
	public override BaseRenderControl InitHostControl()
    {
        LogInfo("Start!", nameof(InitHostControl));
        var renderControl = new WebViewRenderControl(null, HashCode);
        renderControl.SetController(this);
        LogInfo($"End, RenderControl applied: type={WebViewType}, controlId={renderControl.IndexID}", nameof(InitHostControl));
        return renderControl;
    }

    public override void SetHostBounds(int x, int y, int width, int height)
    {
        WinformWebView?.SetHostBounds(x, y, width, height);
        LogInfo($"{KeyWord} x,y,width,height:{x},{y},{width},{height}");
    }

    public void SetDPI(double designDpi,double originalDpiValue)
    {
        WinformWebView?.SetDPI(designDpi, originalDpiValue);
    }


    public virtual void OnBeforeInit()
    {

    }
    public virtual void OnAfterInit()
    {

    }
    /// <summary>
    /// OnBeforeInit runs before the helper is initialised, and OnAfterInit runs after base.Init, so
    /// overrides can rely on that order.
    /// </summary>
    public override void Init()
    {
        LogWarn(KeyWord + ", enter!",nameof(Init));
        OnBeforeInit();
        WinformWebView?.Init();
        base.Init();
        OnAfterInit();
        LogWarn(KeyWord + ", end!",nameof(Init));
    }
    public void Navigate(string uri)
    {
        var logTransInfo = new LogTransInfo();
        LogInfo(KeyWord + ", navigate:" + uri.UrlDesensitization(), logTransInfo);
        WinformWebView?.SetTargetUri(logTransInfo, uri);
    }
    /// <summary>
    /// The script text reaches the log only when sensitive logging is enabled. Otherwise only
    /// KeyWord is logged, under the same LogTransInfo that is handed to the helper.
    /// </summary>
    public void InvokeJS(string js)
    {
        var logTransInfo = new LogTransInfo();
        if (Global.IsSensitiveLogEnabled)
        {
            LogInfo(KeyWord + ", Invoke JS:" + js, logTransInfo);
        }
        else
        {
            LogInfo(KeyWord , logTransInfo);
        }
        WinformWebView?.ExecuteScriptAsync(js, logTransInfo);
    }

    public void Reload()
    {
        var logTransInfo = new LogTransInfo();

        LogWarn(KeyWord + ", enter!",logTransInfo);
        WinformWebView?.ReLoadWebView(logTransInfo);
        LogWarn(KeyWord + ", end!",logTransInfo);
    }

    public void FixSizeLocationDpi()
    {
        LogWarn(KeyWord + ", enter!", nameof(FixSizeLocationDpi));
        WinformWebView?.FixSizeLocationDpi();
        LogWarn(KeyWord + ", end!",nameof(FixSizeLocationDpi));

    }

    public virtual void OnBeforeClean()
    {

    }
    public virtual void OnAfterClean()
    {

    }
    /// <summary>
    /// The helper is cleaned first, while HostControl still refers to the render control, so any
    /// RemoveWebView callback it raises can still reach that control.
    /// </summary>
    public override void Clean()
    {
        LogWarn(KeyWord + ", enter!",nameof(Clean));
        OnBeforeClean();
        if (WinformWebView != null)
        {
            WinformWebView.Clean();
            WinformWebView = null;
        }
        // HostControl is cleared before the control is cleaned and disposed, so it never refers to
        // a disposed control.
        if (HostControl is WebViewRenderControl webview)
        {
           HostControl = null;
            webview.Clean();
            webview.Dispose();
            LogInfo($"{KeyWord} RenderControl freed: type={WebViewType}", nameof(Clean));
        }
        base.Clean();

        OnAfterClean();

        LogWarn(KeyWord + ", end!",nameof(Clean));
    }

    /// <summary>
    /// jsContent must be a JavaScript expression. For example, "{a:1}" becomes
    /// window.postMessage(JSON.stringify({a:1})); and the page receives the string {"a":1}.
    /// </summary>
    protected void PostJSONContent(string jsContent)
    {
        string postMsg = $"window.postMessage(JSON.stringify({jsContent}));";

        InvokeJS(postMsg);
        if (Global.IsSensitiveLogEnabled)
        {

            LogInfo($"{KeyWord} end, jsContent:{jsContent}, postMsg is: {postMsg}", nameof(PostJSONContent));
        }
        else
        {

            LogInfo(KeyWord, nameof(PostJSONContent));
        }
    }

    /// <summary>
    /// If HostControl is not a WebViewRenderControl, for instance before a render control is
    /// assigned, the add is skipped without an error log.
    /// </summary>
    private void SetWebView(WebViewEdgeWinforms webViewEdgeWinformBase)
    {
        if (webViewEdgeWinformBase == null)
        {
            LogError(KeyWord + " failed! webview is null.",nameof(SetWebView));
            return;
        }

        //sub control,so the webview will show auto
        (HostControl as Utils.Render.VideoViewPorts.WebViewRenderControl)?.Controls?.Add(webViewEdgeWinformBase); 

        LogInfo($"{KeyWord} set webview:{webViewEdgeWinformBase}", nameof(SetWebView));
    }

    private void RemoveWebView(WebViewEdgeWinforms webViewEdgeWinformBase)
    {
        if (webViewEdgeWinformBase == null)
        {
            LogError(KeyWord + " failed! webview is null.", nameof(RemoveWebView));
            return;
        }
        (HostControl as Utils.Render.VideoViewPorts.WebViewRenderControl)?.Controls?.Remove(webViewEdgeWinformBase);
        LogInfo($"{KeyWord} remove webview:{webViewEdgeWinformBase}", nameof(RemoveWebView));
    }
}
