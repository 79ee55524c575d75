/*
 * Drives the touch home screen's main area, where dial buttons and view-model events place panels
 * into toastContainer through a MutualContainerManager. Event handlers are attached in
 * OnInitialize and detached in OnClean, so those two calls must stay paired. The join-meeting dial
 * and settings panels are built fresh on every open and receive ClearContent as their close
 * callback. The share guide control is created once and reused. ClearContent hides the guide,
 * empties the container and drops the dial and settings references.
 */
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Tracking;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.Touch.ShareGuide;
using RoomsHost.Utils;
using RoomsHost.Utils.Manager;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Touch.Settings;
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.UserControls.HomeContent.TouchControls;

/// <summary>
/// HomeTouchMainContent.xaml 的交互逻辑
/// </summary>
public partial class HomeTouchMainContent : RoomsManagedControl<HomeTouchViewModel>
{
    /// <summary>
    /// 配置用户控件
    /// </summary>
    private JoinMeetingDial? joinMeetingDial;
    /// <summary>
    /// Settings panel currently shown; replaced on every open and reset to null by ClearContent.
    /// </summary>
    private HomeRoomsSettings? homeRoomsSettings;
    /// <summary>
    /// Created on the first share-guide request and kept afterwards; ClearContent only hides it and
    /// never releases the reference.
    /// </summary>
    private TouchShareGuideControl? touchShareGuideControl;
    private MutualContainerManager mutualContainerManager;

    public HomeTouchMainContent()
    {
        InitializeComponent();
        // The manager wraps toastContainer, so it can only be built after InitializeComponent has
        // created that element.
        mutualContainerManager = new MutualContainerManager(toastContainer);
    }

    /// <summary>
    /// OnInitialize
    /// </summary>
    /// <param name="logTransInfo"></param>
    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        // Each subscription added here is removed by UnregisterEvent in OnClean; a second
        // OnInitialize without a matching OnClean would attach every handler twice.
        RegisterEvent();
        touchUpcomingList.Initialize(logTransInfo, ViewModel, DeviceId);
    }

    /// <inheritdoc />
    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Handlers are detached first, so a late view-model event cannot reopen a panel while
        // content is being cleared; base cleanup runs last.
        UnregisterEvent();
        ClearContent();
        mutualContainerManager.ClearContent(logTransInfo);
        touchUpcomingList.Clean(logTransInfo);
        base.OnClean(logTransInfo);
    }

    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        base.OnBindDisplayInfo(logTransInfo, deviceId);
        // Passes the bound device id on to the container manager as well as to the base class.
        mutualContainerManager.BindDisplayInfo(logTransInfo, deviceId);
    }

    private void UnregisterEvent()
    {
        ViewModel.HomeTouchControlPanelController.OnLeaveMeeting -= HomeControlPanelOnLeaveMeeting;
        ViewModel.ViewModelController.OnShowShareGuide -= OnShowShareGuide;
        ViewModel.ViewModelController.OnHideShareGuide -= OnHideShareGuide;
    }

    private void RegisterEvent()
    {
        ViewModel.HomeTouchControlPanelController.OnLeaveMeeting += HomeControlPanelOnLeaveMeeting;
        ViewModel.ViewModelController.OnShowShareGuide += OnShowShareGuide;
        ViewModel.ViewModelController.OnHideShareGuide += OnHideShareGuide;
    }
    private void OnHideShareGuide()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        // Reset the sharing UI and clear the content of the display area.
        mutualContainerManager.ClearContent(logTransInfo);
        LogInfo("End", logTransInfo);
    }
    private void OnShowShareGuide(string? meetingId, string paircode, bool istab, ShareGuideType guideType, string meetingPassword,
        bool isShowHDMITab, bool isShowWirelessly, string wirelessShareCode)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        // The feature flag is read on every call, so a flag change takes effect at the next
        // share-guide request.
        bool enableWirelesslyFfs = CommonServiceCenter.RoomsFeatureFlagService.IsEnableWirelessCastingAirplay.Value;
        LogInfo($"Start,meetingId={meetingId},paircode:{paircode},istab:{istab}," +
                $" guideType:{guideType},meetingPassword:{meetingPassword.SensitiveDesensitization()}," +
                $"isShowHDMITab:{isShowHDMITab}, isShowWirelessly:{isShowWirelessly}," +
                $"wirelessShareCode:{wirelessShareCode},enableWirelesslyFfs:{enableWirelesslyFfs}", logTransInfo);
        // Example: isShowWirelessly true with the flag off becomes false, so the wireless tab is
        // hidden and the early return below cannot fire.
        isShowWirelessly = isShowWirelessly && enableWirelesslyFfs; // ffs控制隐藏无线分享的tab
        // The or-pattern binds inside the is-expression, so this returns only when wireless
        // sharing is allowed and the guide type is AirPlay or one of the three Miracast types;
        // those cases leave the UI untouched.
        if (isShowWirelessly && guideType is ShareGuideType.AirPlay or ShareGuideType.Miracast2D
                or ShareGuideType.MiracastWithGd or ShareGuideType.MiracastWithNc)
        {
            LogWarn($"return wirelessly mode! meetingId={meetingId}, " +
                    $"guideType:{guideType}, isShowWirelessly:{isShowWirelessly}," +
                    $"enableWirelesslyFfs:{enableWirelesslyFfs}", logTransInfo);
            return;
        }
        // The passcode is hidden before the guide is shown; the null-conditional skips this when
        // no view model is set.
        ViewModel?.HidePasscode(logTransInfo);
        // Update and show the share area.
        var brandShareUrl = RoomsApplication.Instance.GetBrandDomainShareUrl();
        // The camera tab is always off here, while the HDMI and wireless tabs follow the filtered
        // flags computed above.
        ShareGuideEventArgs args = new ShareGuideEventArgs(
            guideType.ToUIShareGuideType(),
            meetingId,
            paircode,
            meetingPassword,
            istab,
            wirelessShareCode)
        {
            ShowCameraTab = false,
            ShowHdmiTab = isShowHDMITab,
            ShowWirelesslyTab = isShowWirelessly,
            BrandShareUrl = brandShareUrl
        };
        // HDMI share audio is only set when a controller exists; otherwise the args keep their
        // default value.
        if (ViewModel != null && ViewModel.ViewModelController != null)
        {
            args.EnableHdmiShareAudio = ViewModel.ViewModelController.isEnableShareHDMIAudio();
        }
        DoShowShareGuide(args);
        Log.Instance.Info($"End,ShareGuideArgs:{args}", logTransInfo);
    }
    
    private void DoShowShareGuide(ShareGuideEventArgs args)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Enter! args:{args}", logTransInfo);
        // Lazily created once and reused on every later call.
        if (touchShareGuideControl == null)
        {
            touchShareGuideControl = new TouchShareGuideControl();
        }

        // The control is placed in the container first, then filled with the new args.
        mutualContainerManager.ShowContent(logTransInfo, touchShareGuideControl);
        touchShareGuideControl.ShowShareGuide(args);
        LogInfo("End!", logTransInfo);
    }

    /// <summary>
    /// 开关控制面板处理离开会议的函数
    /// </summary>
    private void HomeControlPanelOnLeaveMeeting(bool leavedByTouch)
    {
        LogInfo($"Start,leavedByTouch={leavedByTouch}");
        // Leaving via touch returns without clearing; only leaves raised from elsewhere reset the
        // displayed content.
        if (leavedByTouch)
        {
            LogInfo("Return");
            return;
        }

        ClearContent();
        LogInfo("End");
    }

    /// <summary>
    /// 拨号盘按键
    /// </summary>
    private void DialButton_DeviceClick(object sender, InputDeviceEventArgs e)
    {
        // Stays empty when the source's Tag is not a string, and an empty key matches no case
        // below, so only the log lines run.
        string callBackKey = string.Empty;
        // 获取button按钮返回的字符
        if (((FrameworkElement)e.Source).Tag is string keyStr)
        {
            callBackKey = keyStr;
        }

        LogInfo($"Start,Key={callBackKey}");

        // Keys not listed here are ignored apart from logging.
        switch (callBackKey)
        {
            case "MeetNow":
                DataTracking.HomeView.TapMeetingNow();
                ViewModel.HomeTouchControlPanelController.createMeeting();
                break;
            case "JoinWithId":
                DataTracking.HomeView.TapJoin();
                ShowJoinMeetingDial();
                break;
            case "Settings":
                ShowJHomeRoomsSettings();
                break;
            case "Share":
                ViewModel.HomeTouchControlPanelController.startLocalShare();
                break;
            case "CancelAlert":
                ViewModel.HomeTouchControlPanelController.cancelLocalShare();
                break;
        }

        LogInfo($"End,Key={callBackKey}");
    }

    private void ShowJoinMeetingDial()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        // Any earlier dial reference is dropped and replaced by a new instance, which closes
        // itself through ClearContent.
        if (joinMeetingDial != null)
        {
            joinMeetingDial = null;
        }
        joinMeetingDial = new JoinMeetingDial(ViewModel.HomeTouchControlPanelController, ClearContent);
        mutualContainerManager.ShowContent(logTransInfo, joinMeetingDial);
        LogInfo("End", logTransInfo);
    }
    private void ShowJHomeRoomsSettings()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        if (homeRoomsSettings != null)
        {
            homeRoomsSettings = null;
        }
        // Like the dial, the settings panel is rebuilt on each open and closes itself through
        // ClearContent.
        homeRoomsSettings = new HomeRoomsSettings(ClearContent);
        mutualContainerManager.ShowContent(logTransInfo, homeRoomsSettings);
        LogInfo("End", logTransInfo);
    }

    private void ClearContent()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        // Before the first share guide is created there is nothing to hide, so the
        // null-conditional skips the call.
        touchShareGuideControl?.HideShareGuide(logTransInfo);
        mutualContainerManager.ClearContent(logTransInfo);

        // 资源清理
        homeRoomsSettings = null;
        // Dial and settings are released so the next open builds them fresh; the share guide
        // control is kept for reuse.
        joinMeetingDial = null;
        LogInfo("End", logTransInfo);
    }
}
