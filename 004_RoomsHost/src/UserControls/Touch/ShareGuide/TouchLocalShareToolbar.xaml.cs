/*
 * Runs the touch toolbar shown during a local share. Its buttons either convert the share into a
 * meeting or stop it. Its panel hides itself after ten seconds of being visible, leaving an arrow
 * that brings it back. A view model created with the control is wired up in OnInitialize, then
 * unhooked, cleaned, disposed and dropped in OnClean. The view model reports network status, which
 * opens or closes one no-internet dialog, and stop-sharing failures, each of which shows its own
 * error dialog. One DispatcherTimer, started and stopped by the panel's visibility, drives the
 * auto-hide.
 */
using DranoNex.ViewModels;
using RoomsHost.Common;
using RoomsHost.Common.Helpers;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.UserControls.Dialog;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Toolbar;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using static DranoNex.ITsLocalShareControlPanelViewModel;

namespace RoomsHost.UserControls.Touch.ShareGuide;

/// <summary>
/// TouchLocalShareToolbar.xaml 的交互逻辑
/// </summary>
public partial class TouchLocalShareToolbar : RoomsUserControl
{
    /// <summary>
    /// Created with the control and set to null in OnClean, so the later ?. calls on it do nothing
    /// after cleanup.
    /// </summary>
    private TsLocalShareControlPanelViewModel? _tsLocalShareControlViewModel = new TsLocalShareControlPanelViewModel();
    /// <summary>
    /// Holds the no-internet dialog while this class keeps it. Null means there is nothing for
    /// CloseNoInternetDialog to close.
    /// </summary>
    private IMessageDialog? noInternetDialog;
    private DispatcherTimer dispatcherTimer = new DispatcherTimer();
    public TouchLocalShareToolbar()
    {
        InitializeComponent();

        dispatcherTimer.Tick += DispatcherTimer_Tick;

        // The control starts with the panel shown and the arrow hidden; the timer later swaps
        // them.
        localSharedArrow.ShowControl = false;
    }

    protected override void OnInitialize(Utils.Logger.LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        _tsLocalShareControlViewModel.OnNetworkConnectedStatusUpdated += LocalShareControlViewModel_OnNetworkConnectedStatusUpdated;
        _tsLocalShareControlViewModel.OnShowStopScreenSharingError += LocalShareControlViewModel_OnShowStopScreenSharingError;
        _tsLocalShareControlViewModel?.Init();
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        if (_tsLocalShareControlViewModel != null)
        {
            _tsLocalShareControlViewModel.OnNetworkConnectedStatusUpdated -= LocalShareControlViewModel_OnNetworkConnectedStatusUpdated;
            _tsLocalShareControlViewModel.OnShowStopScreenSharingError -= LocalShareControlViewModel_OnShowStopScreenSharingError;
        }
        _tsLocalShareControlViewModel?.Clean();
        _tsLocalShareControlViewModel?.Dispose();
        _tsLocalShareControlViewModel = null;
        dispatcherTimer.Tick -= DispatcherTimer_Tick;
        CloseNoInternetDialog();
    }

    private void Button_DeviceClick(object sender, InputDeviceEventArgs e)
    {
        // Buttons identify themselves through a string Tag. A missing or non-string Tag leaves the
        // key empty, so only the timer stop and the two log lines run.
        var clickKey = string.Empty;
        if (e.Source is FrameworkElement frameworkElementtem &&
            frameworkElementtem.Tag is string key)
        {
            clickKey = key;
        }
        // Any press cancels the pending auto-hide. The panel then stays up until its visibility
        // changes again and restarts the timer.
        dispatcherTimer.Stop();
        Log.Instance.Info($"{base.KeyWord},ImageWithTextButton,Key={clickKey},Start");
        switch (clickKey)
        {
            case "ConvertToMeeting":
                _tsLocalShareControlViewModel?.convertToMeetingFromLocalShare();
                DataTracking.LocalShare.ConvertToMeeting();
                RoomsToolbar.Instance?.LeavePresentationMode();
                // Collapsing the whole toolbar also makes the panel report not visible, which
                // stops the timer through ToolbarPanel_IsVisibleChanged.
                this.Visibility = Visibility.Collapsed;
                break;
            case "StopSharing":
                _tsLocalShareControlViewModel?.stopShare();
                DataTracking.LocalShare.StopSharing();
                break;
            default:
                break;
        }
        Log.Instance.Info($"{base.KeyWord},ImageWithTextButton,Key={clickKey},End");
    }

    private void DispatcherTimer_Tick(object? sender, EventArgs e)
    {
        // Runs once the panel has been visible for ten seconds. Collapsing it raises
        // IsVisibleChanged with false, which stops the timer, so it does not keep ticking.
        toolbarPanel.Visibility = Visibility.Collapsed;
        localSharedArrow.ShowControl = true;
    }

    private void localSharedArrowClick()
    {
        localSharedArrow.ShowControl = false;
        toolbarPanel.Visibility = Visibility.Visible;
    }

    private void ToolbarPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is bool visible)
        {
            if (visible)
            {
                // Each time the panel appears, the ten-second countdown starts again from zero,
                // including after the arrow brings it back.
                dispatcherTimer.Interval = TimeSpan.FromSeconds(10);
                dispatcherTimer.Start();
            }
            else
            {
                dispatcherTimer.Stop();
            }
        }
    }

    private void localSharedArrow_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        localSharedArrowClick();
    }

    private void localSharedArrow_PreviewTouchUp(object sender, TouchEventArgs e)
    {
        localSharedArrowClick();
    }

    private void LocalShareControlViewModel_OnShowStopScreenSharingError()
    {
        Log.Instance.Info($"{base.KeyWord ?? ""}");
        // Every error builds a fresh dialog of its own, kept apart from the no-internet dialog.
        var stopSharingErrorDialog = DialogUtil.GetSimpleDialog(I18NKeys.TouchLocalShareErrorTitle.GetLocalizationString(),
                    I18NKeys.TouchLocalShareServerErrorText.GetLocalizationString());
        stopSharingErrorDialog.ShowDialog();
    }

    private void LocalShareControlViewModel_OnNetworkConnectedStatusUpdated(bool status)
    {
        Log.Instance.Info($"{base.KeyWord},OnNetworkConnectedStatusUpdated,status={status}");
        // False opens the dialog; true closes it if one is held.
        if (status == false)
        {
            ShowNoInternetDialog();
        }
        else
        {
            CloseNoInternetDialog();
        }
    }

    private void ShowNoInternetDialog()
    {
        Log.Instance.Info($"{base.KeyWord},Start");
        // The ??= operator reuses a dialog still held from an earlier call instead of building a
        // second one.
        noInternetDialog ??= DialogUtil.GetSimpleDialog(I18NKeys.NoInternetConnection.GetLocalizationString(),
                    I18NKeys.NoInternetConnectionMessage.GetLocalizationString());

        noInternetDialog.ShowDialog();
        // Cleared once ShowDialog returns, so the next disconnect builds a fresh dialog and
        // CloseNoInternetDialog finds nothing to close.
        noInternetDialog = null;
        Log.Instance.Info($"{base.KeyWord},End");
    }

    private void CloseNoInternetDialog()
    {
        Log.Instance.Info($"{base.KeyWord},Start");
        // A second call finds the field null and only logs Return.
        if (noInternetDialog != null)
        {
            noInternetDialog.Close();
            noInternetDialog = null;
            Log.Instance.Info($"{base.KeyWord},End");
        }
        else
        {
            Log.Instance.Info($"{base.KeyWord},Return");
        }
    }
}
