/*
 * Hosts the in-meeting screen and delegates most of its work to an InMeetingViewCommon helper. The
 * helper receives this view through IInMeetingView, which exposes the video grid, navigator, view
 * model and dispatcher. Lifecycle overrides call the helper's Init, BindDisplayInfo, Start and
 * Clean. Around those calls, the view wires the chat view, the share guide controller and the
 * media info debug display. On first load it also reports the in-meeting main view, plus a webinar
 * control bar sub view when the meeting is a webinar.
 */
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls;
using RoomsHost.UserControls.ShareGuide;
using RoomsHost.Utils;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Common.Services;
using RoomsHost.Views.Bases;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Controls;
using DranoNex;
using RoomsHost.Views.Softphone;
using RoomsHost.UserControls.Chat;
using RoomsHost.ViewModels;

namespace RoomsHost.Views.Meeting
{
    /// <summary>
    /// InMeeting.xaml 的交互逻辑
    /// </summary>
    public partial class InMeeting : RoomsViewLifecycle<InMeetingViewModel>, IInMeetingView
    {
        private ShareGuideInMeetingController _shareGuideInMeetingController;
        /// <summary>
        /// Created in the constructor with this view, so the helper exists before any lifecycle
        /// override calls it.
        /// </summary>
        private readonly InMeetingViewCommon _inMeetingViewCommon;

        public InMeetingVideoContainerControl VideoContainerGrid => this.videoContainerGrid;
        public BeldavoContentControl BeldavoContentControl => this.Navigator;
        public UIElement Control => this;

        public InMeeting()
        {
            InitializeComponent();
            _inMeetingViewCommon = new InMeetingViewCommon(this);
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            // Wraps the controller's chat view model in one built by ViewModelService; OnClean
            // resets DataContext to null.
            chatView.DataContext = ViewModelService.CreateChatViewModel(ViewModel.ViewModelController.getChatViewModel());
            _inMeetingViewCommon.Start(logTransInfo);
            // Applies the current media info mode once at load, because otherwise the handler runs
            // only on a MediaInfoVisible event. It ignores both arguments, so passing null is
            // harmless.
            OnMediaInfoVisibleInvokeHandler(this, null);
            CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(logTransInfo, IsPrimaryWindow, RoomsMainView.MeetingViewInMeeting);
            // Adds the webinar control bar sub view on top of the in-meeting main view only when
            // the current meeting id is a webinar.
            if (CommonServiceCenter.ApplicationService.IsWebinarMeeting(RoomsApplication.Instance.MeetingId))
            {
                CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(logTransInfo, IsPrimaryWindow, RoomsSubView.ControlBarForWebinar);
            }
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            _inMeetingViewCommon.BindDisplayInfo(logTransInfo, deviceId);
            // Here the helper binds before the base class, unlike OnInitialize, where the base
            // class runs first.
            base.OnBindDisplayInfo(logTransInfo, deviceId);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            _inMeetingViewCommon.Init(logTransInfo);
            _shareGuideInMeetingController = new ShareGuideInMeetingController(this.ViewModel);
            this.shareGuideContainer.SetController(_shareGuideInMeetingController);
            this.shareGuideContainer.Initialize(logTransInfo);
            videoContainerGrid.localPreviewLocator?.Initialize(logTransInfo);
            // Registered here and removed in OnClean by RoomsEventManager.RemoveHandler(this).
            RoomsEventManager.AddHandler(this, RoomsEventType.MediaInfoVisible, OnMediaInfoVisibleInvokeHandler);
            this.Thumbnail?.Initialize(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            _inMeetingViewCommon.Clean(logTransInfo);
            chatView.DataContext = null;
            RoomsEventManager.RemoveHandler(this);
            this.shareGuideContainer.Clean(logTransInfo);
            base.OnClean(logTransInfo);
        }

        private void OnMediaInfoVisibleInvokeHandler(object sender, RoomsEvent e)
        {
            // Any display mode other than None shows the debug info holder; None collapses it, so
            // it takes no layout space.
            this.BeldavoMeetingDebugInfoHolder.Visibility = RoomsBeldavoMeetingService.MediaInfoDisplayMode == EMediaInfoDisplayMode.None ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Explicit members give code that holds the view as IInMeetingView access to its view
        /// model and dispatcher.
        /// </summary>
        RoomsHost.ViewModels.Meeting.InMeetingViewModel IInMeetingView.ViewModel => ViewModel;
        System.Windows.Threading.Dispatcher IInMeetingView.Dispatcher => Dispatcher;
    }
}
