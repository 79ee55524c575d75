/*
 * Shows a web-based digital signage view as this control's content, driven by the screen saver
 * service's status events. Enabling creates the web view on first use and afterwards only
 * retargets its URL; disabling stops screen mirroring and tears the view down. On first load the
 * control also applies the current config directly, and it detaches from the service when cleaned.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.Views.WebView;

namespace RoomsHost.UserControls;
public class DigitalSignageContainer : RoomsUserControl
{
    #region fields

    /// <summary>
    /// Null whenever signage is off, and set exactly while the view is shown as Content.
    /// </summary>
    private DigitalSignageWebView? digitalSignageWebView;

    #endregion


    #region life cycle

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        ServiceCenter.ScreenSaverService.DigitalSignageStatusChanged += OnDigitalSignageStatusChanged;
    }

    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);
        var currentConfig = ServiceCenter.ScreenSaverService.CurrentConfig;
        if (currentConfig.IsEnabled)
        {
            // Applies an already enabled config right away instead of waiting for the next status
            // event.
            OnDigitalSignageStatusChanged(this, new(logTransInfo, currentConfig));
        }
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        ServiceCenter.ScreenSaverService.DigitalSignageStatusChanged -= OnDigitalSignageStatusChanged;
        TurnOffDigitalSignage(logTransInfo);
    }

    #endregion


    #region Business Operations


    void OnDigitalSignageStatusChanged(object? sender, TransEntity<DigitalSignageEntity> e)
    {
        LogTransInfo newLogTransInfo = new(e.LogTransInfo);
        var config = e.Data;
        // The URL is logged through UrlDesensitization rather than as plain text.
        LogInfo($"Start,IsEnabled={config.IsEnabled},Url={config.MediaUrl.UrlDesensitization()}", newLogTransInfo);
        if (config.IsEnabled)
        {
            TurnOnDigitalSignage(newLogTransInfo, config.MediaUrl);
        }
        else
        {
            TurnOffDigitalSignage(newLogTransInfo);
        }
        LogInfo("End", newLogTransInfo);
    }

    void TurnOnDigitalSignage(LogTransInfo logTransInfo, string url)
    {
        LogTransInfo newLogTransInfo = new(logTransInfo);
        LogInfo("Start,url=" + url.UrlDesensitization(),
                 newLogTransInfo);
        if (digitalSignageWebView is null)
        {
            digitalSignageWebView = new(url);
            Content = digitalSignageWebView;
            digitalSignageWebView.Initialize(newLogTransInfo);
        }
        else
        {
            // Reuses the existing view, so repeated enable events only change its target.
            digitalSignageWebView.UpdateTargetUri(newLogTransInfo, url);
        }

        LogInfo("End", newLogTransInfo);
    }

    void TurnOffDigitalSignage(LogTransInfo logTransInfo)
    {
        LogTransInfo newLogTransInfo = new(logTransInfo);
        LogInfo("Start",
           newLogTransInfo);
        if (digitalSignageWebView is null)
        {
            LogWarn("Return,digitalSignageWebView is null", newLogTransInfo);
            return;
        }

        ServiceCenter.MirrorDisplayService.StopScreenMirror(logTransInfo);
        Content = null;

        digitalSignageWebView.Clean(newLogTransInfo);
        // Dropping the reference lets the next enable build a fresh view.
        digitalSignageWebView = null;

        LogInfo("End", newLogTransInfo);

    }
    #endregion
}
