/*
 * Hosts the meeting area of a room window and switches its single navigator content among the
 * pairing, room selection, home, in-meeting, webinar attendee, SIP and empty views. Events from
 * RoomsEventManager arrive at RoomsEventHandler, which drops window events meant for other
 * monitors and then calls one of the OnShow methods. Each OnShow method passes a target view and
 * background show or hide callbacks to the private Navigate. Navigate keeps the current view in a
 * field, ignores a request for the view already shown, toggles the watermark and IP-address
 * overlay, builds the desktop or touch variant of the target and hands it to the navigator.
 * Pairing and room selection appear only on the primary window; other windows get the empty view
 * instead.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.DeBrandedApp;
using RoomsHost.Utils.Loading;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Windows;
using RoomsHost.ViewModels;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Meeting;
using RoomsHost.Views.Sip;
using RoomsHost.Views.Touch.Home;
using RoomsHost.Views.WebinarAttendee;
using System;
using System.Collections.Immutable;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Meeting.xaml 的交互逻辑
    /// </summary>
    public partial class Meeting : RoomsViewLifecycle<SplashViewModel>
    {
        /// <summary>
        /// Current view, compared by Navigate to skip repeated requests. It starts as a loading
        /// value that no OnShow method targets, so the first real navigation always goes through.
        /// </summary>
        private MeetingView meetingView = MeetingView.NewMeetingLoadingPrepare;

        public Meeting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is registered before the splash view model starts on first load, so the
        /// first screen it asks for is not missed.
        /// </summary>
        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            RoomsEventManager.AddHandler(this, new[]
            {
                RoomsEventType.NavigateToHome, RoomsEventType.NavigateToPair,
                RoomsEventType.NavigateToSelectRoom, RoomsEventType.NavigateToRecoverMeeting,
                RoomsEventType.MainPageHostMeetingCameraClick, RoomsEventType.MainPageCreateCallClick,
                RoomsEventType.MainPageJoinMeetingClick, RoomsEventType.MainPageShareToRoomClick,
                RoomsEventType.SettingsViewShareToRoomClick, RoomsEventType.LogoutBtnClick,
                RoomsEventType.ForceLogout, RoomsEventType.InMeetingSelectAvatarByDisplayIndex,
                RoomsEventType.JoinMeeting, RoomsEventType.LoadingComplete,
                RoomsEventType.NativeWebinarAttendeeForm, RoomsEventType.NavigateSipMeeting,
                RoomsEventType.WebinarAttendee_BackgroundDisplay, RoomsEventType.AdmitToWaitingRoom,
            }, RoomsEventHandler);
            // The IP-address overlay is set up with the same trace info, and OnClean tears it down
            // again.
            meetingIpAddress.Initialize(logTransInfo);
        }

        /// <summary>
        /// Only forwards to the base; no extra work happens on first load.
        /// </summary>
        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
        }
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // The handler is removed first, so no event can start a navigation while the overlay
            // and the navigator content are being torn down.
            RoomsEventManager.RemoveHandler(this, nameof(OnClean));
            meetingIpAddress.Clean(logTransInfo);
            Navigator.RemoveContent(logTransInfo);
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// 设置显示内容
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="deviceId"></param>
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            LogInfo($"Start,deviceId={deviceId}");
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // The navigator is rebound to the new device before the view is chosen, because the
            // choice below depends on whether this device is the primary window.
            Navigator.BindDisplayInfo(logTransInfo, deviceId);
            // Re-applies the window rule for pairing and room selection after a display change. On
            // the primary window the matching OnShow method runs again. On any other window both
            // views are swapped for the empty view. Views other than these two are left unchanged.
            if (WindowManager.Instance.IsPrimaryWindow(deviceId))
            {
                switch (meetingView)
                {
                    case MeetingView.PairCode:
                        OnShowPairUI(logTransInfo);
                        break;
                    case MeetingView.SelectRoom:
                        OnShowSelectRoomUI(logTransInfo);
                        break;
                }
            }
            else
            {
                switch (meetingView)
                {
                    case MeetingView.PairCode:
                    case MeetingView.SelectRoom:
                        OnShowNoneUI(logTransInfo);
                        break;
                }
            }
            LogInfo("End");
        }

        /// <summary>
        /// 显示主界面
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void OnShowHomeUI(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new(logTransInfo);
            LogInfo("Start", transToken);
            // The background is shown before the switch. The after-action frees the temporary
            // render items of the video layer at this DisplayIndex, and the null-conditional calls
            // skip it when the layer or its pool is missing.
            Navigate(transToken, MeetingView.Home, ShowBackground, () => WindowManager.Instance.GetVideoViewLayerByIndex(DisplayIndex)?.RenderPool?.ExecuteFreeTemporaryItems(transToken));
            LogInfo("End");
        }

        /// <summary>
        /// 显示配对码界面
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void OnShowPairUI(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new(logTransInfo);
            // Only the primary window may show the pairing code; a secondary window is sent to the
            // empty view, which shows the watermark and IP address instead.
            var targetMeetingView = IsPrimaryWindow ?  MeetingView.PairCode : MeetingView.None;
            LogInfo($"Start,IsPrimaryWindow={IsPrimaryWindow},Targett={targetMeetingView}", transToken);
            // No before-action is passed, so the background is shown only after the navigator has
            // the new content.
            Navigate(transToken, targetMeetingView, null, ShowBackground);
            LogInfo("End", transToken);
        }

        /// <summary>
        /// 显示选择房间界面
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void OnShowSelectRoomUI(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new(logTransInfo);
            // Same window rule as pairing: room selection is shown only on the primary window, and
            // other windows fall back to the empty view.
            var targetMeetingView = IsPrimaryWindow ? MeetingView.SelectRoom : MeetingView.None;
                
            LogInfo($"Start,IsPrimaryWindow={IsPrimaryWindow},Target={targetMeetingView}", transToken);
            Navigate(transToken, targetMeetingView, null, ShowBackground);
            LogInfo("End", transToken);
        }

        /// <summary>
        /// 显示会议中界面
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="meetingId"></param>
        public void OnShowInMeetingUI(LogTransInfo logTransInfo, string meetingId)
        {
            LogTransInfo transToken = new(logTransInfo);
            // The meeting id is masked in the log. It is stored on the application singleton
            // before navigating, and an empty id is passed through as is, as the
            // AdmitToWaitingRoom case does.
            LogInfo($"Start,meetingId={meetingId.SensitiveDesensitization()}", transToken);
            RoomsApplication.Instance.MeetingId = meetingId;
            // In-meeting content hides the background after the switch, while views that keep the
            // background show it.
            Navigate(transToken, MeetingView.InMeeting, null, HideBackground);
            LogInfo("End", transToken);
        }

        /// <summary>
        /// 显示恢复会议中界面
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void OnShowRecoverMeetingUi(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new(logTransInfo);
            LogInfo("Start", transToken);

            // The as cast yields null when the current content is not a RoomsUserControlBase, and
            // the unregister step is then skipped.
            var vm = Navigator.ContentControl as RoomsUserControlBase;
            if (vm != null)
            {
                RoomsApplication.Instance.UnRegisterDisplayModeChanged(vm);
            }

            // Unlike OnShowInMeetingUI, this path leaves the stored meeting id untouched. It only
            // resyncs touch mode before moving to the in-meeting view.
            RoomsApplication.Instance.SyncTouchMode("RecoverMeeting");
            Navigate(transToken, MeetingView.InMeeting, null, HideBackground);
            LogInfo("End", transToken);
        }

        /// <summary>
        /// 显示空界面
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void OnShowNoneUI(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new(logTransInfo);
            LogInfo("Start", transToken);
            // The background is shown before the switch, and nothing runs afterwards.
            Navigate(transToken, MeetingView.None, ShowBackground, null);
            LogInfo("End", transToken);
        }


        /// <summary>
        /// 显示网络研讨会参会者界面
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void OnShowNativeWebinarAttendeeUI(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new(logTransInfo);
            LogInfo("Start", transToken);
            // The webinar view receives ShowBackground and HideBackground itself in Navigate, so
            // it can switch the background again after this initial hide.
            Navigate(transToken, MeetingView.NativeWebinarAttendee, null, HideBackground);
            LogInfo("End", transToken);
        }

        /// <summary>
        /// 显示Sip会议界面
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void OnShowSipMeetingUI(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new(logTransInfo);
            LogInfo("Start", transToken);
            Navigate(transToken, MeetingView.SipMeeting, null, HideBackground);
            LogInfo("End", transToken);
        }

        /// <summary>
        /// Both background helpers are passed around as callbacks by the OnShow methods and by the
        /// webinar view.
        /// </summary>
        private void ShowBackground()
        {
            LogInfo(string.Empty);
            background.Visibility = Visibility.Visible;
        }

        private void HideBackground()
        {
            LogInfo(string.Empty);
            // Collapsed takes the background out of layout entirely, rather than only making it
            // invisible.
            background.Visibility = Visibility.Collapsed;
        }

        private void Navigate(LogTransInfo logTransInfo, MeetingView meetingView,
            Action beforeNavigateAction, Action afterNavigateAction, params object[] args)
        {
            LogTransInfo transToken = new(logTransInfo);
            LogInfo($"Start,Navigate start with meetingView:{meetingView}", transToken);

            // 修改当前配置品牌
            BrandAppUtil.Instance.LoadBrandInfoByMeetingView(transToken, meetingView);

            var oldMeetingView = this.meetingView;
            // Requests for the view already shown stop here, so neither action runs and the
            // navigator keeps its content.
            if (this.meetingView == meetingView)
            {
                LogWarn($"Return,meetingViewType is the same: {meetingView}", transToken);
                return;
            }
            // The field is updated before the new element is built, so the view counts as current
            // even though the content is set asynchronously.
            this.meetingView = meetingView;
            LogInfo($"[Navigate SetContent old meetingView:{oldMeetingView},new meetingView:{this.meetingView}", transToken);
            if (beforeNavigateAction != null)
            {
                // When the outgoing content implements IRoomsViewLifecycle, the before-action is
                // only logged here. Otherwise it runs at once. In both cases it is also handed to
                // SetContentAsync below.
                if (Navigator.ContentControl is IRoomsViewLifecycle)
                {
                    LogInfo("Navigator.ContentControl is IRoomsViewLifecycle", transToken);
                }
                else
                {
                    LogInfo($"Navigate start beforeNavigateAction invoke", transToken);
                    beforeNavigateAction?.Invoke();
                    LogInfo($"Navigate end beforeNavigateAction invoke", transToken);
                }
            }
            FrameworkElement navigationElement = null;
            // The empty view builds no element, so the navigator receives null. The watermark and
            // IP address become visible, and the shared rooms state is told this window's main
            // view is None.
            if (meetingView == MeetingView.None)
            {
                Watermark.Visibility = Visibility.Visible;
                meetingIpAddress.Visibility = Visibility.Visible;
                LogInfo("meetingView == MeetingView.None", transToken);
                CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(transToken, IsPrimaryWindow, RoomsMainView.None);
            }
            else
            {
                Watermark.Visibility = Visibility.Collapsed;
                // Hidden rather than Collapsed keeps the overlay's layout space while it is not
                // shown.
                meetingIpAddress.Visibility = Visibility.Hidden;
                switch (meetingView)
                {
                    case MeetingView.PairCode:
                        // In touch mode the pairing view is a RoomsViewEx that pairs the desktop
                        // and touch versions around the navigator. Before it is built, the
                        // outgoing content stops listening for display-mode changes and touch mode
                        // is resynced.
                        if (Global.IsSupportTouchMode)
                        {
                            // 特殊处理下，直接切换ContentControl,触屏模式设置到监听中集中处理
                            if (Navigator.ContentControl is RoomsUserControlBase vm)
                            {
                                RoomsApplication.Instance.UnRegisterDisplayModeChanged(vm);
                            }

                            RoomsApplication.Instance.SyncTouchMode("Switch To PairingCode");
                            navigationElement = new RoomsViewEx<Views.Meeting.PairingCode, Views.Meeting.PairingCodeTouch>(Navigator);
                        }
                        else
                        {
                            navigationElement = new Views.Meeting.PairingCode();
                        }
                        break;
                    case MeetingView.SelectRoom:
                        // Room selection builds the touch pair directly, without unregistering the
                        // old content or resyncing touch mode.
                        if (Global.IsSupportTouchMode)
                        {
                            navigationElement = new RoomsViewEx<Views.Meeting.SelectRoom, Views.Meeting.SelectRoomTouch>(Navigator);
                        }
                        else
                        {
                            navigationElement = new Views.Meeting.SelectRoom();
                        }
                        break;
                    case MeetingView.Home:
                        // Same touch handling as pairing: the old content's display-mode listener
                        // is removed and touch mode is synced before the touch pair is built.
                        if (Global.IsSupportTouchMode)
                        {
                            // 特殊处理下，直接切换ContentControl,触屏模式设置到监听中集中处理
                            if (Navigator.ContentControl is RoomsUserControlBase vm)
                            {
                                RoomsApplication.Instance.UnRegisterDisplayModeChanged(vm);
                            }

                            RoomsApplication.Instance.SyncTouchMode("Switch To Home");
                            navigationElement = new RoomsViewEx<Views.Meeting.Home, HomeTouch>(Navigator);
                        }
                        else
                        {
                            navigationElement = new Views.Meeting.Home();
                        }
                       
                        break;
                    case MeetingView.InMeeting:
                        // The in-meeting view has no unregister step here. The recover path,
                        // OnShowRecoverMeetingUi, does that work before calling Navigate.
                        if (Global.IsSupportTouchMode)
                        {
                            navigationElement = new RoomsViewEx<Views.Meeting.InMeeting, Views.Meeting.InMeetingTouch>(Navigator);
                        }
                        else
                        {
                            navigationElement = new Views.Meeting.InMeeting();
                        }
                        break;
                    case MeetingView.NativeWebinarAttendee:
                        // The webinar attendee view renders into the video render layer of the
                        // window hosting this control, and it gets both background callbacks.
                        var currentWindow = WindowManager.Instance.GetCurrentWindow(this);
                        navigationElement = new WebinarAttendeeMeeting(currentWindow.VideoRenderLayer, ShowBackground, HideBackground);
                        break;
                    // SIP meetings have a single view with no touch variant. A view value without
                    // a case leaves the element null.
                    case MeetingView.SipMeeting:
                        navigationElement = new SipMeeting();
                        break;
                }

                // This check only logs. The after-action itself is handed to SetContentAsync
                // unchanged.
                if (afterNavigateAction != null && navigationElement is IRoomsViewLifecycle)
                {
                    LogInfo("navigationElement is IRoomsViewLifecycle", transToken);
                }
            }
            // Both actions are passed on, and the content is set asynchronously. When this method
            // returns, the field already names the new view, but the navigator may still show the
            // old content.
            Navigator.SetContentAsync(transToken, navigationElement, beforeNavigateAction, afterNavigateAction);
            LogInfo($"End,Navigate end with meetingView:{meetingView}", transToken);
        }

        private void RoomsEventHandler(object sender, RoomsEvent e)
        {
            // Each event starts a fresh trace, since it does not come from an existing call chain.
            LogTransInfo transToken = new();
            LogInfo($"Start,EventType={e.EventType}", transToken);
            // Window events carry the device they target. A window event for another device
            // returns here, so each Meeting instance reacts only to its own monitor, while other
            // events go straight to the switch.
            if (e is RoomsWindowEvent roomsWindowEvent)
            {
                var currentMonitorInfo = WindowManager.Instance.GetCurrentMonitorInfo(this);
                var deviceId = currentMonitorInfo.DeviceId;
                if (roomsWindowEvent.DeviceId != deviceId)
                {
                    return;
                }
                // One diagnostic line collects the arguments, window position, monitor info and
                // video layer bounds. For example, an event with arguments 1 and 2 logs
                // "Arguments:1,2," followed by the position parts.
                StringBuilder strLog = new ();
                strLog.Append($"EventType:{roomsWindowEvent.EventType},DeviceId:{deviceId},Arguments:");
                if (e.Arguments == null || e.Arguments.Length == 0)
                {
                    strLog.Append("null,");
                }
                else
                {
                    foreach (var arg in e.Arguments)
                    {
                        strLog.Append($"{arg},");
                    }
                }

                var currentWindow = WindowManager.Instance.GetCurrentWindow(this);
                if (currentWindow != null)
                {
                    var pos = currentWindow.GetWindowPos(transToken);
                    strLog.Append($"WindowsPos=({pos.Left},{pos.Top},{pos.Width},{pos.Height}),");
                }
                if (!currentMonitorInfo.IsEmpty)
                {
                    strLog.Append($"CurrentMonitorInfo=({currentMonitorInfo}),");
                }

                var currentVideoViewLayer = WindowManager.Instance.GetCurrentVideoViewLayer(this);
                if (currentVideoViewLayer != null)
                {
                    strLog.Append($"VideoViewLayerWindowsPos=({currentVideoViewLayer.Left},{currentVideoViewLayer.Top},{currentVideoViewLayer.Width},{currentVideoViewLayer.Height}),");
                }
                LogInfo(strLog.ToString(), transToken);
            }
            // Several UI events map to the same target view. For example, create call, join
            // meeting and both share-to-room clicks all lead to the home view.
            switch (e.EventType)
            {
                case RoomsEventType.MainPageHostMeetingCameraClick:
                    OnShowSelectRoomUI(transToken);
                    break;
                case RoomsEventType.MainPageCreateCallClick:
                case RoomsEventType.MainPageJoinMeetingClick:
                case RoomsEventType.MainPageShareToRoomClick:
                case RoomsEventType.SettingsViewShareToRoomClick:
                    OnShowHomeUI(transToken);
                    break;
                case RoomsEventType.LogoutBtnClick:
                    OnShowNoneUI(transToken);
                    break;
                case RoomsEventType.ForceLogout:
                    // A forced logout only shows a localized dialog; the view does not change
                    // here.
                    DialogUtil.ShowSimpleDialogAsync(
                        I18NKeys.ForceLogoutTitle.GetLocalizationString(),
                        I18NKeys.ForceLogoutMessage.GetLocalizationString()
                    );
                    break;
                case RoomsEventType.InMeetingSelectAvatarByDisplayIndex:
                    // The meeting id is taken only when there is exactly one argument and it is a
                    // string; any other payload is ignored without navigating.
                    if (e.Arguments != null && e.Arguments.Length == 1)
                    {
                        if (e.Arguments[0] is string meetingId)
                        {
                            OnShowInMeetingUI(transToken, meetingId);
                        }
                    }
                    break;
                case RoomsEventType.JoinMeeting:
                    OnShowRecoverMeetingUi(transToken);
                    break;
                case RoomsEventType.LoadingComplete:
                    // The loading overlay is hidden before the pairing view is requested. On a
                    // secondary window that request leads to the empty view.
                    LoadingHelper.Hide();
                    OnShowPairUI(transToken);
                    break;
                case RoomsEventType.NativeWebinarAttendeeForm:
                    OnShowNativeWebinarAttendeeUI(transToken);
                    break;
                case RoomsEventType.NavigateSipMeeting:
                    OnShowSipMeetingUI(transToken);
                    break;
                case RoomsEventType.WebinarAttendee_BackgroundDisplay:
                    // The null-conditional skips the call when no view model is bound.
                    ViewModel?.HideWebinarLoading();
                    break;
                case RoomsEventType.AdmitToWaitingRoom:
                    var window = WindowManager.Instance.GetCurrentRoomsWindow(this);
                    if (window != null)
                    {
                        // The camera-preview flag is set in the cache entry keyed by this window's
                        // hash code before the in-meeting view is shown. When no rooms window is
                        // found, the flag is skipped but navigation still happens.
                        CacheHelper.Instance.GetCacheByKey(window.HashCode.ToString()).TurnOnCameraPreview = true;
                    }
                    // An empty meeting id is stored here, so whatever id was stored before is
                    // replaced.
                    OnShowInMeetingUI(transToken, string.Empty);
                    break;
            }
            LogInfo($"End,EventType={e.EventType}");
        }
    }
}
