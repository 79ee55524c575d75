/*
 * Keeps a WPF WebView2 control's zoom factor in step with the design DPI of the RoomsWindow that
 * hosts it. OnInit finds that window, applies the zoom once and subscribes to DesignDpiChanged so
 * that each change reapplies the zoom, and OnClean unsubscribes. The control's own BeginInit and
 * EndInit bracket its initialisation.
 */
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
using System;

namespace RoomsHost.UserControls.WebView;

public class BaseWebViewEdgeWpfHelper<T> : WebViewEdgeBase<T> where T: class,Base.IWebViewEdgeWpfBase, new()
{
    /// <summary>
    /// The window whose DesignDpiChanged event was subscribed. It is kept so that OnClean
    /// unsubscribes from that same window.
    /// </summary>
    RoomsWindow currentWindow;

    protected BaseWebViewEdgeWpfHelper(Action<T> webViewSetParentAction,Action<T> webViewRemoveFromParentAction)
        : base(webViewSetParentAction, webViewRemoveFromParentAction)
    {
    }
    public override void OnInit(LogTransInfo logTransInfo)
    {
        RegisetDesignDpiChanged();
    }
    public override void OnClean(LogTransInfo logTransInfo)
    {
        UnRegisetDesignDpiChanged();
    }
    protected override void WebViewBeginInit(LogTransInfo logTransInfo)
    {
        WebViewControl.BeginInit();
    }
    protected override void WebViewEndInit(LogTransInfo logTransInfo)
    {
        WebViewControl.EndInit();
    }
    /// <summary>
    /// WebViewControl must already sit in a RoomsWindow. If it does not, no window is stored and no
    /// DPI change events will ever reapply the zoom.
    /// </summary>
    private void RegisetDesignDpiChanged()
    {
        if(WebViewControl is System.Windows.UIElement element)
        {
            if (WindowManager.Instance.GetCurrentWindow(element) is RoomsWindow window)
            {
                currentWindow = window;
            }
        }
        else
        {
            currentWindow = null;
        }
        UpdateZoomFactor();
        if (currentWindow != null)
        {
            currentWindow.DesignDpiChanged += currentWindow_DesignDpiChanged;
        }
    }
    private void UnRegisetDesignDpiChanged()
    {
        if (currentWindow != null)
        {
            currentWindow.DesignDpiChanged -= currentWindow_DesignDpiChanged;
        }
    }
    private void currentWindow_DesignDpiChanged(object sender, double e)
    {
        UpdateZoomFactor();
    }

    /// <summary>
    /// Zoom is 1 when auto resolution adjustment is enabled or when DesignDpi is zero or negative.
    /// Otherwise it is DesignDpi divided by the window's horizontal DPI scale, for example 1.0 /
    /// 1.5 ≈ 0.667. With no window and auto adjustment off, the zoom is left unchanged.
    /// </summary>
    private void UpdateZoomFactor()
    {
        LogTransInfo LogTransInfo = new LogTransInfo();
        LogInfo("Start",LogTransInfo);
        if (CacheHelper.Instance.IsEnableAutoAdjustResolution)
        {
            SetZoomFactor(1, LogTransInfo);
        }
        else if (currentWindow != null)
        {
            double originaDpi = System.Windows.Media.VisualTreeHelper.GetDpi(currentWindow).DpiScaleX;
            if (currentWindow.DesignDpi <= 0d)
            {
                SetZoomFactor(1, LogTransInfo);
            }
            else
            {
                SetZoomFactor(currentWindow.DesignDpi / originaDpi, LogTransInfo);
            }
        }
        LogInfo("End", LogTransInfo);
    }
}
