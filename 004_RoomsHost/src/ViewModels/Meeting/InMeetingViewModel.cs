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
