/*
 * Drives the splash screen by turning controller requests into window navigation. OnInit
 * subscribes six ViewModelController events and OnClean removes the same six. Each navigation
 * handler publishes a RoomsWindowEvent tagged with this view's DeviceId. OnStarted first shows the
 * webinar loading page if a panelist load is already under way, then asks the controller to pick
 * the next step. Loading-page visibility is a bindable property changed either by the controller's
 * show and hide events or by the public show and hide methods.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels
{
    /// <summary>
    /// 欢迎界面
    /// </summary>
    public class SplashViewModel :
        ViewModelBase<UIRoomSplashViewModel>
    {
        /// <summary>
        /// Starts collapsed; ShowWebinarLoading and HideWebinarLoading set it through the private
        /// setter so bindings are notified.
        /// </summary>
        private Visibility webinarLoadingPageVisibility = Visibility.Collapsed;

        // 使用 Webinar-Attendee 模块的 Loading 页面
        public Visibility WebinarLoadingPageVisibility
        {
            get => webinarLoadingPageVisibility;
            private set => OnPropertyChanged(ref webinarLoadingPageVisibility, value);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Removing the handlers before base cleanup means a cleaned view model no longer
            // reacts to the controller's events, so it cannot publish navigation for a splash view
            // that is gone.
            ViewModelController.OnShowHomeUi -= OnShowHomeUi;
            ViewModelController.OnShowPairUi -= OnShowPairUi;
            ViewModelController.OnShowRecoverMeetingUi -= OnShowRecoverMeetingUi;
            ViewModelController.OnShowSelectRoomUi -= OnShowSelectRoomUi;
            ViewModelController.OnShowWebinarLoadingPage -= OnShowWebinarLoadingPage;
            ViewModelController.OnHideWebinarLoadingPage -= OnHideWebinarLoadingPage;


            base.OnClean(logTransInfo);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // Base initialisation runs first, and the controller events are subscribed afterwards.
            base.OnInit(logTransInfo);

            ViewModelController.OnShowHomeUi += OnShowHomeUi;
            ViewModelController.OnShowPairUi += OnShowPairUi;
            ViewModelController.OnShowRecoverMeetingUi += OnShowRecoverMeetingUi;
            ViewModelController.OnShowSelectRoomUi += OnShowSelectRoomUi;
            ViewModelController.OnShowWebinarLoadingPage += OnShowWebinarLoadingPage;
            ViewModelController.OnHideWebinarLoadingPage += OnHideWebinarLoadingPage;
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            // The loading check runs before checkNextStep, so the loading page is already up when
            // the controller decides whether to connect on its own.
            base.OnStarted(logTransInfo);

            // 不管 webinar panel 用户进入 panel 执行哪个操作，如果正在加载 webinar panel，就显示 loading 页面
            if (ViewModelController.isLoadingWebinarPanelist() && WebinarLoadingPageVisibility == Visibility.Collapsed)
            {
                // Catches a panelist load already in progress when the view starts; the Collapsed
                // test skips a redundant set when the page is already visible.
                ShowWebinarLoading();
            }

            // 是否自动连接 Meeting 或 Webinar
            ViewModelController.checkNextStep();
        }

        /// <summary>
        /// 显示 webinar 自定义样式的 loading 页面
        /// </summary>
        public void ShowWebinarLoading()
        {
            WebinarLoadingPageVisibility = Visibility.Visible;
        }

        /// <summary>
        /// 隐藏 webinar 自定义样式的 loading 页面
        /// </summary>
        public void HideWebinarLoading()
        {
            WebinarLoadingPageVisibility = Visibility.Collapsed;
        }


        private void OnShowHomeUi()
        {
            LogInfo(HostPackages.Meeting, nameof(OnShowHomeUi));
            // Home, recover-meeting and select-room each publish a single navigation event.
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.NavigateToHome, DeviceId));
        }

        private void OnShowPairUi()
        {
            // Pairing publishes two events in order: navigate to the pair page, then show the top
            // menu.
            LogInfo(HostPackages.Meeting, nameof(OnShowPairUi));
            // 跳转到配对页面
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.NavigateToPair, DeviceId));
            // 显示菜单栏，否则配对页面将被菜单栏遮挡一部分
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.ShowTopMenu, DeviceId));
        }

        private void OnShowRecoverMeetingUi()
        {
            LogInfo(HostPackages.Meeting, nameof(OnShowRecoverMeetingUi));
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.NavigateToRecoverMeeting, DeviceId));
        }

        private void OnShowSelectRoomUi()
        {
            LogInfo(HostPackages.Meeting, nameof(OnShowSelectRoomUi));
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.NavigateToSelectRoom, DeviceId));
        }

        private void OnShowWebinarLoadingPage()
        {
            LogInfo(HostPackages.Meeting, nameof(OnShowWebinarLoadingPage));
            // The show and hide handlers only log and reuse the public methods.
            ShowWebinarLoading();
        }

        private void OnHideWebinarLoadingPage()
        {
            LogInfo(HostPackages.Meeting, nameof(OnHideWebinarLoadingPage));
            HideWebinarLoading();
        }
    }
}
