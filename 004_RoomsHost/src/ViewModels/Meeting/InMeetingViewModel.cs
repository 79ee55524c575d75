using DranoNex;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.ViewModels.Meeting
{
    /// <summary>
    /// The in-meeting screen of one window: follows the meeting's layout and state from the native
    /// in-meeting view model, asks the window for the layout view to show, and holds the local
    /// camera preview shown before the first layout.
    /// </summary>
    public class InMeetingViewModel : ViewModelBase<UIInmeetingViewModel>
    {
        private Func<string> _displayIdDelegate;
        private EHostMeetingLayoutType? _meetingLayout;
        private bool _breakoutRoomsMeetingIndicatorVisibile;

        public event EventHandler<EMeetingState> OnMeetingStateChanged;

        public LocalPreviewViewModel LocalPreview { get; } = new LocalPreviewViewModel();

        public EHostMeetingLayoutType MeetingLayout => _meetingLayout ?? EHostMeetingLayoutType.NONE;

        public bool BreakoutRoomsMeetingIndicatorVisibile
        {
            get => _breakoutRoomsMeetingIndicatorVisibile;
            private set => OnPropertyChanged(ref _breakoutRoomsMeetingIndicatorVisibile, value);
        }

        /// <summary>
        /// What the meeting-info indicators show: the layout for this room, the meeting ID, the
        /// breakout room's name and the reaction summary counts.
        /// </summary>
        public MeetingInfoMode MeetingInfoMode { get => _meetingInfoMode; private set => OnPropertyChanged(ref _meetingInfoMode, value); }
        public bool IsMeetingActive { get => _isMeetingActive; private set => OnPropertyChanged(ref _isMeetingActive, value); }
        public string MeetingId { get => _meetingId; private set => OnPropertyChanged(ref _meetingId, value); }
        public string BreakoutRoomName { get => _breakoutRoomName; private set => OnPropertyChanged(ref _breakoutRoomName, value); }
        public int RaiseHandCount { get => _raiseHandCount; private set => OnPropertyChanged(ref _raiseHandCount, value); }
        public int SpeedUpCount { get => _speedUpCount; private set => OnPropertyChanged(ref _speedUpCount, value); }
        public int SlowDownCount { get => _slowDownCount; private set => OnPropertyChanged(ref _slowDownCount, value); }
        private MeetingInfoMode _meetingInfoMode;
        private bool _isMeetingActive;
        private string _meetingId = string.Empty;
        private string _breakoutRoomName = string.Empty;
        private int _raiseHandCount, _speedUpCount, _slowDownCount;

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
            ViewModelController.OnMeetingLayoutModeChanged += OnMeetingLayoutModeChanged;
            ViewModelController.OnMeetingState += OnMeetingState;
            ViewModelController.OnMeetingEnd += OnMeetingEnd;
            BreakoutRoomsMeetingIndicatorVisibile = ViewModelController.getCurrentRoomType() == ERoomType.BREAKOUT_ROOM;
            ViewModelController.OnReactionSummary += OnReactionSummary;
            MeetingId = ViewModelController.getMeetingId();
            BreakoutRoomName = BreakoutRoomsMeetingIndicatorVisibile ? ViewModelController.getBreakoutRoomName() : string.Empty;
            OnReactionSummary(ViewModelController.getReactionSummary(EReactionAction.RAISE_HAND),
                ViewModelController.getReactionSummary(EReactionAction.SPEED_UP), ViewModelController.getReactionSummary(EReactionAction.SLOW_DOWN));
            MeetingInfoMode = BreakoutRoomsMeetingIndicatorVisibile ? MeetingInfoMode.BreakoutRoom
                : RoomsHost.Common.Services.CommonServiceCenter.ApplicationService.IsWebinarMeeting(MeetingId) ? MeetingInfoMode.WebinarPanelist : MeetingInfoMode.MainRoom;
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
            ViewModelController.OnMeetingLayoutModeChanged -= OnMeetingLayoutModeChanged;
            ViewModelController.OnMeetingState -= OnMeetingState;
            ViewModelController.OnMeetingEnd -= OnMeetingEnd;
            ViewModelController.OnReactionSummary -= OnReactionSummary;
            IsMeetingActive = false;
            LocalPreview.Clean(logTransInfo);
            _meetingLayout = null;
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// An open whiteboard counts as the whiteboard layout. A layout equal to the current one
        /// (ASSIGNMENT and MIX count as one) navigates nowhere.
        /// </summary>
        private void OnMeetingLayoutModeChanged(EHostMeetingLayoutType layoutType, bool isWhiteboardOpen)
        {
            var newLayout = isWhiteboardOpen ? EHostMeetingLayoutType.Whiteboard : layoutType;
            LogInfo($"Start,layoutType={layoutType},isWhiteboardOpen={isWhiteboardOpen},Now={_meetingLayout}");
            if (_meetingLayout.IsEqual(newLayout))
            {
                LogInfo("Return,same layout");
                return;
            }
            _meetingLayout = newLayout;
            OnPropertyChanged(nameof(MeetingLayout));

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
            _meetingLayout = null;
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.HangUpConfirm, GetDisplayId()));
            LogInfo("End");
        }

        private string GetDisplayId()
        {
            return _displayIdDelegate?.Invoke() ?? DeviceId;
        }
    }
}
