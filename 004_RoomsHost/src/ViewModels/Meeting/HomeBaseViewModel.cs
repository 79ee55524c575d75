/*
 * Abstract base view model for the room home screen that turns controller, application and service
 * events into passcode hiding, meeting bookkeeping and application-wide event publication. OnInit
 * subscribes the handlers, hands the passcode manager its verify and should-passcode callbacks
 * together with LogOut and ApplicationExit, and registers scheduled tasks. OnClean undoes each of
 * these registrations. OnStarted runs setup that is mostly limited to the primary window, and
 * OnClean guards the matching teardown with the same check. Derived classes add their own
 * subscriptions through OnSubscribeEvents and OnUnsubscribeEvents, and supply GetCardViewEvent,
 * which a one-minute scheduled task calls.
 */
using Ixvalin;
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Service;
using RoomsHost.UIController;
using RoomsHost.Utils;
using RoomsHost.Utils.Loading;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;
using System;
using System.IO;
using System.Text.RegularExpressions;
using RoomsHost.Utils.Threading;

namespace RoomsHost.ViewModels.Meeting
{
    /// <summary>
    /// Home Base ViewModel
    /// </summary>
    public abstract class HomeBaseViewModel : ViewModelBase<UIRoomHomeViewModel>
    {
        #region Private Fields
        /// <summary>
        /// Built in OnInit with KeyWord and the value 30. Its timeout handler starts the ultrasonic
        /// service. The field is null until OnInit runs, which is why OnStarted and OnClean use
        /// null-conditional calls on it.
        /// </summary>
        private DispatcherTimeoutHandleTimerHelper _dispatcherTimeoutHandleTimerHelper;
        /// <summary>
        /// Starts as the localized version label, with "N/A" passed to the lookup. Derived classes
        /// can replace it through the protected setter of RoomsHostVersion, which also raises
        /// change notification.
        /// </summary>
        private string roomHostVersion = I18NKeys.VersionInfo.GetLocalizationString("N/A");
        private bool _isRoomBasicInfoVisible = true;
        private string pairCode = string.Empty;

        /// <summary>
        /// Created when the object is constructed, so it is never null here. OnInit must call Init
        /// on it before use, and OnClean calls Clean. Several handlers hide it when a meeting, call
        /// or digital signage takes over the screen.
        /// </summary>
        private PasscodeManager _passcodeController = new PasscodeManager();
        private HomeTimeDisplayManager _homeTimeDisplayManager = new HomeTimeDisplayManager();
        #endregion
        #region Public Properties
        /// <summary>
        /// 密码框控制器
        /// </summary>
        public PasscodeManager PasscodeController { get { return _passcodeController; } }
        /// <summary>
        /// Read from the passcode manager on each get. This class raises no change notification for
        /// it.
        /// </summary>
        public bool IsShowPasscode { get { return _passcodeController.IsShowPasscode; } }
        public bool IsRoomBasicInfoVisible
        {
            get { return _isRoomBasicInfoVisible; }
            // The setter raises change notification even when the new value equals the old one.
            set
            {
                _isRoomBasicInfoVisible = value;
                OnPropertyChanged(nameof(IsRoomBasicInfoVisible));
            }
        }
        /// <summary>
        /// Read from the application object on each get. OnUserDisplayNameUpdated raises
        /// PropertyChanged so that bindings fetch the new value.
        /// </summary>
        public string UserDisplayName => RoomsApplication.Instance.UserDisplayName;
        public HomeTimeDisplayManager TimeDisplayManager { get { return _homeTimeDisplayManager; } }

        /// <summary>
        /// 同步状态栏 Room Hosts 版本
        /// </summary>
        public string RoomsHostVersion
        {
            get => roomHostVersion;
            protected set
            {
                roomHostVersion = value;
                OnPropertyChanged(nameof(RoomsHostVersion));
            }
        }
        #endregion

        /// <summary>
        /// 超声波监听超时处理
        /// </summary>
        private void _dispatcherTimeoutHandleTimerHelper_TimeOutHandle(object sender, EventArgs e)
        {
            // Each timeout gets a fresh LogTransInfo, so the start and end entries and the service
            // call share one log context. For the primary window, OnClean stops the service that
            // this handler starts.
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", callerMemberName: nameof(_dispatcherTimeoutHandleTimerHelper_TimeOutHandle), logTransInfo: logTransInfo);
            ServiceCenter.UltrasonicService.Start(logTransInfo);
            LogInfo("End", callerMemberName: nameof(_dispatcherTimeoutHandleTimerHelper_TimeOutHandle), logTransInfo: logTransInfo);
        }

        #region Override Methods
        /// <summary>
        /// The set-up half of OnClean: controller events, passcode manager, time display, the
        /// ultrasonic start timer, the scheduled card-view refresh and the application handlers.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // The base initialization runs first. OnClean calls base.OnClean last, so teardown
            // mirrors this order.
            base.OnInit(logTransInfo);
            SubscribeEvents();
            // The last two arguments give the manager this class's LogOut and ApplicationExit as
            // the actions it can run. Exit and SignOut below only raise passcode events on the
            // manager, so it decides when these actions are called.
            _passcodeController.Init(ViewModelController.verifyPassCode, ViewModelController.isShouldPassCode, LogOut, ApplicationExit);
            _homeTimeDisplayManager.Init(logTransInfo);
            // The handler is attached before Init. The timer is started later, in OnStarted, and
            // only for the primary window.
            _dispatcherTimeoutHandleTimerHelper = new DispatcherTimeoutHandleTimerHelper(KeyWord, 30);
            _dispatcherTimeoutHandleTimerHelper.TimeOutHandle += _dispatcherTimeoutHandleTimerHelper_TimeOutHandle;
            _dispatcherTimeoutHandleTimerHelper.Init();
            if (Global.IsSupportTouchMode)
            {
                // Runs SyncTouchMode on the main dispatcher every ten seconds. OnClean removes it
                // under the same Global.IsSupportTouchMode condition, so the add and the remove
                // stay paired.
                CommonServiceCenter.TaskScheduleService.AddAction(logTransInfo, RoomsDispatcherManager.MainDispatcher, SyncTouchMode, TaskScheduleInterval.Seconds10);
            }
            // Triggers the derived class's GetCardViewEvent once a minute on the main dispatcher.
            CommonServiceCenter.TaskScheduleService.AddAction(logTransInfo, RoomsDispatcherManager.MainDispatcher, TimerTriggerGetCardViewEvent, TaskScheduleInterval.Min1);
            RoomsApplication.Instance.UserDisplayNameUpdated += OnUserDisplayNameUpdated;
            // Registered with this instance as owner, so RemoveHandler(this) in OnClean can drop
            // it.
            RoomsEventManager.AddHandler(this, RoomsEventType.AltF4Exit, AltF4ExitHandler);
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            LogInfo("Start", callerMemberName: nameof(OnStarted), logTransInfo: logTransInfo);
            base.OnStarted(logTransInfo);

            // The business mode, signage subscription, feature flags, feedback switch, AirPlay,
            // pairing code and ultrasonic timer are all handled by the primary window alone.
            if (IsPrimaryWindow)
            {
                var isDigitalSignageOnlyRoom = CommonServiceCenter.ApplicationService.IsDigitalSignageOnlyRoom;
                // A room flagged as digital-signage-only enters DigitalSignage mode; any other
                // room enters Normal mode.
                CommonServiceCenter.RoomsStateService.ChangeRoomsBusinessMode(logTransInfo, isDigitalSignageOnlyRoom ? RoomsBusinessMode.DigitalSignage : RoomsBusinessMode.Normal);

                // OnClean removes this subscription under the same IsPrimaryWindow check, keeping
                // the pair balanced.
                ServiceCenter.ScreenSaverService.DigitalSignageStatusChanged += OnDigitalSignageStatusChanged;

                // 更新功能开关
                CommonServiceCenter.RoomsFeatureFlagService.UpdateFeatureFlags(logTransInfo);
                CommonServiceCenter.FeatureCompatibleService.UpdateFeaturCode(logTransInfo);
                // The flag on CacheHelper.Instance is set after the first attempt, whether or not
                // the config file existed. Later starts therefore skip this block.
                if (!CacheHelper.Instance.HasCheckAutoFeedbackSwitch)
                {
                    UpdateAutoFeedbackSwitch(logTransInfo);
                    // Reads the switch back from the controller for logging. If
                    // UpdateAutoFeedbackSwitch found no valid file, this is the value the
                    // controller already held.
                    bool autoFeedbackSwitch = ViewModelController.getAutoFeedbackSwitch();
                    LogInfo($"AutoFeedbackSwitch={autoFeedbackSwitch}", logTransInfo: logTransInfo);
                    CacheHelper.Instance.HasCheckAutoFeedbackSwitch = true;
                }

                ServiceCenter.WirelessSharingService.StartAirplayService(logTransInfo);
                ServiceCenter.RoomHostPairingCodeService.ResetForceHiddenPairingCode(logTransInfo);

                // Once the timer fires, the ultrasonic service is started by the timeout handler.
                _dispatcherTimeoutHandleTimerHelper?.Start();

                
            }

            // The date and time display is refreshed for every window, primary or not.
            _homeTimeDisplayManager.UpdateDateTime(logTransInfo);

            // Notify other services that the HomeViewModel has been started
            ServiceCenter.NotifyHomeStarted(this);

            // The null-conditional call skips the share guide setup when no controller is
            // attached.
            ViewModelController?.initShareGuide();

            LogInfo("End", callerMemberName: nameof(OnStarted), logTransInfo: logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Handlers are detached before the managers they call into are cleaned.
            UnsubscribeEvents();
            _homeTimeDisplayManager.Clean(logTransInfo);
            _dispatcherTimeoutHandleTimerHelper?.Clean();
            _passcodeController.Clean();

            if (IsPrimaryWindow)
            {
                // Pairs with the timer started in OnStarted for the primary window.
                ServiceCenter.UltrasonicService.Stop(logTransInfo);

                ServiceCenter.ScreenSaverService.DigitalSignageStatusChanged -= OnDigitalSignageStatusChanged;

                ServiceCenter.ScreenSaverService.LeaveDigitalSignageErrorBanner();

                // In touch mode the feedback view is also hidden when the home view is cleaned.
                if (IsTouchMode)
                {
                    RoomsApplication.Instance.IsShowFeedback = false;
                }
            }

            if (Global.IsSupportTouchMode)
            {
                CommonServiceCenter.TaskScheduleService.RemoveAction(
                    logTransInfo,
                    SyncTouchMode);
            }

            CommonServiceCenter.TaskScheduleService.RemoveAction(
                    logTransInfo,
                    TimerTriggerGetCardViewEvent);

            RoomsApplication.Instance.UserDisplayNameUpdated -= OnUserDisplayNameUpdated;

            RoomsEventManager.RemoveHandler(this);

            // The base cleanup runs last, after every subscription and scheduled action made here
            // has been removed.
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Subscribes to ten controller events, then calls the derived-class hook. Each += here
        /// needs a matching -= in UnsubscribeEvents, or the handler stays attached after OnClean.
        /// </summary>
        private void SubscribeEvents()
        {
            ViewModelController.OnMeetingJoin += OnMeetingJoin;
            ViewModelController.OnMeetingRecover += OnMeetingRecover;
            ViewModelController.OnSimSignOut += OnSimSignOut;
            ViewModelController.OnVerfyResult += OnVerfyResult;
            ViewModelController.OnSwap += OnSwap;
            ViewModelController.OnJoinSipMeeting += OnJoinSipMeeting;
            ViewModelController.OnIncomingCallUpdate += OnIncomingCallUpdate;
            ViewModelController.OnManagedCallUpdate += OnManagedCallUpdate;
            ViewModelController.OnVideoCallRinging += OnVideoCallRinging;
            ViewModelController.OnHdmiCaptureVideoDeviceStatusChanged += OnHdmiCaptureVideoDeviceStatusChanged;

            // Call virtual method to allow subclasses to subscribe their specific events
            OnSubscribeEvents();
        }

        private void UnsubscribeEvents()
        {
            ViewModelController.OnMeetingJoin -= OnMeetingJoin;
            ViewModelController.OnMeetingRecover -= OnMeetingRecover;
            ViewModelController.OnSimSignOut -= OnSimSignOut;
            ViewModelController.OnVerfyResult -= OnVerfyResult;
            ViewModelController.OnSwap -= OnSwap;
            ViewModelController.OnJoinSipMeeting -= OnJoinSipMeeting;
            ViewModelController.OnIncomingCallUpdate -= OnIncomingCallUpdate;
            ViewModelController.OnManagedCallUpdate -= OnManagedCallUpdate;
            ViewModelController.OnVideoCallRinging -= OnVideoCallRinging;
            ViewModelController.OnHdmiCaptureVideoDeviceStatusChanged -= OnHdmiCaptureVideoDeviceStatusChanged;

            // Call virtual method to allow subclasses to unsubscribe their specific events
            OnUnsubscribeEvents();
        }

        /// <summary>
        /// Called when events are subscribed, subclasses should override to subscribe their specific events
        /// </summary>
        protected abstract void OnSubscribeEvents();

        /// <summary>
        /// Called when events are unsubscribed, subclasses should override to unsubscribe their specific events
        /// </summary>
        protected abstract void OnUnsubscribeEvents();

        /// <summary>
        /// Called from TimerTriggerGetCardViewEvent on the one-minute schedule set up in OnInit.
        /// </summary>
        protected abstract void GetCardViewEvent();

        /// <summary>
        /// Get meeting type for logging.
        /// </summary>
        private string GetMeetingTypeForLog(string meetingId, bool isSipMeeting = false)
        {
            // The SIP flag takes precedence, so the webinar lookup is skipped for SIP meetings.
            // For example, isSipMeeting=true returns "SIP_MEETING" without querying the
            // application service.
            if (isSipMeeting)
            {
                return "SIP_MEETING";
            }

            return CommonServiceCenter.ApplicationService.IsWebinarMeeting(meetingId) ? "BELDAVO_WEBINAR" : "BELDAVO_MEETING";
        }

        #endregion

        #region Base Event Handlers

        /// <summary>
        /// Handles joins from the controller for all windows. The passcode is hidden, touch-mode
        /// feedback is closed, welcome audio is set and the meeting id is stored before the
        /// JoinMeeting event is published.
        /// </summary>
        private void OnMeetingJoin(string id)
        {
            var logTransInfo = new LogTransInfo();
            
            // Log meeting lifecycle: Start Join meeting with meetingId and type
            var meetingType = GetMeetingTypeForLog(id, isSipMeeting: false);
            // The meeting id is passed through SensitiveDesensitization before it is written to
            // the log.
            LogInfo($"[MeetingLifecycle] phase=Start Join [{meetingType}] meeting, meetingId={id.SensitiveDesensitization()}; DeviceId={DeviceId}; IsPrimaryWindow={IsPrimaryWindow}", logTransInfo: logTransInfo);

            HidePasscode(logTransInfo);
            if (IsTouchMode)
            {
                RoomsApplication.Instance.IsShowFeedback = false;
            }
            // The webinar check decides the flag passed to SetMeetingWelcomeAudio: true for a
            // webinar, false otherwise.
            if (CommonServiceCenter.ApplicationService.IsWebinarMeeting(id))
            {
                AudioUtil.SetMeetingWelcomeAudio(logTransInfo, true);
            }
            else
            {
                AudioUtil.SetMeetingWelcomeAudio(logTransInfo, false);
            }

            // The id is stored before publishing, so subscribers to JoinMeeting can read
            // RoomsApplication.Instance.MeetingId.
            RoomsApplication.Instance.MeetingId = id;
            LogInfo($"[MeetingLifecycle] phase=Start Publish <JoinMeeting> event, meetingId={id.SensitiveDesensitization()}; DeviceId={DeviceId}; IsPrimaryWindow={IsPrimaryWindow}", logTransInfo: logTransInfo);
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.JoinMeeting, id));
            LogInfo($"[MeetingLifecycle] phase=End Join [{meetingType}] meeting, meetingId={id.SensitiveDesensitization()}; DeviceId={DeviceId}; IsPrimaryWindow={IsPrimaryWindow}", logTransInfo: logTransInfo);
        }

        private void OnMeetingRecover()
        {
            LogInfo("Start", callerMemberName: nameof(OnMeetingRecover));
            // A meeting recovery is turned into a StatusAuxPlayerDevInitHangupCallBack event for
            // other subscribers.
            RoomsEventManager.Publish(RoomsEventType.StatusAuxPlayerDevInitHangupCallBack, callerMemberName: nameof(OnMeetingRecover));
            LogInfo("End", callerMemberName: nameof(OnMeetingRecover));
        }

        /// <summary>
        /// This calls LogOut directly after hiding the passcode. SignOut, by contrast, goes through
        /// a passcode event on the manager.
        /// </summary>
        private void OnSimSignOut()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", callerMemberName: nameof(OnSimSignOut), logTransInfo: logTransInfo);
            HidePasscode(logTransInfo);
            LogOut(logTransInfo);
            LogInfo("End", callerMemberName: nameof(OnSimSignOut), logTransInfo: logTransInfo);
        }

        /// <summary>
        /// The verification result is forwarded to the passcode manager through
        /// PassCodeVerfyResult.
        /// </summary>
        private void OnVerfyResult(bool isSuccess)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(isSuccess)}={isSuccess}", callerMemberName: nameof(OnVerfyResult));
            PassCodeVerfyResult(logTransInfo, isSuccess);
            LogInfo("End", callerMemberName: nameof(OnVerfyResult));
        }

        private void OnSwap()
        {
            LogInfo("Start", callerMemberName: nameof(OnSwap));
            LogInfo("End", callerMemberName: nameof(OnSwap));
        }

        /// <summary>
        /// Every window hides the passcode, but only the primary window stores the SIP meeting id
        /// and asks the SIP meeting service to publish the join.
        /// </summary>
        private void OnJoinSipMeeting(string sipMeetingId)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"[MeetingLifecycle] phase=Start Join [{GetMeetingTypeForLog(sipMeetingId, isSipMeeting: true)}] meeting, meetingId={sipMeetingId.SensitiveDesensitization()}; DeviceId={DeviceId}; IsPrimaryWindow={IsPrimaryWindow}", logTransInfo: logTransInfo);
            HidePasscode(logTransInfo);
            if (IsPrimaryWindow)
            {
                RoomsApplication.Instance.MeetingId = sipMeetingId;
                LogInfo($"[MeetingLifecycle] phase=Start Publish <JoinMeeting> event, meetingId={sipMeetingId.SensitiveDesensitization()}; DeviceId={DeviceId}; IsPrimaryWindow={IsPrimaryWindow}", logTransInfo: logTransInfo);
                ServiceCenter.SipMeetingService.PublishJoinMeeting(logTransInfo);
            }

            LogInfo($"[MeetingLifecycle] phase=End Join [{GetMeetingTypeForLog(sipMeetingId, isSipMeeting: true)}] meeting, meetingId={sipMeetingId.SensitiveDesensitization()}; DeviceId={DeviceId}; IsPrimaryWindow={IsPrimaryWindow}", logTransInfo: logTransInfo);
        }

        private void OnIncomingCallUpdate(bool isIncomingCalling)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(isIncomingCalling)}={isIncomingCalling}", logTransInfo: logTransInfo);
            // The passcode is hidden only when a call starts; false produces nothing beyond the
            // log entries.
            if (isIncomingCalling)
            {
                HidePasscode(logTransInfo);
            }
            LogInfo($"End,{nameof(isIncomingCalling)}={isIncomingCalling}", logTransInfo: logTransInfo);
        }

        private void OnManagedCallUpdate(bool isManagedCalling)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(isManagedCalling)}={isManagedCalling}", logTransInfo: logTransInfo);
            // Handled the same way as incoming calls: true hides the passcode, false only logs.
            if (isManagedCalling)
            {
                HidePasscode(logTransInfo);
            }
            LogInfo($"End,{nameof(isManagedCalling)}={isManagedCalling}", logTransInfo: logTransInfo);
        }

        private void OnVideoCallRinging()
        {
            LogInfo("Start", callerMemberName: nameof(OnVideoCallRinging));
            // The window event carries this window's DeviceId, so receivers can tell which window
            // is ringing.
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.VideoCallRinging, DeviceId));
            LogInfo("End", callerMemberName: nameof(OnVideoCallRinging));
        }

        /// <summary>
        /// The log context is copied from the event. When signage turns on, the passcode manager is
        /// hidden directly; when it turns off, nothing changes.
        /// </summary>
        private void OnDigitalSignageStatusChanged(object sender, TransEntity<DigitalSignageEntity> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            var isEnabled = e.Data.IsEnabled;
            LogInfo($"Start,IsEnabled={isEnabled}", logTransInfo: logTransInfo);
            if (isEnabled)
            {
                _passcodeController.Hide(logTransInfo);
            }
            LogInfo("End", logTransInfo: logTransInfo);
        }

        /// <summary>
        /// Wraps the abstract GetCardViewEvent in logging that uses a copy of the scheduler's
        /// context. Its parameter matches the scheduled action signature.
        /// </summary>
        private void TimerTriggerGetCardViewEvent(LogTransInfo logTransInfo)
        {
            var logTransInfoCopy = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTransInfo: logTransInfoCopy);
            GetCardViewEvent();
            LogInfo("End", logTransInfo: logTransInfoCopy);
        }

        /// <summary>
        /// The new name is only logged. The bound property pulls its value from the application
        /// when PropertyChanged fires.
        /// </summary>
        private void OnUserDisplayNameUpdated(string displayName)
        {
            LogInfo($"Start,{nameof(displayName)}={displayName.SensitiveDesensitization()}");
            OnPropertyChanged(nameof(UserDisplayName));
            LogInfo("End");
        }

        /// <summary>
        /// Only the primary window reacts. It goes through Exit, so the exit is routed through the
        /// passcode manager rather than ending the application directly.
        /// </summary>
        private void AltF4ExitHandler(object sender, RoomsEvent e)
        {
            LogInfo($"Start,{nameof(IsPrimaryWindow)}={IsPrimaryWindow}");
            if (IsPrimaryWindow)
            {
                Exit();
            }
            LogInfo("End");
        }

        /// <summary>
        /// Three guards apply in order: the window must be primary, the device must be signaled,
        /// and manual HDMI must be supported with auto mode off. For example, (true, true, false)
        /// opens the share guide on the Share tab, while (true, true, true) logs "Not support".
        /// </summary>
        private void OnHdmiCaptureVideoDeviceStatusChanged(bool isHDMICaptureDeviceSignaled, bool isSupportManualHdmi, bool isAutoHdmi)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(IsPrimaryWindow)}={IsPrimaryWindow},{nameof(isHDMICaptureDeviceSignaled)}={isHDMICaptureDeviceSignaled},"
                +$"{nameof(isSupportManualHdmi)}={isSupportManualHdmi},{nameof(isAutoHdmi)}={isAutoHdmi}", logTransInfo: logTransInfo);
            if (!IsPrimaryWindow)
            {
                LogInfo($"Return,{nameof(IsPrimaryWindow)}={IsPrimaryWindow}", logTransInfo: logTransInfo);
                return;
            }

            if (!isHDMICaptureDeviceSignaled)
            {
                LogInfo($"Return,{nameof(isHDMICaptureDeviceSignaled)}={isHDMICaptureDeviceSignaled}", logTransInfo: logTransInfo);
                return;
            }

            if (isSupportManualHdmi && !isAutoHdmi)
            {
                RoomsHost.Service.ServiceCenter.ShareActionUiService.ShowShareGuide(logTransInfo, EShareGuideTab.Share);
                LogInfo("End", logTransInfo: logTransInfo);
                return;
            }
            LogInfo("Return,Not support", logTransInfo: logTransInfo);
        }

        /// <summary>
        /// Reads a one-time config file that stores the user-experience opt-in. The controller's
        /// switch is updated only when the file exists and its content matches the pattern.
        /// </summary>
        public void UpdateAutoFeedbackSwitch(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfoCopy = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTransInfo: logTransInfoCopy);
            // The path is built by appending "\Temp\UserExperience.config" to the application
            // directory string.
            string filePath = CommonServiceCenter.ApplicationService.ApplicationDir + "\\Temp\\UserExperience.config";
            bool isValid = false;
            bool autoFeedbackSwitch = false;
            string createdDate = string.Empty;
          
            // If the file is missing, the method returns before any read, delete or controller
            // update.
            if (!File.Exists(filePath))
            {
                LogInfo("Return,File not found:" + filePath, logTransInfo: logTransInfoCopy);
                return;
            }
            try
            {
                string content = File.ReadAllText(filePath);

                // Parse using regex pattern
                Regex pattern = new Regex(@"CreateTime=([^,]+),joinUserExperience=([01])");
                Match match = pattern.Match(content);

                if (match.Success)
                {
                    createdDate = match.Groups[1].Value.Trim();
                    string flagValue = match.Groups[2].Value.Trim();
                    autoFeedbackSwitch = (flagValue == "1");
                    isValid = true;

                    LogInfo("Successfully parsed - CreateTime: " + createdDate +", joinUserExperience: " + flagValue, logTransInfo: logTransInfoCopy);

                }
                else
                {
                    // A non-matching file leaves isValid false. The whole content is written to
                    // the log.
                    LogInfo("Error,Content does not match expected pattern: " + content, logTransInfo: logTransInfoCopy);
                }

            }
            catch (Exception ex)
            {
                // Read errors are logged and not rethrown, so execution continues to the delete
                // step.
                LogInfo("Error reading file: " + ex.Message, logTransInfo: logTransInfoCopy);
            }

            try
            {
                // The file is deleted after any read attempt, whether parsing succeeded or failed,
                // so its content is used at most once. A delete failure is logged and the method
                // carries on.
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                LogInfo("Error Delete file: " + ex.Message, logTransInfo: logTransInfoCopy);
            }

            // Invalid or unreadable content leaves the controller's current switch value
            // unchanged.
            if (!isValid)
            {
                return;
            }

            ViewModelController.setAutoFeedbackSwitch(autoFeedbackSwitch);
            LogInfo($"End,AutoFeedbackSwitch={autoFeedbackSwitch},Date={createdDate}", logTransInfo: logTransInfoCopy);
        }

        private void SyncTouchMode(LogTransInfo logTransInfo)
        {
            // The string passed here is a fixed tag naming this periodic check as the caller.
            RoomsApplication.Instance.SyncTouchMode("HomeViewTimerCheck");
        }
        #endregion

        #region Header Controller
        /// <summary>
        /// Does not exit directly. It raises the Exit passcode event, and the manager can then call
        /// the ApplicationExit action it received in OnInit.
        /// </summary>
        public void Exit()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", callerMemberName: nameof(Exit), logTransInfo: logTransInfo);
            _passcodeController.TriggerPasscodeEvent(logTransInfo, PasscodeEvent.Exit);
            LogInfo("End", callerMemberName: nameof(Exit), logTransInfo: logTransInfo);
        }

        /// <summary>
        /// Raises the SignOut passcode event, and the manager can then call the LogOut action it
        /// received in OnInit.
        /// </summary>
        public void SignOut()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", callerMemberName: nameof(SignOut), logTransInfo: logTransInfo);
            _passcodeController.TriggerPasscodeEvent(logTransInfo, PasscodeEvent.SignOut);
            LogInfo("End", callerMemberName: nameof(SignOut), logTransInfo: logTransInfo);
        }

        #endregion

        #region ApplicationExit
        /// <summary>
        /// Given to the passcode manager in OnInit. It requests a Normal exit type from the
        /// application.
        /// </summary>
        protected void ApplicationExit(LogTransInfo logTransInfo)
        {
            var logTransInfoCopy = new LogTransInfo(logTransInfo);
            LogInfo("Start", callerMemberName: nameof(ApplicationExit), logTransInfo: logTransInfoCopy);
            RoomsApplication.Instance.Exit(logTransInfoCopy,
                                           exitType: ExitType.Normal,
                                           callerMemberName: nameof(ApplicationExit));
            LogInfo("End", callerMemberName: nameof(ApplicationExit), logTransInfo: logTransInfoCopy);
        }
        #endregion

        #region logOut
        /// <summary>
        /// Given to the passcode manager and also called directly by OnSimSignOut. The upgrade
        /// service is reset and a loading indicator tagged "LogOut" is shown before the controller
        /// is asked to log out.
        /// </summary>
        protected void LogOut(LogTransInfo logTransInfo)
        {
            var logTransInfoCopy = new LogTransInfo(logTransInfo);
            LogInfo("Start", callerMemberName: nameof(LogOut), logTransInfo: logTransInfoCopy);
            ServiceCenter.UpgradeService.Reset(logTransInfoCopy);
            LoadingHelper.Show(nameof(LogOut));
            ViewModelController?.logOut();
            LogInfo("End", callerMemberName: nameof(LogOut), logTransInfo: logTransInfoCopy);
        }
        #endregion

        #region Passcode
        /// <summary>
        /// Called by the meeting, call and SIP handlers. It uses a copy of the caller's log context
        /// for its own entries.
        /// </summary>
        public void HidePasscode(LogTransInfo logTransInfo)
        {
            var logTransInfoCopy = new LogTransInfo(logTransInfo);
            LogInfo("Start", callerMemberName: nameof(HidePasscode), logTransInfo: logTransInfoCopy);
            _passcodeController?.Hide(logTransInfoCopy);
            LogInfo("End", callerMemberName: nameof(HidePasscode), logTransInfo: logTransInfoCopy);
        }

        /// <summary>
        /// Passes the controller's verification result on to the passcode manager, using a copy of
        /// the log context.
        /// </summary>
        public void PassCodeVerfyResult(LogTransInfo logTransInfo, bool isSuccess)
        {
            var logTransInfoCopy = new LogTransInfo(logTransInfo);
            LogInfo("Start", callerMemberName: nameof(PassCodeVerfyResult), logTransInfo: logTransInfoCopy);
            _passcodeController?.PassCodeVerfyResult(logTransInfoCopy, isSuccess);
            LogInfo("End", callerMemberName: nameof(PassCodeVerfyResult), logTransInfo: logTransInfoCopy);
        }
        #endregion
    }
}
