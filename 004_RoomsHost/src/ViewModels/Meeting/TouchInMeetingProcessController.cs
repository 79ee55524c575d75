/*
 * Shows a touch in-meeting process view inside a host Grid when the meeting reports a password
 * prompt, join-before-host or waiting-room state, and sends the view's join, leave, meeting-info
 * and denied-alert clicks back to ViewModelController. OnInit subscribes to the room events, the
 * controller callbacks and the view's click events, and OnClean removes the same subscriptions and
 * then empties the panel. SetProcessViewPanel must run before any state callback or OnClean,
 * because ShowProcessView and CleanProcessView use the panel without a null check. One view
 * instance is reused for the controller's lifetime and is put into the panel only while the panel
 * is empty.
 */
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.Tracking;
using RoomsHost.UserControls.Touch.InmeetingProcess;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System.Windows.Controls;

namespace RoomsHost.ViewModels.Meeting
{
    public class TouchInMeetingProcessController : ViewModelBase<UITsInmeetingProcessViewModel>
    {
        /// <summary>
        /// Created together with the controller and reused across every show and clean cycle; its
        /// click events are wired in OnInit and unwired in OnClean.
        /// </summary>
        private TouchInmeetingProcessView _touchInMeetingProcessView = new TouchInmeetingProcessView();
        /// <summary>
        /// Host panel supplied by SetProcessViewPanel; it stays null until then, and
        /// ShowProcessView and CleanProcessView would throw on it.
        /// </summary>
        private Grid _touchProcessViewPanel;

        public void SetProcessViewPanel(Grid touchProcessViewPanel)
        {
            _touchProcessViewPanel = touchProcessViewPanel;
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // Only the two denied-alert event types are routed to ViewModeHandler; every other
            // room event is left to other handlers.
            RoomsEventType[] messages = new RoomsEventType[]
            {
                RoomsEventType.WR_DeniedAlert_Show,
                RoomsEventType.WR_DeniedAlert_Hide
            };
            RoomsEventManager.AddHandler(this, messages, ViewModeHandler);
            ViewModelController.OnMeetingRequirePassword += TsInMeetingProcessViewModel_OnMeetingRequirePassword;
            ViewModelController.OnUpdateCurMeetingErrorType += TsInMeetingProcessViewModel_OnUpdateCurMeetingErrorType;
            _touchInMeetingProcessView.JoinClicked += TouchInMeetingProcessView_JoinClicked;
            _touchInMeetingProcessView.LeaveClicked += TouchInMeetingProcessView_LeaveClicked;
            _touchInMeetingProcessView.MeetingInfoClicked += TouchInMeetingProcessView_MeetingInfoClicked;
            _touchInMeetingProcessView.DeniedAlertClicked += TouchInMeetingProcessView_DeniedAlertClicked;
            _touchInMeetingProcessView.Initialize(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Teardown follows OnInit in the same groups: room events, view clicks and view clean,
            // then controller callbacks, then the panel is emptied before base cleanup.
            RoomsEventManager.RemoveHandler(this);
            _touchInMeetingProcessView.JoinClicked -= TouchInMeetingProcessView_JoinClicked;
            _touchInMeetingProcessView.LeaveClicked -= TouchInMeetingProcessView_LeaveClicked;
            _touchInMeetingProcessView.MeetingInfoClicked -= TouchInMeetingProcessView_MeetingInfoClicked;
            _touchInMeetingProcessView.DeniedAlertClicked -= TouchInMeetingProcessView_DeniedAlertClicked;
            _touchInMeetingProcessView.Clean(logTransInfo);
            ViewModelController.OnMeetingRequirePassword -= TsInMeetingProcessViewModel_OnMeetingRequirePassword;
            ViewModelController.OnUpdateCurMeetingErrorType -= TsInMeetingProcessViewModel_OnUpdateCurMeetingErrorType;
            CleanProcessView();
            base.OnClean(logTransInfo);
        }

        private void ViewModeHandler(object sender, RoomsEvent e)
        {
            // Window events carrying another device's id are dropped, while room events that are
            // not window events pass whatever their device.
            if (e is RoomsWindowEvent && (e as RoomsWindowEvent).DeviceId != DeviceId)
            {
                return;
            }
            switch (e.EventType)
            {
                case RoomsEventType.WR_DeniedAlert_Show:
                    ShowWRDeniedAlert(true);
                    break;
                case RoomsEventType.WR_DeniedAlert_Hide:
                    ShowWRDeniedAlert(false);
                    break;
            }
        }

        private void TsInMeetingProcessViewModel_OnMeetingRequirePassword(bool needPassword, bool invalidePassword)
        {
            LogWarn($"[InMeetingTouch] OnMeetingRequirePassword,needPassword={needPassword},invalidePassword={invalidePassword}");
            // A request that only needs a password is logged here and nothing more; the password
            // view itself appears when the error-type callback reports NeedPassword, and this
            // handler only adds the error text after an invalid attempt.
            if (invalidePassword)
            {
                _touchInMeetingProcessView.SetErrorInfoVisible(true);
            }
        }

        private void TsInMeetingProcessViewModel_OnUpdateCurMeetingErrorType(EInMeetingProcessType curMeetingErrorType)
        {
            LogWarn($"[InMeetingTouch] OnUpdateCurMeetingErrorType,inMeetingProcessType={curMeetingErrorType}");
            // Each error type selects the view mode shown, and three of them are also recorded for
            // tracking; WaitingRoomHost reuses the waiting-room view without tracking, and any
            // other value leaves the panel as it is.
            switch (curMeetingErrorType)
            {
                case EInMeetingProcessType.NeedPassword:
                    ShowProcessView(InmeetingProcessType.PASSWORD);
                    DataTracking.InMeeting.NeedPassword();
                    break;
                case EInMeetingProcessType.JoinBeforeHost:
                    ShowProcessView(InmeetingProcessType.JOINBEFOREHOST);
                    DataTracking.InMeeting.JoinBeforeHost();
                    break;
                case EInMeetingProcessType.WaitingRoom:
                    ShowProcessView(InmeetingProcessType.WAITINGROOM);
                    DataTracking.InMeeting.WaitingRoom();
                    break;
                case EInMeetingProcessType.WaitingRoomHost:
                    ShowProcessView(InmeetingProcessType.WAITINGROOM);
                    break;
                default:
                    break;
            }
        }

        private void ShowProcessView(InmeetingProcessType processType)
        {
            LogInfo($"[InMeetingTouch] ShowProcessView, processType:{processType}");
            _touchInMeetingProcessView?.SetProcessType(processType);
            // The meeting name is fetched fresh on each call for the join-before-host and
            // waiting-room modes, but not for the password view or NONE.
            if (processType != InmeetingProcessType.PASSWORD && processType != InmeetingProcessType.NONE)
            {
                _touchInMeetingProcessView.MeetingName = ViewModelController.getMeetingName();
            }
            // The empty-panel check stops the same element from being added twice, because a WPF
            // element already in the panel cannot be added again; later calls only switch the
            // process type. If the panel holds some other child, the view is not added.
            if (_touchProcessViewPanel.Children.Count == 0)
            {
                _touchInMeetingProcessView?.SetPopupAlignment();
                _touchProcessViewPanel.Children.Add(_touchInMeetingProcessView);
            }
        }

        public void CleanProcessView()
        {
            // Alignment is reset before removal, and Clear removes every child of the panel, not
            // only this view.
            _touchInMeetingProcessView?.ResetPopupAlignment();
            _touchProcessViewPanel.Children.Clear();
        }

        private void TouchInMeetingProcessView_LeaveClicked(object sender, System.EventArgs e)
        {
            LogWarn($"[InMeetingTouch] TouchInMeetingProcessView_LeaveClicked");
            ViewModelController.leaveMeeting();
        }

        private void TouchInMeetingProcessView_JoinClicked(object sender, string password)
        {
            LogWarn($"[InMeetingTouch] TouchInMeetingProcessView_JoinClicked");
            ViewModelController.continueWithPassword(password);
        }

        private void TouchInMeetingProcessView_MeetingInfoClicked(object sender, System.EventArgs e)
        {
            LogWarn($"[InMeetingTouch] TouchInMeetingProcessView_MeetingInfoClicked");
            // Meeting id and PMN are read only when the info button is clicked, so the view always
            // gets the current values rather than those present when it was shown.
            _touchInMeetingProcessView.MeetingId = RoomsApplication.Instance.MeetingId;
            _touchInMeetingProcessView.PMN = ViewModelController.getPmn();
        }

        private void TouchInMeetingProcessView_DeniedAlertClicked(object sender, System.EventArgs e)
        {
            LogWarn($"[InMeetingTouch] TouchInMeetingProcessView_DeniedAlertClicked");
            ViewModelController?.hideDeclineJoinAlert();
        }

        private void ShowWRDeniedAlert(bool isShow)
        {
            // Only a true argument changes anything; a toast still on screen is cleared first, so
            // the denied alert is the only message shown.
            if (isShow)
            {
                Log.Instance.Info($"ShowWRDeniedAlert:{isShow}");
                _touchInMeetingProcessView?.ClearToast();
                _touchInMeetingProcessView?.ShowDeniedAlert();
            }
        }
    }
}
