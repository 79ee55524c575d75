/*
 * Tracks the SIP meeting's connection state and multi-display action by listening to callbacks
 * from the view-model service, and republishes each real change as an event. Handlers are attached
 * before view-model init and detached before clean, which also resets both state properties to
 * None. The connect, join and in-meeting handlers skip a state equal to the current one; otherwise
 * they set the property and then raise OnSipMeetingStateChanged. Leaving calls PublishLeaveMeeting
 * instead. For the presenter layer, factories build thumbnails and viewports through the
 * view-model service and keep created viewports in a list until CleanSipViewPort removes them.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.Service.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Sip;
using System.Collections.Generic;

namespace RoomsHost.Service
{
    /// <summary>
    /// ViewModelService, LogInfo and PublishLeaveMeeting are not declared here; they come from the
    /// base class this type derives from.
    /// </summary>
    public class SipMeetingService : SelfManagementMeetingService<UISipMeetingViewModel, SipMeetingViewModel>
    {
        /// <summary>
        /// Sip meeting的状态
        /// </summary>
        public SipMeetingState CurrentSipMeetingState { get; private set; }

        /// <summary>
        /// 会议配置-SipLayoutMode
        /// </summary>
        public EMultiDisplayAction CurrentMultiDisplayAction { get; private set; } = EMultiDisplayAction.None;

        public override RoomsEventType JoinMeetingEventType => RoomsEventType.JoinSipMeetingCompletedMessage;

        public override RoomsEventType LeaveMeetingEventType => RoomsEventType.LeaveSipMeetingCompletedMessage;

        /// <summary>
        /// Events
        /// </summary>
        public event System.EventHandler<TransEntity<SipMeetingState>> OnSipMeetingStateChanged;
        public event System.EventHandler<TransEntity<EMultiDisplayAction>> OnMultiDisplayActionChanged;
        public event System.EventHandler<TransEntity<System.Tuple<string, ESipLayoutUiMode>>> OnSipLayoutUiModeChanged;

        /// <summary>
        /// An entry is added by CreateSipViewPort and removed only by CleanSipViewPort, so a
        /// viewport whose owner never calls clean stays in this list.
        /// </summary>
        private List<SipViewPortEntity> _sipViewPorEntities = new List<SipViewPortEntity>();

        //用于恢复Meeting的条件，默认是false
        protected override bool CheckNeedRecoverMeeting(LogTransInfo logTransInfo)
        {
            // Because this returns false, a SIP meeting is never reported as needing recovery
            // through this check.
            return false;
        }

        protected override void OnBeforeViewModelInit(LogTransInfo logTransInfo)
        {
            // These handlers are matched by the removals in OnBeforeViewModelClean. A second init
            // without a clean in between would attach every handler twice, and each callback would
            // then run twice.
            ViewModelService.OnConnectSipMeeting += OnConnectSipMeeting;
            ViewModelService.OnJoinSipMeeting += OnJoinSipMeeting;
            ViewModelService.OnLeaveSipMeeting += OnLeaveSipMeeting;
            ViewModelService.OnInSipMeeting += OnInSipMeeting;
            ViewModelService.OnUpdateLayoutUiMode += OnUpdateLayoutUiMode;
            ViewModelService.OnUpdateMultiDisplayAction += OnUpdateMultiDisplayAction;
        }

        protected override void OnAfterViewModelInit(LogTransInfo logTransInfo)
        {
        }

        protected override void OnBeforeViewModelClean(LogTransInfo logTransInfo)
        {
            ViewModelService.OnConnectSipMeeting -= OnConnectSipMeeting;
            ViewModelService.OnJoinSipMeeting -= OnJoinSipMeeting;
            ViewModelService.OnLeaveSipMeeting -= OnLeaveSipMeeting;
            ViewModelService.OnInSipMeeting -= OnInSipMeeting;
            ViewModelService.OnUpdateLayoutUiMode -= OnUpdateLayoutUiMode;
            ViewModelService.OnUpdateMultiDisplayAction -= OnUpdateMultiDisplayAction;

            // The reset runs after the handlers are detached so the next session starts from None.
            // If the state stayed at InMeeting, the first OnInSipMeeting of the next session would
            // only log "No change" and raise nothing.
            CurrentSipMeetingState = SipMeetingState.None;
            CurrentMultiDisplayAction = EMultiDisplayAction.None;
        }

        public ESipLayoutUiMode GetDisplayUiLayoutMode(LogTransInfo logTransInfo, string displayId)
        {
            // The child log context links the Start and End lines to the caller's trace. The
            // display id is passed on unchecked, so the view-model service decides what an unknown
            // id returns.
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,{nameof(displayId)}={displayId}", subLogTransInfo, nameof(GetDisplayUiLayoutMode));
            var displayUiLayoutMode = ViewModelService.getDisplayUiLayoutMode(displayId);
            LogInfo($"End,{nameof(displayUiLayoutMode)}={displayUiLayoutMode}", subLogTransInfo, nameof(GetDisplayUiLayoutMode));
            return displayUiLayoutMode;
        }

        public bool GetSelfViewThumbnailVisibleByDisplay(LogTransInfo logTransInfo, string displayId)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,{nameof(displayId)}={displayId}", subLogTransInfo, nameof(GetSelfViewThumbnailVisibleByDisplay));
            var selfViewThumbnailVisible = ViewModelService.getSelfViewThumbnailVisibleByDisplay(displayId);
            LogInfo($"End,{nameof(selfViewThumbnailVisible)}={selfViewThumbnailVisible}", subLogTransInfo, nameof(GetSelfViewThumbnailVisibleByDisplay));
            return selfViewThumbnailVisible;
        }

        /// <summary>
        /// 供Presenter层使用
        /// </summary>
        /// <returns></returns>
        public IThumbnailViewModel CreateThumbnail(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            var thumbnailViewModel = ViewModelService.createSipThumbnail();
            // A null thumbnail is logged with hash -1 and is still returned to the caller as null.
            LogInfo($"Create Thumbnail.HashCode{thumbnailViewModel?.GetHashCode() ?? -1}", subLogTransInfo);
            return thumbnailViewModel;
        }

        /// <summary>
        /// 供Presenter层使用
        /// </summary>
        /// <returns></returns>
        public SipViewPortEntity CreateSipViewPort(LogTransInfo logTransInfo, ESipVideoViewType sipVideoViewType, RoomsBaseClass owner)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,{sipVideoViewType}", subLogTransInfo);
            // The default is true, so a view type that no case of the switch matches is handled
            // like a main or content view and is labelled with the local user's name.
            var contentViewType = true;
            switch (sipVideoViewType)
            {
                case ESipVideoViewType.MainView:
                case ESipVideoViewType.FullScreenView:
                    contentViewType = true;
                    break;
                case ESipVideoViewType.RemoteView:
                case ESipVideoViewType.FullScreenRemoteView:
                    contentViewType = false;
                    break;
            }
            // Main and full-screen views show the local user's display name, while remote views
            // get a fixed label.
            var displayName = contentViewType ? RoomsApplication.Instance.UserDisplayName : "Remote participants";
            var sipViewPortViewModel = ViewModelService.createSipViewPort(sipVideoViewType, contentViewType, displayName);
            var sipViewPortEntity = new SipViewPortEntity(owner, sipVideoViewType, sipViewPortViewModel);
            // The entity is recorded here so CleanSipViewPort can drop it later.
            _sipViewPorEntities.Add(sipViewPortEntity);
            LogInfo($"End,{sipVideoViewType},SipViewPort={sipViewPortEntity.KeyWord}", subLogTransInfo);
            return sipViewPortEntity;
        }

        public void CleanSipViewPort(LogTransInfo logTransInfo, SipViewPortEntity sipViewPortEntity)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,SipViewPort={sipViewPortEntity.KeyWord},Count={_sipViewPorEntities.Count}", subLogTransInfo, nameof(CleanSipViewPort));
            // List.Remove deletes the first equal entry and does nothing if there is none, so
            // cleaning an unknown or already cleaned viewport leaves Count unchanged.
            _sipViewPorEntities.Remove(sipViewPortEntity);
            LogInfo($"End,Count={_sipViewPorEntities.Count}", subLogTransInfo, nameof(CleanSipViewPort));
        }

        private void OnConnectSipMeeting()
        {
            // Callbacks carry no log context from a caller, so each one starts a fresh
            // LogTransInfo.
            var logTransInfo = new LogTransInfo();
            // Only a state equal to the current one is dropped. The sequence Connecting, Joining,
            // Connecting therefore raises the event three times, but Connecting twice in a row
            // raises it once.
            if (CurrentSipMeetingState == SipMeetingState.Connecting)
            {
                LogInfo($"No change,{nameof(CurrentSipMeetingState)}={CurrentSipMeetingState}", logTransInfo);
                return;
            }

            LogInfo("Start", logTransInfo);
            CurrentSipMeetingState = SipMeetingState.Connecting;
            // The event is raised after the property is set, so a handler that reads
            // CurrentSipMeetingState sees the new value.
            OnSipMeetingStateChanged?.Invoke(this, new TransEntity<SipMeetingState>(logTransInfo, CurrentSipMeetingState));
            LogInfo($"End,{nameof(CurrentSipMeetingState)}={CurrentSipMeetingState}", logTransInfo);
        }

        private void OnJoinSipMeeting(string meetingId)
        {
            var logTransInfo = new LogTransInfo();
            // The meeting id appears only in log lines and is neither stored nor included in the
            // event.
            if (CurrentSipMeetingState == SipMeetingState.Joining)
            {
                LogInfo($"No change,{nameof(CurrentSipMeetingState)}={CurrentSipMeetingState},MeetingId={meetingId}", logTransInfo);
                return;
            }

            LogInfo($"Start,MeetingId={meetingId}", logTransInfo);
            CurrentSipMeetingState = SipMeetingState.Joining;
            OnSipMeetingStateChanged?.Invoke(this, new TransEntity<SipMeetingState>(logTransInfo, CurrentSipMeetingState));
            LogInfo($"End,{nameof(CurrentSipMeetingState)}={CurrentSipMeetingState}", logTransInfo);
        }

        private void OnInSipMeeting()
        {
            var logTransInfo = new LogTransInfo();
            if (CurrentSipMeetingState == SipMeetingState.InMeeting)
            {
                LogInfo($"No change,{nameof(CurrentSipMeetingState)}={CurrentSipMeetingState}", logTransInfo);
                return;
            }

            LogInfo("Start", logTransInfo);
            // The sequence has no order check, so InMeeting is accepted even straight from None
            // without passing through Connecting or Joining.
            CurrentSipMeetingState = SipMeetingState.InMeeting;
            OnSipMeetingStateChanged?.Invoke(this, new TransEntity<SipMeetingState>(logTransInfo, CurrentSipMeetingState));
            LogInfo($"End,{nameof(CurrentSipMeetingState)}={CurrentSipMeetingState}", logTransInfo);
        }

        private void OnLeaveSipMeeting()
        {
            var logTransInfo = new LogTransInfo();
            if (CurrentSipMeetingState == SipMeetingState.NotInMeeting)
            {
                LogInfo($"No change,{nameof(CurrentSipMeetingState)}={CurrentSipMeetingState}", logTransInfo);
                return;
            }

            LogInfo("Start", logTransInfo);
            // Leaving does not raise OnSipMeetingStateChanged. Subscribers to that event are not
            // told about NotInMeeting; the change is reported only through PublishLeaveMeeting.
            CurrentSipMeetingState = SipMeetingState.NotInMeeting;
            PublishLeaveMeeting(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        private void OnUpdateMultiDisplayAction(EMultiDisplayAction action)
        {
            var logTransInfo = new LogTransInfo();
            // The property starts as None and is reset to None on clean, so an update to None at
            // those points changes nothing and raises nothing.
            if (CurrentMultiDisplayAction == action)
            {
                LogInfo($"No change,{nameof(CurrentMultiDisplayAction)}={CurrentMultiDisplayAction},{nameof(action)}={action}", logTransInfo);
                return;
            }

            LogInfo($"Start,{nameof(action)}={action}", logTransInfo);
            CurrentMultiDisplayAction = action;
            OnMultiDisplayActionChanged?.Invoke(this, new TransEntity<EMultiDisplayAction>(logTransInfo, CurrentMultiDisplayAction));
            LogInfo($"End,{nameof(CurrentMultiDisplayAction)}={CurrentMultiDisplayAction}", logTransInfo);
        }

        private void OnUpdateLayoutUiMode(string displayId, ESipLayoutUiMode mode)
        {
            var logTransInfo = new LogTransInfo();
            // No value is cached or compared here, so every layout update is forwarded even when
            // the mode for that display has not changed. GetDisplayUiLayoutMode asks the
            // view-model service rather than reading a copy kept here.
            LogInfo($"Start,{nameof(displayId)}={displayId},{nameof(mode)}={mode}", logTransInfo);
            OnSipLayoutUiModeChanged?.Invoke(this, new TransEntity<System.Tuple<string, ESipLayoutUiMode>>(logTransInfo, new System.Tuple<string, ESipLayoutUiMode>(displayId, mode)));
            LogInfo("End", logTransInfo);
        }
    }
}
