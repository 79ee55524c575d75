/*
 * Hosts the screen mirror output in a NativeHost and drives the external mirror process from
 * MirrorDisplayService status changes. On initialize it subscribes and shows at once if the mirror
 * is already Connected. Later status events are marshalled to the UI thread, where Connected shows
 * the mirror and any other status hides it. Show places the host as content and waits for its
 * Loaded event, then passes the host's handle and the main monitor's device id to
 * StartScreenMirrorProcess. Hide removes the host, stops the process and reverts the ScreenMirror
 * sub view. OnClean hides, disposes the host and sets it to null, which queued callbacks check.
 */
using System.Collections.Generic;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
using System.Windows;

namespace RoomsHost.UserControls;

public class ScreenMirrorContainer : RoomsUserControl
{
    /// <summary>
    /// Guards Show and Hide so that a repeated Connected or non-Connected status does nothing the
    /// second time.
    /// </summary>
    private bool _isMirrorRunning;
    /// <summary>
    /// Created once and reused across every Show/Hide cycle until OnClean disposes it.
    /// </summary>
    private NativeHost _nativeHost = new NativeHost();

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        MirrorDisplayService.OnMirrorStatusChanged += OnMirrorStatusChanged;

        if (MirrorDisplayService.MirrorStatus == ScreenMirrorStatus.Connected)
        {
            Show(logTransInfo);
        }
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Unsubscribed before Hide so that no new status event can re-show the mirror during
        // cleanup. Events already queued on the dispatcher are stopped by the null check in
        // OnMirrorStatusChanged.
        MirrorDisplayService.OnMirrorStatusChanged -= OnMirrorStatusChanged;

        Hide(logTransInfo);

        _nativeHost.Dispose();
        _nativeHost = null;

        base.OnClean(logTransInfo);
    }


    private void Show(LogTransInfo logTransInfo)
    {
        var tLogTransInfo = new LogTransInfo(logTransInfo);

        LogInfo("Start", tLogTransInfo);

        if (_isMirrorRunning)
        {
            LogInfo($"Return,isMirrorRunning={_isMirrorRunning}", tLogTransInfo);
            return;
        }

        // Removing and then adding keeps at most one handler attached, even if an earlier cycle's
        // Loaded never fired.
        _nativeHost.Loaded -= OnNativeHostLoaded;
        _nativeHost.Loaded += OnNativeHostLoaded;

        // The mirror process is not started here. It starts in OnNativeHostLoaded, once the host
        // raises Loaded.
        Content = _nativeHost;
        _isMirrorRunning = true;

        LogInfo("End", tLogTransInfo);
    }

    private void Hide(LogTransInfo logTransInfo)
    {
        var tLogTransInfo = new LogTransInfo(logTransInfo);

        LogInfo("Start", tLogTransInfo);

        if (!_isMirrorRunning)
        {
            LogInfo($"Return,isMirrorRunning={_isMirrorRunning}", tLogTransInfo);
            return;
        }

        _isMirrorRunning = false;
        // Content is cleared before the process is stopped. The Loaded handler is then dropped in
        // case Loaded never fired.
        Content = null;

        _nativeHost.Loaded -= OnNativeHostLoaded;

        CommonServiceCenter.ApplicationService.StopScreenMirrorProcess(tLogTransInfo);

        // Reverts the ScreenMirror sub view after the mirror process has been stopped.
        CommonServiceCenter.RoomsStateService.RevertRoomsSubView(tLogTransInfo, false, RoomsSubView.ScreenMirror);

        LogInfo("End", tLogTransInfo);
    }


    private void OnMirrorStatusChanged(object sender, TransEntity<ScreenMirrorStatus> e)
    {
        // Status events may arrive on any thread. InvokeAsync queues the work on this control's
        // dispatcher, where Content may be changed.
        Dispatcher.InvokeAsync(() =>
        {
            // The control may have been cleaned up before this queued call runs.
            if (_nativeHost == null)
            {
                return;
            }

            DoMirrorStatusChanged(e);
        });
    }

    private void DoMirrorStatusChanged(TransEntity<ScreenMirrorStatus> e)
    {
        var logTransInfo = new LogTransInfo(e.LogTransInfo);

        LogInfo($"Start,ScreenMirrorStatus={e.Data}", logTransInfo);

        // Every status other than Connected is treated as a request to hide.
        if (ScreenMirrorStatus.Connected == e.Data)
        {
            Show(logTransInfo);
        }
        else
        {
            Hide(logTransInfo);
        }

        LogInfo("End", logTransInfo);
    }

    private void OnNativeHostLoaded(object sender, RoutedEventArgs e)
    {
        var logTransInfo = new LogTransInfo();
        // Detached at once so each Show starts the process at most one time; Show re-attaches it
        // for the next cycle.
        _nativeHost.Loaded -= OnNativeHostLoaded;

        LogInfo("Start", logTransInfo);

        StartScreenMirror(logTransInfo, _nativeHost.Handle);

        LogInfo("End", logTransInfo);
    }

    private void StartScreenMirror(LogTransInfo logTransInfo, nint intPtr)
    {
        var tLogTransInfo = new LogTransInfo(logTransInfo);

        LogInfo("Start", tLogTransInfo);

        // The handle list holds only this host's handle, converted from nint to long.
        var deviceId = WindowManager.Instance.MainMonitorInfo.DeviceId;
        var hwndList = new List<long> { intPtr };
        // 启动镜像进程
        CommonServiceCenter.ApplicationService.StartScreenMirrorProcess(logTransInfo, deviceId, hwndList);

        LogInfo("End", tLogTransInfo);
    }
}
