using DranoNex;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;

namespace RoomsHost.ViewModels.Meeting
{
    /// <summary>
    /// The in-meeting screen of one window: follows the meeting's layout and state from the native
    /// in-meeting view model, asks the window for the layout view to show, and holds the local
    /// camera preview shown before the first layout.
    /// </summary>
    public class InMeetingViewModel : ViewModelBase<UIInmeetingViewModel>
    {
        /// <summary>
        /// Null until SetDisplayIdDelegate is called; GetDisplayId then falls back to DeviceId.
        /// </summary>
        private Func<string> _displayIdDelegate;
        /// <summary>
        /// Null means no layout yet. It is reset on clean and on meeting end, so the next layout
        /// navigates again even if it repeats the previous one.
        /// </summary>
        private EHostMeetingLayoutType? _meetingLayout;
        private bool _breakoutRoomsMeetingIndicatorVisibile;

        public event EventHandler<EMeetingState> OnMeetingStateChanged;

        public LocalPreviewViewModel LocalPreview { get; } = new LocalPreviewViewModel();

        /// <summary>
        /// NONE until the first layout arrives, and again after clean or meeting end.
        /// </summary>
        public EHostMeetingLayoutType MeetingLayout => _meetingLayout ?? EHostMeetingLayoutType.NONE;

        public bool BreakoutRoomsMeetingIndicatorVisibile
        {
            get => _breakoutRoomsMeetingIndicatorVisibile;
            private set => OnPropertyChanged(ref _breakoutRoomsMeetingIndicatorVisibile, value);
        }

        /// <summary>
        /// What the meeting-info indicators show: the layout for this room, the meeting ID, the
        /// breakout room's name, the reaction summary counts, the participant count, the room's mute
        /// and recording state, who speaks, the webinar session and the last reaction notice.
        /// </summary>
        public MeetingInfoMode MeetingInfoMode { get => _meetingInfoMode; private set => OnPropertyChanged(ref _meetingInfoMode, value); }
        public bool IsMeetingActive { get => _isMeetingActive; private set => OnPropertyChanged(ref _isMeetingActive, value); }
        public string MeetingId { get => _meetingId; private set => OnPropertyChanged(ref _meetingId, value); }
        public string BreakoutRoomName { get => _breakoutRoomName; private set => OnPropertyChanged(ref _breakoutRoomName, value); }
        public int RaiseHandCount { get => _raiseHandCount; private set => OnPropertyChanged(ref _raiseHandCount, value); }
        public int SpeedUpCount { get => _speedUpCount; private set => OnPropertyChanged(ref _speedUpCount, value); }
        public int SlowDownCount { get => _slowDownCount; private set => OnPropertyChanged(ref _slowDownCount, value); }
        public string ParticipantCount { get => _participantCount; private set => OnPropertyChanged(ref _participantCount, value); }
        public bool IsRoomMuted { get => _isRoomMuted; private set => OnPropertyChanged(ref _isRoomMuted, value); }
        public string RecordStatus { get => _recordStatus; private set => OnPropertyChanged(ref _recordStatus, value); }
        public string SpeakerName { get => _speakerName; private set => OnPropertyChanged(ref _speakerName, value); }
        public WebinarSessionType SessionType { get => _sessionType; private set => OnPropertyChanged(ref _sessionType, value); }
        public string LiveTime { get => _liveTime; private set => OnPropertyChanged(ref _liveTime, value); }
        public string ReactionEventName { get => _reactionEventName; private set => OnPropertyChanged(ref _reactionEventName, value); }
        public string ReactionParticipantName { get => _reactionParticipantName; private set => OnPropertyChanged(ref _reactionParticipantName, value); }
        private MeetingInfoMode _meetingInfoMode;
        private bool _isMeetingActive;
        /// <summary>
        /// The strings start empty rather than null, so the indicators show nothing before the
        /// first update.
        /// </summary>
        private string _meetingId = string.Empty;
        private string _breakoutRoomName = string.Empty;
        private int _raiseHandCount, _speedUpCount, _slowDownCount;
        private string _participantCount = string.Empty, _recordStatus = string.Empty, _speakerName = string.Empty, _liveTime = string.Empty;
        private string _reactionEventName = string.Empty, _reactionParticipantName = string.Empty;
        private bool _isRoomMuted;
        private WebinarSessionType _sessionType;

        /// <summary>
        /// The delegate answers the display the window is on now, read each time a window event is
        /// published.
        /// </summary>
        public void SetDisplayIdDelegate(Func<string> displayIdDelegate)
        {
            _displayIdDelegate = displayIdDelegate;
        }

        /// <summary>
        /// The room was let in with its camera asked on: the local preview shows until a layout
        /// view has been navigated to (see StopRendering).
        /// </summary>
        public void VideoCallRinging(LogTransInfo logTransInfo)
        {
            LogInfo("Start", logTransInfo);
            LocalPreview.StartLocalCammerPreview(logTransInfo);
            LocalPreview.StartLocalRendering(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Only the local rendering stops here; this method leaves the camera preview running.
        /// </summary>
        public void StopRendering(LogTransInfo logTransInfo)
        {
            LogInfo("Start", logTransInfo);
            LocalPreview.StopLocalRendering(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            LocalPreview.Init(logTransInfo);
            LocalPreview.Start(logTransInfo);
            // Subscriptions come before the reads of the current values below, so a change
            // arriving in between is not lost. A handler may then run twice with the same value.
            ViewModelController.OnMeetingLayoutModeChanged += OnMeetingLayoutModeChanged;
            ViewModelController.OnMeetingState += OnMeetingState;
            ViewModelController.OnMeetingEnd += OnMeetingEnd;
            // Set before the initial reads, because BreakoutRoomName and MeetingInfoMode both
            // depend on it.
            BreakoutRoomsMeetingIndicatorVisibile = ViewModelController.getCurrentRoomType() == ERoomType.BREAKOUT_ROOM;
            ViewModelController.OnReactionSummary += OnReactionSummary;
            ViewModelController.OnParticipantCount += OnParticipantCount;
            ViewModelController.OnMuteUpdated += OnMuteUpdated;
            ViewModelController.OnRecordingStatus += OnRecordingStatus;
            ViewModelController.OnSpeakingParticipantUpdate += OnSpeakingParticipantUpdate;
            ViewModelController.OnLiveSessionBegin += OnLiveSessionBegin;
            ViewModelController.OnLiveTimeUpdated += OnLiveTimeUpdated;
            ViewModelController.OnPracticSessionBegin += OnPracticSessionBegin;
            ViewModelController.OnDebriefSessionBegin += OnDebriefSessionBegin;
            // The three session ends share one handler, which resets the session type to None.
            ViewModelController.OnLiveSessionEnd += OnSessionEnd;
            ViewModelController.OnPracticSessionEnd += OnSessionEnd;
            ViewModelController.OnDebriefSessionEnd += OnSessionEnd;
            ViewModelController.OnReactionNotification += OnReactionNotification;
            // The indicators are filled with the current values now instead of waiting for the
            // first event.
            OnParticipantCount(ViewModelController.getParticipantCount());
            OnMuteUpdated(ViewModelController.isMute());
            OnRecordingStatus(ViewModelController.getRecordingStatus());
            OnSpeakingParticipantUpdate(ViewModelController.getCurrentSpeakingParticipant());
            // Must be set before MeetingInfoMode, which checks the meeting ID for a webinar.
            MeetingId = ViewModelController.getMeetingId();
            BreakoutRoomName = BreakoutRoomsMeetingIndicatorVisibile ? ViewModelController.getBreakoutRoomName() : string.Empty;
            OnReactionSummary(ViewModelController.getReactionSummary(EReactionAction.RAISE_HAND),
                ViewModelController.getReactionSummary(EReactionAction.SPEED_UP), ViewModelController.getReactionSummary(EReactionAction.SLOW_DOWN));
            // A breakout room takes precedence, so a breakout room inside a webinar shows as
            // BreakoutRoom.
            MeetingInfoMode = BreakoutRoomsMeetingIndicatorVisibile ? MeetingInfoMode.BreakoutRoom
                : RoomsHost.Common.Services.CommonServiceCenter.ApplicationService.IsWebinarMeeting(MeetingId) ? MeetingInfoMode.WebinarPanelist : MeetingInfoMode.MainRoom;
            // Set last, once every indicator holds a starting value.
            IsMeetingActive = true;
            LogInfo($"BreakoutRoomsMeetingIndicatorVisibile={BreakoutRoomsMeetingIndicatorVisibile}", logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            LocalPreview.BindDisplayInfo(logTransInfo, deviceId);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Every += in OnStarted needs its -= here with the same handler. Otherwise the
            // controller keeps calling this view model after clean.
            ViewModelController.OnMeetingLayoutModeChanged -= OnMeetingLayoutModeChanged;
            ViewModelController.OnMeetingState -= OnMeetingState;
            ViewModelController.OnMeetingEnd -= OnMeetingEnd;
            ViewModelController.OnReactionSummary -= OnReactionSummary;
            ViewModelController.OnParticipantCount -= OnParticipantCount;
            ViewModelController.OnMuteUpdated -= OnMuteUpdated;
            ViewModelController.OnRecordingStatus -= OnRecordingStatus;
            ViewModelController.OnSpeakingParticipantUpdate -= OnSpeakingParticipantUpdate;
            ViewModelController.OnLiveSessionBegin -= OnLiveSessionBegin;
            ViewModelController.OnLiveTimeUpdated -= OnLiveTimeUpdated;
            ViewModelController.OnPracticSessionBegin -= OnPracticSessionBegin;
            ViewModelController.OnDebriefSessionBegin -= OnDebriefSessionBegin;
            ViewModelController.OnLiveSessionEnd -= OnSessionEnd;
            ViewModelController.OnPracticSessionEnd -= OnSessionEnd;
            ViewModelController.OnDebriefSessionEnd -= OnSessionEnd;
            ViewModelController.OnReactionNotification -= OnReactionNotification;
            IsMeetingActive = false;
            LocalPreview.Clean(logTransInfo);
            // Cleared so that after a restart the first layout navigates even if it equals the old
            // one.
            _meetingLayout = null;
            // The base cleans last, after every handler has been removed from the controller.
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// An open whiteboard counts as the whiteboard layout. A layout equal to the current one
        /// (ASSIGNMENT and MIX count as one) navigates nowhere.
        /// </summary>
        private void OnMeetingLayoutModeChanged(EHostMeetingLayoutType layoutType, bool isWhiteboardOpen)
        {
            // An open whiteboard overrides whatever layout type arrives with it.
            var newLayout = isWhiteboardOpen ? EHostMeetingLayoutType.Whiteboard : layoutType;
            LogInfo($"Start,layoutType={layoutType},isWhiteboardOpen={isWhiteboardOpen},Now={_meetingLayout}");
            if (_meetingLayout.IsEqual(newLayout))
            {
                LogInfo("Return,same layout");
                return;
            }
            // Stored before publishing, so anything reading MeetingLayout sees the new value.
            _meetingLayout = newLayout;
            OnPropertyChanged(nameof(MeetingLayout));

            // ASSIGNMENT and MIX show the gallery. Any other layout, NONE included, publishes
            // nothing but is still stored.
            RoomsEventType? eventType = newLayout switch
            {
                EHostMeetingLayoutType.GALLERY_VIEW or EHostMeetingLayoutType.ASSIGNMENT or EHostMeetingLayoutType.MIX => RoomsEventType.Gallery,
                EHostMeetingLayoutType.ACTIVE_SPEAKER_VIEW => RoomsEventType.ActiveSpeaker,
                EHostMeetingLayoutType.FILM_STRIP_VIEW => RoomsEventType.Filmstrip,
                EHostMeetingLayoutType.CONTENT_ONLY_VIEW or EHostMeetingLayoutType.CONTENT_WITH_SPEAKER
                    or EHostMeetingLayoutType.CONTENT_WITH_FILMSTRIP or EHostMeetingLayoutType.Whiteboard => RoomsEventType.ShareContent,
                _ => null,
            };
            if (eventType.HasValue)
            {
                // The display ID is read at publish time, so the event targets the display the
                // window is on now.
                RoomsEventManager.Publish(new RoomsWindowEvent(eventType.Value, GetDisplayId()));
            }
            LogInfo($"End,eventType={eventType}");
        }

        private void OnReactionSummary(int raiseHandCount, int speedUpCount, int slowDownCount)
        {
            RaiseHandCount = raiseHandCount;
            SpeedUpCount = speedUpCount;
            SlowDownCount = slowDownCount;
        }

        private void OnParticipantCount(int participantCount) => ParticipantCount = participantCount.ToString();
        private void OnMuteUpdated(bool isMute) => IsRoomMuted = isMute;
        private void OnRecordingStatus(ERecordingStatus status) => RecordStatus = status.ToString();
        /// <summary>
        /// When there is no speaker, the name is empty.
        /// </summary>
        private void OnSpeakingParticipantUpdate(IParticipantViewModel speaker) => SpeakerName = speaker?.getName() ?? string.Empty;
        private void OnLiveTimeUpdated(string timeStr) => LiveTime = timeStr;
        private void OnPracticSessionBegin() => SessionType = WebinarSessionType.PrepSession;
        private void OnDebriefSessionBegin() => SessionType = WebinarSessionType.DebriefSession;
        private void OnSessionEnd() => SessionType = WebinarSessionType.None;

        private void OnLiveSessionBegin(string timeStr)
        {
            SessionType = WebinarSessionType.LiveSession;
            LiveTime = timeStr;
        }

        /// <summary>
        /// A hidden notice clears the indicator; the sender's name comes in the event's first
        /// parameter, as the raise-hand banner reads it.
        /// </summary>
        private void OnReactionNotification(RoomsUiEvent uiEvent, bool isHidden)
        {
            // On hide only the event name clears; the participant name is still taken from the
            // event.
            ReactionEventName = isHidden ? string.Empty : uiEvent.name;
            // Missing parameters or a missing key give an empty name.
            ReactionParticipantName = uiEvent.parameters?.GetValueOrDefault(RoomsHost.Views.Banners.BannerItemMatchAttribute.kParam1) ?? string.Empty;
        }

        private void OnMeetingState(EMeetingState state)
        {
            LogInfo($"Start,state={state}");
            OnMeetingStateChanged?.Invoke(this, state);
            LogInfo("End");
        }

        /// <summary>
        /// The meeting is over: the layout view is taken down.
        /// </summary>
        private void OnMeetingEnd()
        {
            LogInfo("Start");
            // Cleared before publishing, so a layout arriving after hang-up navigates again.
            _meetingLayout = null;
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.HangUpConfirm, GetDisplayId()));
            LogInfo("End");
        }

        private string GetDisplayId()
        {
            // Falls back to the bound DeviceId when no delegate is set or the delegate returns
            // null.
            return _displayIdDelegate?.Invoke() ?? DeviceId;
        }
    }
}
