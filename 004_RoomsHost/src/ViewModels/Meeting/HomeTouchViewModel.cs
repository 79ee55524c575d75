/*
 * Drives the touch variant of the home screen through a UITouchHomeControlPanelController that it
 * owns for its whole lifetime. The controller is set up in OnInit and cleaned in OnClean, and its
 * three events update the cancel-alert flag and share-button flag or show a local-share error
 * dialog. Card events are fetched by asking the controller for its card list. On the primary
 * window, starting the view also reports a touch-home-screen status to data tracking.
 */
using RoomsHost.Common.UIControllers;
using RoomsHost.I18N;
using RoomsHost.UserControls.Dialog;
using RoomsHost.Utils;
using DranoNex;
using DranoNex.ViewModels;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.Tracking;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Meeting
{
    public class HomeTouchViewModel : HomeBaseViewModel
    {
        /// <summary>
        /// Created with the view model and never replaced, so handlers added in OnSubscribeEvents
        /// and removed in OnUnsubscribeEvents always refer to the same controller instance.
        /// </summary>
        public UITouchHomeControlPanelController HomeTouchControlPanelController { get; private set; } = new UITouchHomeControlPanelController();
        /// <summary>
        /// Starts true and keeps that value until OnInit reads the real value from the controller.
        /// </summary>
        private bool isShowShareButton = true;
        /// <summary>
        /// Holds the dialog only while one error is being shown; it is reset to null right after
        /// ShowDialog.
        /// </summary>
        private IMessageDialog? noInternetDialog = null;
        private bool isCancelAlert = false;
        public bool IsCancelAlert
        {
            get => isCancelAlert;
            private set => OnPropertyChanged(ref isCancelAlert, value);
        }
        public bool IsShowShareButton
        {
            get => isShowShareButton;
            private set => OnPropertyChanged(ref isShowShareButton, value);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            LogInfo("Start", "OnInit");
            // base.OnInit runs before the controller is initialized, and the share-button flag is
            // read only after Init.
            base.OnInit(logTransInfo);
            HomeTouchControlPanelController.Init();
            IsShowShareButton = HomeTouchControlPanelController.isShowLcoalShareButton();
            LogInfo("End", "OnInit");
        }

        //设置启动
        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            LogInfo("Start", "OnStarted");
            base.OnStarted(logTransInfo);
            // Only the primary window reports the touch-home status, so a secondary window does
            // not add a second tracking entry.
            if (IsPrimaryWindow)
            {
                DataTracking.RoomHostStatus.TouchHomeScreen();
            }
            LogInfo("End", "OnStarted");

        }

        //设置销毁
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // The controller is cleaned before the base class cleans this view model.
            HomeTouchControlPanelController.Clean();
            base.OnClean(logTransInfo);
        }
        protected override void OnUnsubscribeEvents()
        {
            // Removes exactly the three handlers added in OnSubscribeEvents; a handler added there
            // must also be removed here.
            HomeTouchControlPanelController.OnUpdateLocalShareAlertStatus -= OnUpdateLocalShareAlertStatus;
            HomeTouchControlPanelController.OnShowStartPresentationError -= OnShowStartPresentationError;
            HomeTouchControlPanelController.OnUpdateLocalShareButtonStatus -= OnUpdateLocalShareButtonStatus;
        }

        //设置事件
        protected override void OnSubscribeEvents()
        {
            HomeTouchControlPanelController.OnUpdateLocalShareAlertStatus += OnUpdateLocalShareAlertStatus;
            HomeTouchControlPanelController.OnShowStartPresentationError += OnShowStartPresentationError;
            HomeTouchControlPanelController.OnUpdateLocalShareButtonStatus += OnUpdateLocalShareButtonStatus;
        }

        protected override void GetCardViewEvent()
        {
            // The touch variant gets its cards through this view model's own controller.
            HomeTouchControlPanelController.getCardViewEventList();
        }
        //是否显示取消提示
        private void OnUpdateLocalShareAlertStatus(bool isShow)
        {
            LogInfo($"Start,isLocalShareAlert={isShow}", "OnUpdateLocalShareAlertStatus");
            // Raised by the controller; true shows the cancel alert and false hides it.
            IsCancelAlert = isShow;
            LogInfo("End", "OnUpdateLocalShareAlertStatus");

        }
        //是否显示分享按钮
        private void OnUpdateLocalShareButtonStatus(bool isShow)
        {
            LogInfo($"Start,isLocalShareButton={isShow}", "OnUpdateLocalShareButtonStatus");
            IsShowShareButton = isShow;
            LogInfo("End", "OnUpdateLocalShareButtonStatus");
        }
        //本地共享错误提示
        private void OnShowStartPresentationError(bool timeout, bool isMeetingIdEmpty, EMeetingErrorStatus meetingErrorStatus)
        {
            LogInfo($"Start,timeout={timeout}, isMeetingIdEmpty={isMeetingIdEmpty}, meetingErrorStatus={meetingErrorStatus}", "OnShowStartPresentationError");
            var title = I18NKeys.TouchLocalShareErrorTitle.GetLocalizationString();
            string content=string.Empty;
            // A timeout reported by the flag takes precedence over meetingErrorStatus, whose value
            // is then not consulted.
            if (timeout)
            {
                content = I18NKeys.TouchLocalShareTimeoutErrorText.GetLocalizationString();
            }
            else
            {
                switch (meetingErrorStatus)
                {
                    case EMeetingErrorStatus.EMeetingErrorStatusTimeOut:
                        content = I18NKeys.TouchLocalShareTimeoutErrorText.GetLocalizationString();
                        break;
                    case EMeetingErrorStatus.EMeetingErrorStatusUsedUp:
                        content = I18NKeys.TouchLocalShareMeetingLimitationErrorText.GetLocalizationString();
                        break;
                    // Server, applet, capability-report and meeting-creation failures all share
                    // the same server-error text.
                    case EMeetingErrorStatus.EMeetingErrorStatusRequestServerFailed:
                    case EMeetingErrorStatus.EMeetingErrorStatusRequestAppletFailed:
                    case EMeetingErrorStatus.EMeetingErrorStatusReportCapabilitiesFailed:
                    case EMeetingErrorStatus.EMeetingErrorStatusCreateMeetingFailed:
                        content = I18NKeys.TouchLocalShareServerErrorText.GetLocalizationString();
                        break;
                    case EMeetingErrorStatus.EMeetingErrorStatusUnknow:
                        content = I18NKeys.TouchLocalShareUnknownErrorText.GetLocalizationString();
                        break;
                    // Any status not listed above gets the generic default error text.
                    default:
                        content = I18NKeys.TouchLocalShareDefaultErrorText.GetLocalizationString();
                        break;
                }
            }
            // Because the field is reset after each display, this check always builds a fresh
            // dialog with the title and content computed for this error.
            if (noInternetDialog == null)
            {
                noInternetDialog= DialogUtil.GetSimpleDialog(title, content);
            }
            noInternetDialog.ShowDialog();
            noInternetDialog = null;
            LogInfo("End", "OnShowStartPresentationError");
        }
    }
}
