/*
 * Shared service for a settings panel: it owns a TsHomeSettingViewModel and a
 * SettingPasscodeManger and forwards toast display to the TouchContainerPanel. Settings entries
 * route protected changes through VerifyAuthorityAndInvoke, which hands the decision and the
 * action to run to the passcode manager. Init subscribes to the view model's lock-alert,
 * lock-toast and network events, then initializes the manager and then the view model; Clean
 * removes those handlers and cleans both in the same order. Lock warnings from the view model
 * become message toasts, and sign-out and exit both go through the passcode check.
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.UserControls.Toast;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.Settings.Entity
{
    public class RoomsSettingsContoller : ViewModelBase
    {
        private TsHomeSettingViewModel _tsHomeSettingViewModel;
        private SettingPasscodeManger _settingPasscodeManger;
        private TouchContainerPanel _containerPanel;

        /// <summary>
        /// Raised by SetMoveable with the requested flag.
        /// </summary>
        public event EventHandler<bool> MoveableChanging;

        public TsHomeSettingViewModel SettingsViewModel { get { return _tsHomeSettingViewModel; } }
        public bool IsInMeeting { get; private set; }
        public RoomsSettingsContoller(TouchContainerPanel touchContainerPanel,bool isInMeeting)
        {
            IsInMeeting = isInMeeting;
            _containerPanel = touchContainerPanel;
            _tsHomeSettingViewModel = new TsHomeSettingViewModel();
           
            // The manager receives the view model plus ShowMainToast and the parameterless
            // ClearMainToast, so its prompts use the same main toast layer as this controller.
            _settingPasscodeManger = new SettingPasscodeManger(SettingsViewModel,ShowMainToast,ClearMainToast);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);

            // Handlers are attached before the view model's Init runs, so events it raises while
            // initializing reach this controller.
            _tsHomeSettingViewModel.OnShowLockAlert += OnShowWillLockAlert;
            _tsHomeSettingViewModel.OnShowLockToast += OnShowLockedToast;
            _tsHomeSettingViewModel.OnNetworkUpdate += OnNetworkUpdate;


            _settingPasscodeManger.Init(logTransInfo);
            _tsHomeSettingViewModel.Init();
        }

        private void OnNetworkUpdate(bool isAvaiable)
        {
        }

        /// <summary>
        /// Handles the view model's lock-toast event: it records the timeout in tracking and then
        /// shows the locked notice.
        /// </summary>
        private void OnShowLockedToast()
        {
            LogTransInfo transInfo = new LogTransInfo();
            LogInfo("Start", transInfo);
            DataTracking.SettingsTracking.PasscodeTimeout();
            ShowLockedToast(transInfo);
            LogInfo("End", transInfo);
        }

        private void OnShowWillLockAlert()
        {
            LogTransInfo transInfo = new LogTransInfo();
            LogInfo("Start", transInfo);

            ShowWillLockAlert(transInfo);
            LogInfo("End", transInfo);
        }

     
        protected override void OnLoadDefaultValues(LogTransInfo logTransInfo)
        {
            base.OnLoadDefaultValues(logTransInfo);
            
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // The same three handlers are removed so the view model stops calling into this
            // controller after cleanup.
            _tsHomeSettingViewModel.OnShowLockAlert -= OnShowWillLockAlert;
            _tsHomeSettingViewModel.OnShowLockToast -= OnShowLockedToast;
            _tsHomeSettingViewModel.OnNetworkUpdate -= OnNetworkUpdate;

            _settingPasscodeManger.Clean(logTransInfo);
            _tsHomeSettingViewModel.Clean();
            base.OnClean(logTransInfo);
        }


        private void ShowLockedToast(LogTransInfo logTransInfo)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", transInfo);

            var toast = MessageBoxToast.GetSimpleMessageBoxToast(I18NKeys.TouchSettingsLockedAlertTitle,
                I18NKeys.TouchSettingsLockedAlertMessage,
                I18NKeys.TouchSettingsLockedAlertButton, ClearMainToast);

            // The notice is cleared by its button or by the timer set with 5000, whichever fires
            // first.
            toast.InitTimerAction(5000, ClearMainToast);
            ShowMainToast(transInfo, toast);

            LogInfo("End", transInfo);
        }

        /// <summary>
        /// Button action of the will-lock alert. It tracks the choice, restarts the passcode lock
        /// timer, and closes the alert.
        /// </summary>
        private void StayUnlocked()
        {
            
            DataTracking.SettingsTracking.StayUnlockedPasscode();
           
            _tsHomeSettingViewModel.resetPassCodeLockTimer();
            ClearMainToast();
        }

       

        private void ShowWillLockAlert(LogTransInfo logTransInfo)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", transInfo);

            var toast = MessageBoxToast.GetSimpleMessageBoxToast(I18NKeys.TouchSettingsWillLockAlertTitle,
                I18NKeys.TouchSettingsWillLockAlertMessage,
                I18NKeys.TouchSettingsWillLockAlertButton, StayUnlocked);

            ShowMainToast(transInfo, toast);
            LogInfo("End", transInfo);
        }

        /// <summary>
        /// Builds its token like the entry-level ExcuteAction but with this controller's type and
        /// hash, for example "RoomsSettingsContoller-4711-LogOut-9c1e". Unlike that method, the
        /// caller supplies the mode and panel action.
        /// </summary>
        public void ExcuteAction(Utils.Logger.LogTransInfo logTransInfo, string propertyName, VerifyAuthorityMode mode, SettingPanelAction settingPanelAction, Action passAction)
        {
            Utils.Logger.LogTransInfo transInfo = new Utils.Logger.LogTransInfo(logTransInfo);
            LogInfo($"VerifyAuthorityMode={mode},Start", transInfo);
            string appendValue = Guid.NewGuid().ToString().Substring(0, 4);
            string token = $"{GetType().Name}-{GetHashCode()}-{propertyName}-{appendValue}";
            VerifyAuthorityAndInvoke(transInfo, mode, settingPanelAction, token, passAction);
            LogInfo($"token={token},End", transInfo);
        }

        public void VerifyAuthorityAndInvoke(LogTransInfo logTransInfo, VerifyAuthorityMode mode, SettingPanelAction settingPanelAction, string token, Action passAction)
        {
            _settingPasscodeManger.VerifyAuthorityAndInvoke(logTransInfo, mode, settingPanelAction, token, passAction);
        }
        public void ApplicationLogOut()
        {
            LogTransInfo transInfo = new LogTransInfo();
            LogInfo("Start", transInfo);
            // Sign-out always requests Passcode mode with the SignOut panel action and passes
            // LogOut for the manager to run.
            ExcuteAction(transInfo, nameof(LogOut), VerifyAuthorityMode.Passcode, SettingPanelAction.SignOut, LogOut);
            LogInfo("End", transInfo);
        }
        private void LogOut()
        {
            LogInfo("Start");
            _tsHomeSettingViewModel?.logOut();
            LogInfo("End");
        }

        public void ApplicationExit()
        {
            LogTransInfo transInfo = new LogTransInfo();
            LogInfo("Start", transInfo);
            // The token uses the name "Exit" and the Exit panel action, again in Passcode mode.
            ExcuteAction(transInfo, nameof(RoomsApplication.Exit), VerifyAuthorityMode.Passcode, SettingPanelAction.Exit, Exit);
            LogInfo("End", transInfo);
        }

        private void Exit()
        {
            LogTransInfo transInfo = new LogTransInfo();
            LogInfo("Start", transInfo);
            // Exit starts a fresh log transaction instead of reusing ApplicationExit's, because
            // the callback takes no parameters.
            RoomsApplication.Instance.Exit(transInfo, ExitType.MetricsHome);
            LogInfo("End", transInfo);
        }




       


        public void ShowBodyToast(LogTransInfo logTransInfo, RoomsUserControl element)
        {
            _containerPanel.ShowBodyToast(logTransInfo, element);
        }
        public void ClearBodyToast(LogTransInfo logTransInfo)
        {
            _containerPanel.ClearBodyToast(logTransInfo);
        }

        public void ShowMainToast(LogTransInfo logTransInfo, RoomsUserControl element)
        {
            _containerPanel.ShowMainToast(logTransInfo, element);
        }
        public void ClearMainToast(LogTransInfo logTransInfo)
        {
            _containerPanel.ClearMainToast(logTransInfo);
        }

        /// <summary>
        /// Parameterless overload used as a callback by toasts and the passcode manager. Each call
        /// starts a new log transaction.
        /// </summary>
        private void ClearMainToast()
        {
            LogTransInfo transInfo = new LogTransInfo();
            _containerPanel.ClearMainToast(transInfo);
        }

       

        public void ShowThumbsUpToast(LogTransInfo logTransInfo)
        {
            // The child transaction keeps the caller's trace, and the toast's timeout callback
            // reuses it when clearing the body toast.
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            Log.Instance.Info("OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting", transToken);
            // The thumbs-up toast clears the body toast 3000 ms after it is initialized.
            var toast = new ImageToast(ToastImageType.ThumbsUp, I18NKeys.ToastThumbsUpThanksForFeedback, 3000, () =>
            {
                ClearBodyToast(transToken);
            });
            ShowBodyToast(transToken, toast);
        }

        /// <summary>
        /// Listeners receive the flag synchronously. If none are subscribed, only the log lines
        /// run.
        /// </summary>
        public void SetMoveable(bool isEnable)
        {
            LogInfo($"isEnable={isEnable},Start");
            MoveableChanging?.Invoke(this, isEnable);
            LogInfo($"isEnable={isEnable},End");
        }
    }
}
