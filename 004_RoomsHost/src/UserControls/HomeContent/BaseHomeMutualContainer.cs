/*
 * Chooses which single child control fills a meeting-scene home page and swaps it as network,
 * force-upgrade, layout-mode and webinar-error state changes. Handlers on the view-model
 * controller, the upgrade service and the rooms event manager update private flags and then call
 * UpdateContent. UpdateContent runs CalcTargetContent to pick a control by a fixed priority, then
 * ChangeContent to install it, clean the previous one and record it in NowContentControl. Controls
 * are created once per type name and reused from a cache. Subclasses supply the concrete banner,
 * empty and meeting-info types and say whether layout mode and force upgrade are supported;
 * OnInitialize subscribes and OnClean unsubscribes.
 */
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.Service;
using RoomsHost.Tracking;
using RoomsHost.UserControls.Home;
using RoomsHost.UserControls.HomeContent.ContentControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using System.Collections.Generic;

namespace RoomsHost.UserControls.HomeContent;

/// <summary>
/// 参会场景下Home页面相同内容显示的容器控件；
/// <br/>
/// 控件完全由Host控制，无需固定的数据绑定；
/// </summary>
internal abstract class BaseHomeMutualContainer<
    TViewModel,
    THomeUnavailableBannerType,
    THomeForceUpgradeBannerType,
    THomeContentEmptyType,
    THomeMeetingInfoType> : RoomsManagedControl<TViewModel>
    where TViewModel : HomeBaseViewModel
    where THomeUnavailableBannerType : RoomsUserControl, new()
    where THomeForceUpgradeBannerType : RoomsUserControl, new()
    where THomeContentEmptyType : RoomsUserControl, new()
    where THomeMeetingInfoType : RoomsManagedControl<TViewModel>, new()
{
    #region Initial

    /// <summary>
    /// Seeded from global state when the instance is constructed, so the first UpdateContent
    /// reflects current conditions before any change event arrives.
    /// </summary>
    private bool _isNetworkAvailable = RoomsApplication.Instance.IsNetworkAvailable;
    private bool _isShowForceUpgrade = ServiceCenter.UpgradeService.IsShowForceUpgrade;
    /// <summary>
    /// Unlike the other flags, no handler here updates this one, so it keeps the value read at
    /// construction.
    /// </summary>
    private bool _isDigitalSignageOnlyRoom = CommonServiceCenter.ApplicationService.IsDigitalSignageOnlyRoom;

    /// <summary>
    /// Keyed by the unqualified type name from typeof(TControl).Name. Nothing here removes entries,
    /// so a replaced control stays cached after Clean and the same instance is handed out again.
    /// </summary>
    private readonly Dictionary<string, RoomsUserControl> _contentControlsCache = new Dictionary<string, RoomsUserControl>();

    /// <summary>
    /// Changed only by OnEnterView and OnLeaveView, which are subscribed only when
    /// IsSupportMultipleDisplaysIndicator is true; otherwise it stays false.
    /// </summary>
    private bool _isShowLayoutModeSettings;
    /// <summary>
    /// None means no error page is wanted; OnWebinarError sets it and OnLeaveMeetingErrorPage
    /// resets it.
    /// </summary>
    private EHomeviewWebinarError _eHomeviewWebinarError = EHomeviewWebinarError.None;

    /// <summary>
    /// 参考<see cref="HomeBaseViewModel.IsSupportMultipleDisplaysIndicator"/>说明；
    /// 不是所有的会议场景都支持布局模式显示器切换，如：Room；
    /// </summary>
    public abstract bool IsSupportMultipleDisplaysIndicator { get; }

    /// <summary>
    /// 参考<see cref="HomeBaseViewModel.IsSupportShowForceUpgrade"/>；
    /// 不是所有的会议场景都支持显示强制升级；如：Group；
    /// </summary>
    public abstract bool IsSupportShowForceUpgrade { get; }

    /// <summary>
    /// Removing a handler that was never added, such as OnEnterView when layout mode is
    /// unsupported, does nothing for C# events. The current child is cleaned before Content is
    /// cleared so that, if it was LayoutModeSettings, the room basic info is made visible again.
    /// </summary>
    protected override void OnClean(LogTransInfo logTransInfo)
    {
        RoomsEventManager.RemoveHandler(this);

        ServiceCenter.UpgradeService.OnShowForceUpgradeStatusChanged -= OnShowForceUpgradeStatusChanged;

        ViewModel.ViewModelController.OnNetworkAvailableChanged -= OnNetworkAvailableChanged;
        ViewModel.ViewModelController.OnEnterView -= OnEnterView;
        ViewModel.ViewModelController.OnLeaveView -= OnLeaveView;
        ViewModel.ViewModelController.OnWebinarError -= OnWebinarError;
        ViewModel.ViewModelController.OnLeaveMeetingErrorPage -= OnLeaveMeetingErrorPage;

        CleanNowContentControl(logTransInfo);
        Content = null;

        base.OnClean(logTransInfo);
    }

    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        base.OnBindDisplayInfo(logTransInfo, deviceId);

        // Only the visible child is rebound here; hidden cached controls keep the device id bound
        // when GetRoomsManagedControl created them.
        if (Content is RoomsUserControl uc)
        {
            uc.BindDisplayInfo(logTransInfo, deviceId); // Propagate BindDisplayInfo event
        }
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        ViewModel.ViewModelController.OnNetworkAvailableChanged += OnNetworkAvailableChanged;
        // Layout-mode enter and leave events are wired only for containers that support the
        // display indicator.
        if (IsSupportMultipleDisplaysIndicator)
        {
            ViewModel.ViewModelController.OnEnterView += OnEnterView;
            ViewModel.ViewModelController.OnLeaveView += OnLeaveView;
        }

        ViewModel.ViewModelController.OnWebinarError += OnWebinarError;
        ViewModel.ViewModelController.OnLeaveMeetingErrorPage += OnLeaveMeetingErrorPage;

        ServiceCenter.UpgradeService.OnShowForceUpgradeStatusChanged += OnShowForceUpgradeStatusChanged;
        // Webinar errors can also arrive as a rooms event; OnRoomsEventWebinarError routes them to
        // the same two handlers as the controller events.
        RoomsEventManager.AddHandler(this, RoomsEventType.OnHomeviewWebinarError, OnRoomsEventWebinarError);
    }

    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);

        ViewModel.ViewModelController.getCardViewEvent();

        // The first content is chosen only once the view has loaded, not during OnInitialize.
        UpdateContent(logTransInfo);
    }

    #endregion Initial

    #region Event

    private void OnNetworkAvailableChanged(bool available)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"available={available},Start", logTransInfo);

        _isNetworkAvailable = available;
        UpdateContent(logTransInfo);

        LogInfo($"End", logTransInfo);
    }

    private void OnEnterView()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Start", logTransInfo);

        _isShowLayoutModeSettings = true;
        // The display indicator service is updated before the content so both reflect the same
        // flag value.
        ServiceCenter.DisplayIndicatorService.UpdateDisplayIndicator(logTransInfo, _isShowLayoutModeSettings);
        UpdateContent(logTransInfo);

        LogInfo($"End", logTransInfo);
    }

    private void OnLeaveView()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Start", logTransInfo);

        _isShowLayoutModeSettings = false;
        ServiceCenter.DisplayIndicatorService.UpdateDisplayIndicator(logTransInfo, _isShowLayoutModeSettings);
        UpdateContent(logTransInfo);

        LogInfo($"End", logTransInfo);
    }

    private void OnWebinarError(EHomeviewWebinarError errorCode)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"errorCode={errorCode},Start", logTransInfo);

        // An error that converts to None is ignored completely: the stored error, the loading
        // indicator and the content are left unchanged. The stored value is the raw errorCode, not
        // the converted one.
        if (WebinarErrorPageView.ConvertEHomeviewWebinarError(errorCode) == EHomeviewWebinarError.None)
        {
            LogInfo($"Converted webinar error is None,so return directly", logTransInfo);
            return;
        }

        _eHomeviewWebinarError = errorCode;
        // Publishes the hide-loading event for this device before the error page is chosen.
        HideWebinarLoading();
        UpdateContent(logTransInfo);

        LogInfo($"End", logTransInfo);
    }

    private void OnLeaveMeetingErrorPage()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Start", logTransInfo);

        _eHomeviewWebinarError = EHomeviewWebinarError.None;
        UpdateContent(logTransInfo);

        LogInfo($"End", logTransInfo);
    }

    private void OnShowForceUpgradeStatusChanged(object sender, TransEntity<bool> e)
    {
        // Continues the log trace carried by the upgrade service's event.
        LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
        bool showForceUpgrade = e.Data;
        LogInfo($"Start,showForceUpgrade={showForceUpgrade}", logTransInfo);

        _isShowForceUpgrade = showForceUpgrade;
        UpdateContent(logTransInfo);

        LogInfo($"End,showForceUpgrade={showForceUpgrade}", logTransInfo);
    }

    private void OnRoomsEventWebinarError(object sender, RoomsEvent e)
    {
        if (e is null)
        {
            LogWarn($"Return,e is null");
            return;
        }

        LogInfo($"Start,e:{e}");

        // Only an event with exactly one argument of type WebinarErrorEventArgs counts as an
        // error; null arguments, zero arguments or more than one argument are all treated as
        // leaving the error page, which clears the stored error.
        if (e.Arguments is not null
            && e.Arguments.Length == 1
            && e.Arguments[0] is WebinarErrorEventArgs argsWebinarError)
        {
            OnWebinarError(argsWebinarError.WebinarError);
        }
        else
        {
            OnLeaveMeetingErrorPage();
        }

        LogInfo($"End,e:{e}");
    }
    #endregion Event

    #region Content

    /// <summary>
    /// Null before the first UpdateContent and after CleanNowContentControl; otherwise it is the
    /// control currently assigned to Content.
    /// </summary>
    public RoomsUserControl NowContentControl { get; private set; }

    /// <summary>
    /// 将给定的日志传递信息<paramref name="logTransInfo"/>克隆，用以更新Content内容；
    /// 在此过程将会自动释放<see cref="NowContentControl"/>，换为目标Content；
    /// </summary>
    /// <param name="logTransInfo">Log传递的信息，将会被克隆</param>
    public void UpdateContent(LogTransInfo logTransInfo)
    {
        LogTransInfo clonedLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start", clonedLogTransInfo);

        RoomsUserControl targetContentControl = CalcTargetContent(clonedLogTransInfo);
        ChangeContent(clonedLogTransInfo, targetContentControl);

        LogInfo($"End", clonedLogTransInfo);
    }

    /// <summary>
    /// 计算目标Content控件，不指定则直接使用对应的；
    /// </summary>
    /// <param name="logTransInfo">Log传递的信息；</param>
    private RoomsUserControl CalcTargetContent(LogTransInfo logTransInfo)
    {
        LogTransInfo clonedLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start", clonedLogTransInfo);

        RoomsUserControl targetContentControl = null;
        bool isShowHomeviewWebinarError = _eHomeviewWebinarError != EHomeviewWebinarError.None;

        // Reset on every calculation, so even if a later upgrade event sets the flag again, the
        // force-upgrade banner can never be chosen in a container that does not support it.
        if (!IsSupportShowForceUpgrade)
        {
            // 未启用强制升级：该容器不包含强制更新的显示；
            _isShowForceUpgrade = false;
            LogInfo($"Hook,IsSupportShowForceUpgrade={IsSupportShowForceUpgrade},So _isShowForceUpgrade = false", clonedLogTransInfo);
        }

        // Priority is network unavailable, then force upgrade, then signage-only room, then layout
        // mode, then webinar error, then meeting info. Example: network down with a webinar error
        // stored gives the unavailable banner; the error is kept and its page appears once the
        // network returns, if no higher flag is set.
        if (!_isNetworkAvailable)
        {
            targetContentControl = GetRoomsManagedControl<THomeUnavailableBannerType>(clonedLogTransInfo);
        }
        else if (_isShowForceUpgrade)
        {
            targetContentControl = GetRoomsManagedControl<THomeForceUpgradeBannerType>(clonedLogTransInfo);
        }
        else if (_isDigitalSignageOnlyRoom)
        {
            targetContentControl = GetRoomsManagedControl<THomeContentEmptyType>(clonedLogTransInfo);
        }
        else if (_isShowLayoutModeSettings)
        {
            targetContentControl = GetRoomsManagedControl<LayoutModeSettings>(clonedLogTransInfo);
        }
        else if (isShowHomeviewWebinarError)
        {
            targetContentControl = GetRoomsManagedControl<WebinarErrorPageView>(clonedLogTransInfo);
        }
        else
        {
            targetContentControl = GetRoomsManagedControl<THomeMeetingInfoType>(clonedLogTransInfo);
        }

        // Every branch assigns a control, so KeyWord is read from a non-null value.
        LogInfo($"TargetContent={targetContentControl.KeyWord}," +
            $"isNetworkAvailable={_isNetworkAvailable}," +
            $"isShowForceUpgrade={_isShowForceUpgrade}," +
            $"isDigitalSignageOnlyRoom={_isDigitalSignageOnlyRoom}," +
            $"isShowLayoutModeSettings={_isShowLayoutModeSettings}," +
            $"isShowHomeviewWebinarError={isShowHomeviewWebinarError}," +
            $"EHomeviewWebinarError={_eHomeviewWebinarError}," +
            $"End", clonedLogTransInfo);

        return targetContentControl;
    }

    private void ChangeContent(LogTransInfo logTransInfo, RoomsUserControl targetContentControl)
    {
        LogTransInfo clonedLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start,targetContentControl={targetContentControl.KeyWord},NowContentControl={NowContentControl?.KeyWord ?? "Null"}", clonedLogTransInfo);

        // 当前Content控件为null，或者Content控件与目标控件不同；替换Content控件
        if (targetContentControl != NowContentControl)
        {
            if (targetContentControl is LayoutModeSettings layoutModeSettings)
            {
                // LayoutModeSettings gets only the device id and the meeting-info type gets the
                // view model too; the banner, empty and error controls are not initialized here.
                layoutModeSettings.Initialize(clonedLogTransInfo, DeviceId);

                // Room basic info stays hidden while layout-mode settings are shown;
                // CleanNowContentControl turns it back on when that control is replaced.
                ViewModel.IsRoomBasicInfoVisible = false;
            }

            if (targetContentControl is THomeMeetingInfoType roomsManagedContentControl)
            {
                roomsManagedContentControl.Initialize(clonedLogTransInfo, ViewModel, DeviceId);
            }

            // The new control is assigned before the old one is cleaned; NowContentControl still
            // points to the old control at this point, which is what CleanNowContentControl acts
            // on.
            Content = targetContentControl;
            // Tracking fires only when the chosen control is a HomeForceUpgradeBanner and only on
            // a switch to it, not on repeated updates while it is already shown.
            if (Content is HomeForceUpgradeBanner)
            {
                EForceUpgradeReason forceUpgradeReason = ServiceCenter.UpgradeService.HostForceUpgradeReason;
                DataTracking.HomeView.ShowForceUpgradeScreen(forceUpgradeReason);
            }

            CleanNowContentControl(clonedLogTransInfo);
        }

        // 更新具体控件的属性；
        UpdateSpecialControl(targetContentControl);

        // Must come after cleaning, because CleanNowContentControl sets NowContentControl to null.
        NowContentControl = targetContentControl;

        LogInfo($"End,NowContentControl={NowContentControl.KeyWord}", clonedLogTransInfo);
    }

    private void UpdateSpecialControl(RoomsUserControl targetContentControl)
    {
        if (targetContentControl is WebinarErrorPageView webinarError)
        {
            // Pushes the stored raw error code on every update, including when the page is already
            // showing.
            webinarError.WebinarError = _eHomeviewWebinarError;
            LogInfo($"WebinarErrorPageView,WebinarError={_eHomeviewWebinarError}");
        }
    }

    private void CleanNowContentControl(LogTransInfo logTransInfo)
    {
        LogTransInfo clonedLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start,NowContentControl={NowContentControl?.KeyWord ?? "Null"}", clonedLogTransInfo);

        if (NowContentControl is not null)
        {
            // 设置布局模式内部逻辑，现在的Content控件为LayoutModeSettings控件；将恢复RoomBasicInfo显示；
            if (NowContentControl is LayoutModeSettings layoutModeSettings)
            {
                ViewModel.IsRoomBasicInfoVisible = true;

                LogInfo($"Set {layoutModeSettings.KeyWord} IsRoomBasicInfoVisible={ViewModel.IsRoomBasicInfoVisible}", clonedLogTransInfo);
            }

            // Clean is called on the cached instance, which stays in the cache and may later be
            // shown and initialized again.
            NowContentControl.Clean(clonedLogTransInfo);
            NowContentControl = null;
        }

        LogInfo($"End", clonedLogTransInfo);
    }

    /// <summary>
    /// 获取<see cref="RoomsUserControl"/>类型的对象实例，具体类型由泛型控制；
    /// 内部实现了Content的缓存池机制；
    /// </summary>
    /// <typeparam name="TControl">实例的类型</typeparam>
    /// <param name="logTransInfo">用以日志打印的传递信息</param>
    /// <returns>返回<see cref="RoomsUserControl"/>类型实例</returns>
    private RoomsUserControl GetRoomsManagedControl<TControl>(LogTransInfo logTransInfo) where TControl : RoomsUserControl, new()
    {
        LogTransInfo clonedLogTransInfo = new LogTransInfo(logTransInfo);
        string contentType = typeof(TControl).Name;
        LogInfo($"Start,ContentType={contentType}", clonedLogTransInfo);

        // A type not yet cached is created with new() and bound once to the current DeviceId; a
        // failed TryAdd is only logged and the indexer then returns whatever entry the key already
        // holds.
        if (!_contentControlsCache.ContainsKey(contentType))
        {
            var contentControl = new TControl();
            contentControl.BindDisplayInfo(logTransInfo, DeviceId);

            if (!_contentControlsCache.TryAdd(contentType, contentControl))
            {
                LogInfo($"Failed to add content control for {contentType} to cache.", clonedLogTransInfo);
            }
        }

        RoomsUserControl RoomsUserControl = _contentControlsCache[contentType];
        LogInfo($"End,ContentType={contentType},ManagedControl={RoomsUserControl.KeyWord}", clonedLogTransInfo);

        return RoomsUserControl;
    }

    private void HideWebinarLoading()
    {
        LogInfo($"Start", nameof(HideWebinarLoading));

        // Published as a window event tagged with this container's DeviceId.
        RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.OnHideHomeviewWebinarLoading, DeviceId));

        LogInfo($"End", nameof(HideWebinarLoading));
    }
    #endregion
}
