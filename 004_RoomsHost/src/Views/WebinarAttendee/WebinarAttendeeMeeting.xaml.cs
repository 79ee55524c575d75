/*
 * Hosts the webinar attendee meeting screen and swaps which overlay control is shown as the
 * meeting state changes. The constructor stores the video render layer and the two background
 * callbacks, wraps maskContainer in a MutualContainerManager, and prepares the attendee video
 * host. The lifecycle overrides attach the video host handle to the shared media player helper,
 * bind the view model as data context and subscribe to state events, and OnClean undoes each of
 * these. Each new state shows one lazily created control through the container manager, and the
 * first state other than Unknown hides the meeting background until cleanup.
 */
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Layers;
using RoomsHost.ViewModels.WebinarAttendee;
using RoomsHost.Views.Bases;
using System;
using System.Windows.Controls;

namespace RoomsHost.Views.WebinarAttendee
{
    public partial class WebinarAttendeeMeeting
    {
        private VideoRenderLayerForm _videoRenderLayerForm;
        private WebinarAttendeeMeetingService _webinarAttendeeMeetingService;

        private WebinarAttendeeCommonMaskTips _webinarAttendeeCommonMaskTips;
        private WebinarAttendeeBrandLobbyTips _webinarAttendeeBrandLobbyTips;

        private MutualContainerManager _mutualContainerManager;

        private WebinarAttendeeLoadingMask _webinarAttendeeLoadingMask;
        private WebinarAttendeeInMeetingMask _webinarAttendeeInMeetingMask;
        private WebinarAttendeeMeetingBreakMask _webinarAttendeeMeetingBreakMask;

        /// <summary>
        /// Tracks whether the background is visible so that each callback runs only when that
        /// changes; it starts true because nothing has hidden the background yet.
        /// </summary>
        private bool _isShowMeetingBackground = true;
        private Action _showMeetingBackground;
        private Action _hideMeetingBackground;

        /// <summary>
        /// Starts as Unknown so that the first real state always passes the repeat check in
        /// OnWebinarMeetingStateChanged.
        /// </summary>
        private WebinarMeetingState _currentWebinarMeetingState = WebinarMeetingState.Unknown;

        private WebinarAttendeeViewModelManager _webinarAttendeeViewModelManager;

        public WebinarAttendeeMeeting(
            VideoRenderLayerForm videoRenderLayerForm,
            Action showMeetingBackground,
            Action hideMeetingBackground)
        {
            InitializeComponent();

            _videoRenderLayerForm = videoRenderLayerForm;
            _showMeetingBackground = showMeetingBackground;
            _hideMeetingBackground = hideMeetingBackground;
            _webinarAttendeeMeetingService = ServiceCenter.WebinarAttendeeMeetingService;
            _webinarAttendeeViewModelManager = WebinarAttendeeViewModelManager.Instance;

            // Must follow InitializeComponent, which creates maskContainer from the XAML.
            _mutualContainerManager = new(maskContainer);

            // Paired with CleanWebinarAttendeeVideoHost in OnClean.
            _videoRenderLayerForm.InitWebinarAttendeeVideoHost();
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            // Registers the host handle with the shared player helper, and OnClean removes it
            // again before cleaning the host.
            WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.AddControlHandle(_videoRenderLayerForm.WebinarAttendeeVideoHostHandle);

            CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(logTransInfo, IsPrimaryWindow, Common.Enums.RoomsMainView.WebinarAttendeeMeeting);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            _mutualContainerManager.BindDisplayInfo(logTransInfo, deviceId);

            base.OnBindDisplayInfo(logTransInfo, deviceId);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            _webinarAttendeeViewModelManager.WebinarAttendeeViewModel.UseDataContext(logTransInfo, this);
            // Paired with the unsubscribe in OnClean, so state events stop reaching this view
            // after cleanup.
            _webinarAttendeeViewModelManager.SubscribeMeetingStateEvent(OnWebinarMeetingStateChanged);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Brings back the background if a state change hid it, so leaving this view does not
            // leave the background hidden.
            if (!_isShowMeetingBackground)
            {
                _showMeetingBackground();
                _isShowMeetingBackground = true;
            }

            WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.RemoveControlHandle(_videoRenderLayerForm.WebinarAttendeeVideoHostHandle);

            _videoRenderLayerForm.CleanWebinarAttendeeVideoHost();
            _mutualContainerManager.ClearContent(logTransInfo);

            _webinarAttendeeViewModelManager.UnsubscribeMeetingStateEvent(OnWebinarMeetingStateChanged);
            _webinarAttendeeViewModelManager.WebinarAttendeeViewModel.RemoveDataContext(logTransInfo, this);
            base.OnClean(logTransInfo);
        }

        private void OnWebinarMeetingStateChanged(object sender, WebinarMeetingState webinarMeetingState)
        {
            // A fresh LogTransInfo per event groups this event's log lines and container calls.
            LogTransInfo logTransInfo = new();

            this.LogInfo($"Start,WebinarMeetingState={webinarMeetingState}", logTransInfo);

            // A repeated state returns early, before any content is shown or the background is
            // touched.
            if (_currentWebinarMeetingState == webinarMeetingState)
            {
                this.LogInfo($"Return,CurrentWebinarMeetingState=WebinarMeetingState={webinarMeetingState}", logTransInfo);
                return;
            }

            switch (webinarMeetingState)
            {
                // Unknown leaves the current state and content as they are. After Playing,
                // Unknown, Playing, the second Playing therefore matches
                // _currentWebinarMeetingState and is skipped.
                case WebinarMeetingState.Unknown:
                    this.LogInfo($"Return,WebinarMeetingState={webinarMeetingState}");
                    return;
                case WebinarMeetingState.RegularMaskTips:
                    // Each overlay is created on first use and then reused. Going from Playing to
                    // MeetingBreak and back to Playing shows the same in-meeting mask instance
                    // again.
                    _webinarAttendeeCommonMaskTips ??= new();
                    _mutualContainerManager.ShowContent(logTransInfo, _webinarAttendeeCommonMaskTips);
                    break;
                case WebinarMeetingState.BrandLobbyTips:
                    _webinarAttendeeBrandLobbyTips ??= new();
                    _mutualContainerManager.ShowContent(logTransInfo, _webinarAttendeeBrandLobbyTips);
                    break;
                case WebinarMeetingState.LoadingMaskTips:
                    _webinarAttendeeLoadingMask ??= new();
                    _mutualContainerManager.ShowContent(logTransInfo, _webinarAttendeeLoadingMask);
                    break;
                case WebinarMeetingState.Playing:
                    _webinarAttendeeInMeetingMask ??= new();
                    _mutualContainerManager.ShowContent(logTransInfo, _webinarAttendeeInMeetingMask);
                    break;
                case WebinarMeetingState.MeetingBreak:
                    _webinarAttendeeMeetingBreakMask ??= new();
                    _mutualContainerManager.ShowContent(logTransInfo, _webinarAttendeeMeetingBreakMask);
                    break;
            }

            // Runs after any state other than Unknown, but calls the hide callback only on the
            // first such change.
            if (_isShowMeetingBackground)
            {
                _hideMeetingBackground();
                _isShowMeetingBackground = false;
            }

            // Recorded only after the content is shown, so the repeat check compares against what
            // is on screen.
            _currentWebinarMeetingState = webinarMeetingState;

            this.LogInfo($"End,WebinarMeetingState={webinarMeetingState}", logTransInfo);
        }
    }
}
