using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Win32;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.Service;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.Utils.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using RoomsHost.I18N;
using System.Windows.Documents;
using System.Text;
using System.Data.Common;

namespace RoomsHost.Utils
{
    class RoomsApplication : RoomsBaseClass, IRoomsApplication
    {
        public static RoomsApplication Instance { get; } = new RoomsApplication();
        public static bool IsWindowTopMost { get; set; } =
            Global.IsReleaseMode && OSApplicationEventLogHelper.IsTopMost;
        private RoomApplicationViewModel roomsApplicationViewModel;
        private RoomsApplicationViewModelSink roomsApplicationViewModelSink;
        private bool firstRunExitFunc = true;
        private Action<LogTransInfo, List<RoomsMonitor>, Action, bool> displaySettingsChanged;
        private bool isAudioProcessingEnabled = false;

        #region Implement IRoomsApplication
        /// <summary>
        /// Init must run before Initialize: it sets the view model that Initialize and most members
        /// use, and gives CurrentRegionalInfo empty placeholder values until the controller reports
        /// real ones.
        /// </summary>
        public void Init()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            roomsApplicationViewModel = UIRoomApplicationViewModel.Instance;
            WindowManager.Instance.Initialize();
            Instance.CurrentRegionalInfo = new DranoNex.RegionalInfo
            {
                language = string.Empty,
                timeFormat = string.Empty,
                timeZone = string.Empty,
            };
            Instance.PrintOperationSystemAccount();
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Rooms 当前的窗口是否最小化
        /// </summary>
        public bool IsAppMinimized { get; set; }

        public bool IsChangingEnvironment 
        {  
            get;
            set;
        }

        public string MeetingId { get; set; }

        public EMediaInfoDisplayMode MediaInfoDisplayMode => ServiceCenter.RoomsBeldavoMeetingService.MediaInfoDisplayMode;

        public bool IsAudioProcessingEnabled
        {
            get => isAudioProcessingEnabled;
            set
            {
                // The event fires only on an actual change, but it fires before the field is
                // updated, so a handler that reads IsAudioProcessingEnabled during the callback
                // still sees the old value; use the event argument instead.
                if (isAudioProcessingEnabled != value)
                {
                    AudioProcessingUpdated?.Invoke(value);
                }
                isAudioProcessingEnabled = value;
            }
        }

        public bool IsInMeetingAnimation { get; set; }

        public string UserDisplayName => CommonServiceCenter.ApplicationService.CurrentRoomsName;

        public event Action<string> UserDisplayNameUpdated;

        public event Action<bool> AudioProcessingUpdated;

        public event EventHandler<ScreenMirrorStatus> MirrorStatusUpdated;

        public RoomApplicationViewModel ViewModelController => UIRoomApplicationViewModel.Instance;

        public LoginStatus RoomsLoginStatus => roomsApplicationViewModel.getLoginStatus();

        /// <summary>
        /// Treated as available when the view model is null (before Init or after Clean), so
        /// callers never block on network state during startup or shutdown.
        /// </summary>
        public bool IsNetworkAvailable => roomsApplicationViewModel?.getNetworkStatus() ?? true;

        public RegionalInfo CurrentRegionalInfo { get; private set; }

        public int GalleryMaxParticipantCount => roomsApplicationViewModel.getGalleryMaxParticipantCount();

        public int FilmstripMaxParticipantCount => roomsApplicationViewModel.getFilmstripMaxParticipantCount();

        public bool ShowPinnedCc { get; set; }

        private bool isInitialize = false;

        public void Initialize()
        {
            // Initialize may be reached both from startup and as the initializeCallback passed
            // through ChangeDisplayInfo, so this guard makes the second call a no-op.
            if (isInitialize)
            {
                return;
            }
            var transToken = new LogTransInfo();
            LogInfo("Start", transToken);

            // Marked initialized before the work below, so a re-entrant call from a callback
            // raised during init returns instead of initializing twice.
            isInitialize = true;
            roomsApplicationViewModelSink = new RoomsApplicationViewModelSink(this);
            roomsApplicationViewModel.init();
            roomsApplicationViewModel.setRegionalSettingAcceptable(true);
            ServiceCenter.Init();

            // isTouchMode is still its default here unless StartupWindows already set it, so the
            // interactive mode published now reflects whatever touch mode was known before
            // initialization.
            CommonServiceCenter.RoomsStateService.ChangeRoomsInteractiveModel(transToken,
                isTouchMode ? RoomsInteractiveMode.Touch : RoomsInteractiveMode.None);

            var RegionalInfo = roomsApplicationViewModel.getCurrentRegionalInfo();
            CurrentRegionalInfo = RegionalInfo;
            I18NManager.UpdateLocalizationInfo();
            LogInfo($"regional, get current regional info from ixvalin, {RegionalInfo.language}, {RegionalInfo.timeZone}, {RegionalInfo.timeFormat}, {RegionalInfo.timeOffset}", transToken);
            // The controller gets the time offset recomputed as minutes from UTC for the zone, not
            // the offset it reported; the other fields are copied unchanged.
            roomsApplicationViewModel.setCurrentRegionalInfo(new DranoNex.RegionalInfo
            {
                language = CurrentRegionalInfo.language,
                timeFormat = CurrentRegionalInfo.timeFormat,
                timeZone = CurrentRegionalInfo.timeZone,
                timeOffset = (Int32)TimeZoneHelper.GetMinterDiffWithUTC(
                    CurrentRegionalInfo.timeZone, CurrentRegionalInfo.timeOffset),
            });
            I18NManager.Culture.CultureChanged += Culture_CultureChanged;
            // The sink is added after regional info and meeting name are set up, so controller
            // callbacks only arrive once this state exists.
            roomsApplicationViewModel.addSink(roomsApplicationViewModelSink);
            SetDefaultMeetingName(ServiceCenter.DynamicBrandService.GetBrandMeetingName());
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;

            // Any normal WPF shutdown is routed through Exit so the same cleanup order applies;
            // Exit's guard absorbs the second call caused by Environment.Exit.
            Application.Current.Exit += (object sender, ExitEventArgs e) =>
            {
                Exit(transToken, ExitType.ApplicationExit);
            };

            roomsApplicationViewModel.getRoomsUserTrait();

            AudioUtil.Init();

            LogInfo("End", transToken);

            OSApplicationEventLogHelper.LogInfo("Application Resource Initialize Finished", OSApplicationEventLogType.Startup);
        }

        private void Culture_CultureChanged(object? sender, System.Globalization.CultureInfo e)
        {
            string brandMeetingName = ServiceCenter.DynamicBrandService.GetBrandMeetingName();
            SetDefaultMeetingName(brandMeetingName);
        }

        public void Exit(LogTransInfo logTransInfo, ExitType exitType,
            [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var transToken = new LogTransInfo(logTransInfo);
            var callerName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            // Exit is reachable from several paths (Application.Exit handler, onExitBeforeReboot,
            // direct callers), and Environment.Exit itself raises Application.Exit again, so this
            // flag makes only the first call do the shutdown and every later call just log and
            // return.
            if (!firstRunExitFunc)
            {
                Log.Instance.Warn($"Return,{nameof(firstRunExitFunc)}={firstRunExitFunc},caller={callerName}", transToken);
                return;
            }
            Log.Instance.Warn($"Start,Exit:{exitType},caller={callerName}", transToken);
            OSApplicationEventLogHelper.LogInfo("Start Rooms Exit,caller=" + callerName, OSApplicationEventLogType.Exit);
            // The flag is cleared before any cleanup work so that a re-entrant Exit triggered by a
            // step below returns at once instead of running shutdown twice.
            firstRunExitFunc = false;
            // Set early so other components can see the system is exiting while windows and
            // services are being torn down below.
            CacheHelper.Instance.IsSystemExiting = true;
            RoomsLifecycleDebugManager.PrintSnapshot("Exit");
            LogInfo("HomeDSModeManager.Instance.Dispose(),Finished", transToken);
            DataTracking.RoomHostStatus.Exit(exitType);
            if (isTouchMode)
            {
                VirtualKeyboardHelper.KillVirtualKeyboard();
            }
            LogInfo("AnalyticsHelper.RoomHostStatus.Exit(),Finished", transToken);

            VideoRenderEngine.FreeIndicatorSource();
            WindowManager.Instance.CloseAllWindows();
            LogInfo("WindowManager.Instance.CloseAllWindows(),Finished", transToken);
#pragma warning disable CS0618
            HostSplashManager.CloseAll(transToken);
#pragma warning restore CS0618
            LogInfo("HostSplashManager.CloseAll(),Finished", transToken);
            // Clean runs after all windows and splash screens are closed, because it nulls the
            // view model and clears services the windows may still call while closing.
            Clean(transToken);
            Log.Instance.Warn($"End,Exit:{exitType},caller={callerName}", transToken);
            OSApplicationEventLogHelper.LogInfo($"End Rooms Exit:{exitType},caller={callerName}", OSApplicationEventLogType.Exit);
            // The log is disposed only after the last log lines above, so the end-of-exit entries
            // are written before the writer closes.
            BootstraplService.Clean();
            (Log.Instance as IDisposable)?.Dispose();
            // Environment.Exit ends the process here, so every cleanup step and the final log
            // dispose must come before it; nothing placed after this line runs.
            Environment.Exit(0);
        }
        #endregion

        #region DisplayModeChanged
        /// <summary>
        /// The handler is called once right away with a DisplayModeChanged event, so a new
        /// subscriber sees the current mode without waiting for the next change.
        /// </summary>
        public void RegisterDisplayModeChanged(object recipient,
                    MessageHandler<object, RoomsEvent> handler)
        {
            if (handler is null)
            {
                Log.Instance.Warn($"action is null");
                return;
            }
            RoomsEventManager.AddHandler(recipient, RoomsEventType.DisplayModeChanged, handler);
            if (handler is not null)
            {
                handler(this, new RoomsEvent(RoomsEventType.DisplayModeChanged));
            }
            LogInfo($"Method:{handler?.Method},Target:{recipient}");
        }

        public void UnRegisterDisplayModeChanged(object recipient)
        {
            RoomsEventManager.RemoveHandler(recipient, RoomsEventType.DisplayModeChanged);
            LogInfo($"Target:{recipient}");
        }

        private void PublishDisplayModeChanged(bool isTouchMode)
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start,isTouchMode={isTouchMode}", transToken);
            CommonServiceCenter.RoomsStateService.ChangeRoomsInteractiveModel(transToken,
                isTouchMode ? RoomsInteractiveMode.Touch : RoomsInteractiveMode.None);
            RoomsEventManager.Publish(RoomsEventType.DisplayModeChanged);
            LogInfo($"End,isTouchMode={isTouchMode}", transToken);
        }
        #endregion

        #region SettingsChanged
        /// <summary>
        /// Returns false for a null or empty list, a list with no primary monitor, or any monitor
        /// with an empty displayId or a dpiValue of 0; in that last case roomsMonitors is set to
        /// null, so read it only when this returns true.
        /// </summary>
        private bool TryGetRoomsMonitorInfos(List<RoomsMonitorInfo> monitorInfos, out List<RoomsMonitor> roomsMonitors)
        {
            LogInfo($"Start");

            roomsMonitors = new List<RoomsMonitor>();
            if ((monitorInfos is null) || (monitorInfos.Count == 0))
            {
                LogError("Return,Input MonitorInfos is null Or Count=0!");
                return false;
            }

            monitorInfos.ForEach((monitorInfo) =>
            {
                LogInfo($"isPrimary: {monitorInfo.isPrimary}, " +
                    $"height: {monitorInfo.height}, " +
                    $"width: {monitorInfo.width}, " +
                    $"y: {monitorInfo.y}, " +
                    $"x: {monitorInfo.x}, " +
                    $"displayId: {monitorInfo.displayId}, " +
                    $"dpiValue: {monitorInfo.dpiValue}");
            });

            var primaryMonitorInfo = monitorInfos.FirstOrDefault(monitorInfo => monitorInfo.isPrimary);

            if (primaryMonitorInfo is null)
            {
                LogWarn($"Return,primaryMonitorInfo:{primaryMonitorInfo}");
                return false;
            }

            foreach (var monitorInfo in monitorInfos)
            {
                bool isdisplayInfoError = string.IsNullOrEmpty(monitorInfo.displayId);
                bool isdpiValueError = monitorInfo.dpiValue==0;
                if (isdisplayInfoError || isdpiValueError)
                {
                    LogError("getDisplayInfo data error!");
                    if (string.IsNullOrEmpty(monitorInfo.displayId))
                    {
                        LogError("displayId IsNullOrEmpty!");
                    }

                    if (monitorInfo.dpiValue == 0)
                    {
                        LogError("dpiValue == 0!");
                    }

                    // One bad monitor rejects the whole list, so window layout is never done with
                    // a partial monitor set.
                    roomsMonitors = null;
                    LogError($"Return,roomsMonitors:{roomsMonitors}");
                    return false;
                }
                var item = new RoomsMonitor(monitorInfo);
                roomsMonitors.Add(item);
            }

            LogInfo($"End,roomsMonitors:{roomsMonitors?.Count}");
            return true;
        }
        /// <summary>
        /// 监听并处理分辨率、拔插、主副屏变化
        /// </summary>
        /// <param name="action"></param>
        public void RegisterDisplaySettingsChanged(Action<LogTransInfo, List<RoomsMonitor>, Action, bool> action)
        {
            if (action is null)
            {
                LogWarn($"action is null");
                return;
            }
            displaySettingsChanged += action;
            LogInfo($"action:{action}");
        }

        public void UnRegisterDisplaySettingsChanged(Action<LogTransInfo, List<RoomsMonitor>, Action, bool> action)
        {
            if (action is null)
            {
                Log.Instance.Warn($"action is null");
                return;
            }
            displaySettingsChanged -= action;
            LogInfo($"action:{action}");
        }

        public void SyncTouchMode(string reason,
            [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            if (!Global.IsSupportTouchMode) 
            { 
                return; 
            }
            var callerName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo("Start,reason=" + reason + ",caller=" + callerName);
            roomsApplicationViewModel.syncTouchMode();
            LogInfo("End,caller=" + callerName);
        }

        /// <summary>
        /// 为Bootstrap调整Window位置的，请不要在别的地方调用
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void StartupWindows(LogTransInfo logTransInfo, bool ignoreNoChange = false)
        {
                var transToken = new LogTransInfo(logTransInfo);

                LogInfo("Start", transToken);

                //获取会控当前显示屏数据
                var roomsMonitorInfos = roomsApplicationViewModel.getDisplayInfo();
#pragma warning disable CS0618
                if (roomsMonitorInfos is null || roomsMonitorInfos.Count == 0)
                {
                    LogError($" getDisplayInfo is null Or Count=0!");
                    roomsMonitorInfos = HostSplashManager.GetRoomsMonitors();
                    if (roomsMonitorInfos.Count == 0)
                    {
                        LogWarn($"HostSplashManager.GetRoomsMonitors() Count=0!", transToken);
                    }
                    else
                    {
                        LogInfo($"Use HostSplashManager.GetRoomsMonitors to StartupWindows", transToken);
                    }
                }
#pragma warning restore CS0618
                //获取当前CLW的模式
                IsTouchMode = roomsApplicationViewModel.isTouchRoomsModel();

                //根据显示屏数据 + 当前CLW的模式，调整Window的布局
                ChangeDisplayInfo(transToken, roomsMonitorInfos, ignoreNoChange);
                LogInfo("End", transToken);
        }
        #endregion

        #region CLW


        public void UpdateCLWLanguage(
            string language)
        {
            roomsApplicationViewModel.setAppLanguage(language);
        }

        public void SetDefaultMeetingName(string defaultMeetingName)
        {
            LogInfo("Start,defaultMeetingName=" + defaultMeetingName);
            if (roomsApplicationViewModel is null)
            {
                LogInfo("Return." + $"{nameof(roomsApplicationViewModel)} is null");
                return;
            }
            roomsApplicationViewModel.setDefaultMeetingName(defaultMeetingName);
            LogInfo("End");
        }

        public string GetUiResourcePathById(string brandId)
        {
            return roomsApplicationViewModel.getUiResourcePathById(brandId);
        }

        public string GetBrandDomainShareUrl() 
        {
            return roomsApplicationViewModel.getBrandDomainShareUrl();
        }
        public string GetMeetingShareUrl()
        {
            return roomsApplicationViewModel.getMeetingShareUrl();
        }

        public void SetMeetingTonesPath(string path, AudioType audioType)
        {
            LogInfo("Start");
            // The mapping goes by enum member name, so an AudioType with no EToneType member of
            // the same name is logged and not passed on.
            if(Enum.TryParse<EToneType>(audioType.ToString(), out EToneType eToneType))
            {
                roomsApplicationViewModel.setMeetingTonesPath(eToneType, path);
                LogInfo($"End,AudioType={audioType},EToneType={eToneType},Path={path}");
            }
            else
            {
                LogError($"End,Convert AudioType to EToneType Fail,AudioType={audioType},Path={path}");
            }
            LogInfo("End");
        }

        /// <summary>
        /// Any exception is caught and logged, so a bad regional update from the controller leaves
        /// earlier state in place instead of breaking the callback.
        /// </summary>
        public void OnRegionalInfoChanged(LogTransInfo logTransInfo,
        DranoNex.RegionalInfo info)
        {
            try
            {
                var transToken = new LogTransInfo(logTransInfo);
                LogInfo($"Start, lang: {info.language}, time format: {info.timeFormat}, time zone: {info.timeZone}", transToken);
                CurrentRegionalInfo = info;
                I18NManager.UpdateLocalizationInfo();
                roomsApplicationViewModel.setCurrentRegionalInfo(new DranoNex.RegionalInfo
                {
                    language = CurrentRegionalInfo.language,
                    timeFormat = CurrentRegionalInfo.timeFormat,
                    timeZone = CurrentRegionalInfo.timeZone,
                    timeOffset = (Int32)TimeZoneHelper.GetMinterDiffWithUTC(
                    CurrentRegionalInfo.timeZone, CurrentRegionalInfo.timeOffset),
                });
                LogInfo($"End, lang: {info.language}, time format: {info.timeFormat}, time zone: {info.timeZone}", transToken);
            }
            catch (Exception ex)
            {
                LogError(ex.Message);
            }
        }

        public void SetSharingPriority(ESharingPriority sharingPriority)
        {
            LogInfo($"Start,sharing priority:{sharingPriority}");
            roomsApplicationViewModel?.setSharingPriority(sharingPriority);
            LogInfo($"End,sharing priority:{sharingPriority}");
        }

        #endregion

        #region OSAcount
        public void PrintOperationSystemAccount()
        {
            string currentUserName = Environment.UserName;
            string currentWindowsUserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            LogWarn($"[Operation System Account] userName:" + currentUserName + ", " +
                $"currentUserName:" + currentWindowsUserName);
        }
        #endregion

        public void SetGalleryMockParticipantCount(int count)
        {
            roomsApplicationViewModel?.setGalleryMockParticipantCount(count);
            LogInfo($"setGalleryMockParticipantCount:{count}");
        }

        public void CheckAndRestartRooms()
        {
            if (this.IsChangingEnvironment)
            {
                LogInfo($"Restart Rooms after 1s.");
                // The argument 1 matches the one-second delay in the log line above.
                roomsApplicationViewModel?.restartRooms(1);
            }
        }

        /// <summary>
        /// Clean Method
        /// </summary>
        private void Clean(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            RoomsEventManager.RemoveHandler(this);
            I18NManager.Culture.CultureChanged -= Culture_CultureChanged;

            roomsApplicationViewModel?.clean();
            roomsApplicationViewModel = null;
            LogInfo("roomsApplicationViewModel,Finished", transToken);
            
            ServiceCenter.Clean();
            RoomsDispatcherManager.Clean(transToken);
            IRoomsHostManager.createInstance()?.clean();
            LogInfo("DranoNex.IRoomsHostManager.createInstance(),Finished", transToken);
            LogInfo("End", transToken);
        }

        #region TouchMode
        private bool isTouchMode = false;

        public bool IsTouchMode
        { 
            get
            {
                return isTouchMode;
            }
            // Only publishes when the value really changes, so repeated reports of the same mode
            // do not raise DisplayModeChanged or change the interactive mode again.
            private set
            {
                if (isTouchMode != value)
                {
                    isTouchMode = value;
                    PublishDisplayModeChanged(isTouchMode);
                }
            }
        }

        private bool isShowFeedback = false;
        public bool IsShowFeedback
        {
            get
            {
                return isShowFeedback;
            }

            // Feedback prompts are only shown in touch mode; outside it any assignment stores
            // false but still raises PropertyChanged.
            set
            {
                isShowFeedback = value && IsTouchMode;
                LogInfo($"{nameof(IsShowFeedback)}={isShowFeedback}");
                OnPropertyChanged(nameof(IsShowFeedback));
            }
        }

        private bool isLocalShareFeedback = false;
        public bool IsLocalShareFeedback
        {
            get
            {
                return isLocalShareFeedback;
            }

            set
            {
                isLocalShareFeedback = value && IsTouchMode;
                LogInfo($"{nameof(IsLocalShareFeedback)}={isLocalShareFeedback}");
                OnPropertyChanged(nameof(IsLocalShareFeedback));
            }
        }
        #endregion

        private void PublishNetworkAvailabilityChanged(bool isAvailable)
        {
            LogInfo($"Start,NetworkAvailability={isAvailable}");
            RoomsEventManager.Publish(new RoomsEventMessage<bool>(RoomsEventType.NetworkAvailabilityChanged, isAvailable));
            LogInfo($"End,NetworkAvailability={isAvailable}");
        }

        /// <summary>
        /// The system event can come from a non-UI thread, so the work is moved onto the main
        /// dispatcher; if that dispatcher is null the change is dropped.
        /// </summary>
        private async void SystemEvents_DisplaySettingsChanged(object? sender, EventArgs e)
        {
           RoomsDispatcherManager.MainDispatcher?.DispatchToInvoke(
                () => 
                {
                    var transToken = new LogTransInfo();
                    LogInfo("Start", transToken);
                    roomsApplicationViewModel.doDisplayNumChanged();
                    LogInfo("End", transToken);
                });
        }

        /// <summary>
        /// 方法：根据显示屏信息 + 当前CLW的模式，调整Window的布局
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="RoomsMonitorInfos"></param>
        /// <param name="ignoreNoChange"></param>
        private void ChangeDisplayInfo(LogTransInfo logTransInfo, List<RoomsMonitorInfo> RoomsMonitorInfos, bool ignoreNoChange = false)
        {
            var transToken = new LogTransInfo(logTransInfo);

            LogInfo("Start", transToken);

            if (this.IsAppMinimized)
            {
                LogWarn($"Return,App has been Minimized", transToken);
                return;
            }

            // Before initialization the subscribers receive Initialize as a callback so they can
            // finish initialization once windows are placed; after that they receive null.
            Action initializeCallback = null;
            if (!isInitialize)
            {
                initializeCallback = Initialize;
            }

            if (TryGetRoomsMonitorInfos(RoomsMonitorInfos, out var roomsMonitors))
            {
                displaySettingsChanged?.Invoke(transToken, roomsMonitors, initializeCallback, ignoreNoChange);
                LogInfo($"End,TryGetRoomsMonitorInfo,Count={roomsMonitors.Count}", transToken);
            }
            else
            {
                LogInfo($"Fail,TryGetRoomsMonitorInfo", transToken);
            }
        }

        #region SubClass
        /// <summary>
        /// ViewModel的事件回调类
        /// </summary>
        class RoomsApplicationViewModelSink : RoomsBaseClass, IRoomApplicationViewModelSink
        {
            /// <summary>
            /// The sink keeps its parent so controller callbacks reach this application, and it
            /// logs under the parent's KeyWord.
            /// </summary>
            public RoomsApplicationViewModelSink(RoomsApplication roomsApplication)
            {
                ViewModel = roomsApplication;
            }

            public override string KeyWord => ViewModel?.KeyWord ?? base.KeyWord;

            protected RoomsApplication ViewModel { get; }

            public void onLoggedOut(bool isForce)
            {
                LogTransInfo logTransInfo = new LogTransInfo();
                LogInfo($"Start,isForce:{isForce}", logTransInfo);
                RoomsEventManager.Publish(RoomsEventType.HostLoggedOut);
                RoomsEventManager.Publish(new RoomsWindowEvent(
                    RoomsEventType.NavToLogin,
                    WindowManager.Instance.MainMonitorInfo.DeviceId));
                LogInfo($"End,isForce:{isForce}", logTransInfo);
            }

            public void onUserDisplayNameUpdated(string name)
            {
                LogTransInfo transToken = new LogTransInfo();
                LogInfo("Start,Name:" + name.SensitiveDesensitization(), transToken);
                ViewModel.UserDisplayNameUpdated?.Invoke(name);
                LogInfo("End,Name:" + name.SensitiveDesensitization(), transToken);
            }

            public void onShowFeedBackAlert(bool isLocalShare)
            {
                LogTransInfo transToken = new LogTransInfo();
                var isSupportFeedback = ServiceCenter.DynamicBrandService.IsSupportFeedback();
                LogInfo($"Start,isLocalShare={isLocalShare},isSupportFeedback={isSupportFeedback}", transToken);
                // IsLocalShareFeedback is set before IsShowFeedback so listeners reacting to the
                // show flag already see which kind of feedback to present.
                if (ViewModel != null && isSupportFeedback)
                {
                    ViewModel.IsLocalShareFeedback = isLocalShare;
                    ViewModel.IsShowFeedback = true;
                }
                LogInfo("End", transToken);
            }

            public void onAudioProcessingUpdate(bool isEnabled)
            {
                LogTransInfo transToken = new LogTransInfo();
                LogInfo($"Start,isEnabled:{isEnabled}", transToken);
                RoomsApplication.Instance.IsAudioProcessingEnabled = isEnabled;
                LogInfo($"End,isEnabled:{isEnabled}", transToken);
            }

            public void onLdFeatureUpdate(string key, bool isEnable)
            {
                LogInfo($"[RoomsApplication],{nameof(key)}:{key}, {nameof(isEnable)}:{isEnable}");
            }

            public void onChangeDisplayInfo(List<RoomsMonitorInfo> items)
            {
                LogTransInfo transToken = new LogTransInfo();
                LogInfo($"Start,RoomsMonitorInfo.Count={items.Count}", transToken);
                RoomsApplication.Instance.ChangeDisplayInfo(transToken, items);
                LogInfo($"End,RoomsMonitorInfo.Count={items.Count}", transToken);
            }

            public void onRoomsModelUpdate(bool isTouchModel)
            {
                LogTransInfo transToken = new LogTransInfo();
                LogInfo($"Start,DisplayChange,isTouchModel={isTouchModel}", transToken);
                RoomsApplication.Instance.IsTouchMode = isTouchModel;
                LogInfo($"End,DisplayChange,isTouchModel={isTouchModel}", transToken);
            }

            public void onExchangedFeatureList() { }

            public void onAwake() { }
            public void onDim() { }
            public void onDS() { }

            public void onBgImageChanged(string imageLocation) { }

            public void onRoomsUserTraitUpdate(string identify, Dictionary<string, string> userTraits) 
            {
                LogTransInfo transToken = new LogTransInfo();
                LogInfo("return, ixvalin will handle user trait update,identify:" + identify, transToken);
            }

            public void onRegionalInfoChanged(DranoNex.RegionalInfo info)
            {
                LogTransInfo transToken = new LogTransInfo();
                LogInfo($"Start,"
                    + $"RegionalInfo=({info?.language??"Null"},{info?.timeFormat??"Null"},{info?.timeOffset??-1},{info?.timeZone??"Null"})", transToken);
                ViewModel.OnRegionalInfoChanged(transToken, info);
                LogInfo("End", transToken);
            }

            public void onNetworkUpdate(bool isAvailable)
            {
                LogTransInfo transToken = new LogTransInfo();
                LogInfo($"Start,isAvailable={isAvailable}", transToken);
                // Only a real change updates the cache, tracking and subscribers, so repeated
                // reports of the same status are ignored.
                if (CacheHelper.Instance.NetWorkStatus != isAvailable)
                {
                    CacheHelper.Instance.NetWorkStatus = isAvailable;
                    DataTracking.RoomHostStatus.NetworkChanged(isAvailable);
                    ViewModel.PublishNetworkAvailabilityChanged(isAvailable);
                }
                LogInfo($"End,isAvailable={isAvailable}", transToken);
            }

            public void onEnterDigtialsignageMode(string url) { }
            public void onLeaveDigtialsignageMode() { }
            public void onShowDigitalSignageError() { }
            public void onUpdateDsModelEnableStateBySw(bool isDsEnabledBySw) { }
            public void onUpdateDsWindowInfo(string windowsInfo) { }
            public void onDigtialSignageModeUpdate(string url) { }
            public void onDsAudioChanged(bool on) { }
            public void onEnterPowerSavingMode() { }
            public void onLeavePowerSavingMode() { }

            // 满足：1. 操作系统退出状态日志在new room相关路径存在
            public void onApplicationEventLog(ApplicationEventLogType eventType, string eventMessage)
            {
                var transToken = new LogTransInfo();
                LogInfo("Start", transToken);
                // Event types without a case leave ExitType.Unknown, which is still recorded
                // below.
                ExitType exitType = ExitType.Unknown;
                switch (eventType)
                {
                    case ApplicationEventLogType.HostCurrentUserSignout: exitType = ExitType.HostCurrentUserSignout; break;
                    case ApplicationEventLogType.HostRestart: exitType = ExitType.HostRestart; break;
                    case ApplicationEventLogType.HostShutdown: exitType = ExitType.HostShutdown; break;
                    case ApplicationEventLogType.HostSleep: exitType = ExitType.HostSleep; break;
                    case ApplicationEventLogType.HostOSRestart: exitType = ExitType.HostOSRestart; break;
                    case ApplicationEventLogType.HostSignOutAndForceReboot: exitType = ExitType.HostSignOutAndForceReboot; break;
                    case ApplicationEventLogType.CurrentUserSignoutFromLDAP: exitType = ExitType.CurrentUserSignoutFromLDAP; break;
                }
                // 3. 检查对应的数据分析打点在清空前一定记录到了对应的退出结果字段
                DataTracking.RoomHostStatus.SetExitType(exitType);
                // 3. 操作系统退出原因日志在OS Event相关路径存在
                OSApplicationEventLogHelper.LogInfo($"Reason:{eventType}. EventMessage:{eventMessage}",
                    eventType.ToString().StartsWith("KREBOOT") ? OSApplicationEventLogType.Warning : OSApplicationEventLogType.Info);
                LogInfo($"End,onApplicationEventLog:{eventType}, msg:{eventMessage}", transToken);
            }

            public void onExitBeforeReboot()
            {
                var transToken = new LogTransInfo();
                LogInfo($"Start", transToken);
                // Exits with the exit type most recently stored through onApplicationEventLog, so
                // that callback must run first for the reason to be recorded.
                RoomsApplication.Instance.Exit(transToken, DataTracking.RoomHostStatus.ExitType);
                LogInfo($"End", transToken);
            }

            public void onBeforeSendFeedback(EFeedbackSendSourceType type) 
            {
                var transToken = new LogTransInfo();
                LogInfo($"Start,Type={type}", transToken);
                LogInfo("=====================Feedback================", transToken);
                LogInfo("*********************Runtime****************", transToken);
                StringBuilder stringBuilder = new StringBuilder();
                ExceptionInfo.AppendDebugMsg(ref stringBuilder);
                LogInfo(stringBuilder.ToString(), transToken);
                LogInfo("*********************Runtime****************", transToken);
                AutomationElementTreeHelper.PrintVisualTree(transToken);
                LogInfo("=====================Feedback================", transToken);
                LogInfo("End", transToken);
            }

            public void onShowStreamInfo(EMediaInfoDisplayMode mode)
            {
                LogInfo($"mode={mode}");
                ServiceCenter.RoomsBeldavoMeetingService.SetMediaInfoDisplayMode(mode);
            }
        }
        #endregion
    }
}
