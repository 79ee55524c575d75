/*
 * Builds the idle home screen and manages its child controls across the view lifecycle.
 * OnInitialize subscribes to the controller's camera preview event, creates a share guide
 * controller and initializes the children. OnBindDisplayInfo forwards the device id to the
 * per-display controls. On first load, the primary window also builds a digital signage container.
 * OnCameraPreview toggles the preview and records the matching room sub view. OnClean undoes each
 * step.
 */
using System.Windows.Controls;
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.UserControls;
using RoomsHost.UserControls.HomeContent;
using RoomsHost.UserControls.ShareGuide;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Meeting
{
    /// <summary>
    /// Home.xaml 的交互逻辑
    /// </summary>
    public partial class Home : RoomsViewLifecycle<HomeViewModel>
    {
        private ShareGuideHomeController _shareGuideHomeController;
        private DigitalSignageContainer _digitalSignageContainer;

        public Home()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The same device id goes to all three controls that show per-display information.
        /// </summary>
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            this.homeMutualContainer.BindDisplayInfo(logTransInfo, deviceId);
            this.homeBasicInfoControl.BindDisplayInfo(logTransInfo, deviceId);
            this.RoomSoftphone.BindDisplayInfo(logTransInfo, deviceId);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            cameraPreviewContainer.Initialize(logTransInfo);
            // Subscribes only when a controller exists; OnClean checks the same condition before
            // unsubscribing.
            if (ViewModel != null && ViewModel.ViewModelController != null)
            {
                ViewModel.ViewModelController.OnCameraPreview += OnCameraPreview;
            }
            // A new controller is made on each initialization and set on the share guide container
            // before that container's Initialize call.
            _shareGuideHomeController = new ShareGuideHomeController(this.ViewModel);
            this.shareGuideContainer.SetController(_shareGuideHomeController);
            this.shareGuideContainer.Initialize(logTransInfo);
            this.homeMutualContainer.Initialize(logTransInfo, this.ViewModel, this.DeviceId);
            this.homeBasicInfoControl.Initialize(logTransInfo);
            this.RoomSoftphone.Initialize(logTransInfo);
        }


        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            // Digital signage exists only on the primary window, which is why OnClean cleans it
            // only there.
            if (IsPrimaryWindow)
            {
                this._digitalSignageContainer = new DigitalSignageContainer();
                this.GridDigitalSignage.Children.Add(this._digitalSignageContainer);
                this._digitalSignageContainer.Initialize(logTransInfo);


                // The emoji image cache is cleared only on the primary window's first load.
                EmojiImageCacheHelper.ClearCache();
            }
        }

        /// <summary>
        /// Called by the controller's camera preview event. True shows the preview and changes the
        /// room sub view to CameraPreview. False hides it and reverts that same sub view, so show
        /// and hide stay paired in the room state.
        /// </summary>
        private void OnCameraPreview(bool isShow)
        {
            LogTransInfo logTransInfo = new();
            this.LogInfo($"Enter! isShow:{isShow}",logTransInfo);
            if (isShow)
            {
                cameraPreviewContainer.ShowCameraPreview(logTransInfo);
                CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(logTransInfo, IsPrimaryWindow, RoomsSubView.CameraPreview);
                this.LogInfo($"End! ShowCameraPreview",logTransInfo);
            }
            else
            {
                cameraPreviewContainer.HideCameraPreview(logTransInfo);
                CommonServiceCenter.RoomsStateService.RevertRoomsSubView(logTransInfo, this.IsPrimaryWindow, RoomsSubView.CameraPreview);
                this.LogInfo($"End! HideCameraPreview",logTransInfo);
            }
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Removes every handler registered with RoomsEventManager for this view before the
            // children are cleaned.
            RoomsEventManager.RemoveHandler(this);
            if (ViewModel != null && ViewModel.ViewModelController != null)
            {
                ViewModel.ViewModelController.OnCameraPreview -= OnCameraPreview;
            }
            cameraPreviewContainer.Clean(logTransInfo);
            shareGuideContainer.Clean(logTransInfo);
            homeMutualContainer.Clean(logTransInfo);
            homeBasicInfoControl.Clean(logTransInfo);
            if (IsPrimaryWindow)
            {
                this._digitalSignageContainer.Clean(logTransInfo);
            }
            this.RoomSoftphone.Clean(logTransInfo);
            // Base cleanup runs last, after all child controls have been released.
            base.OnClean(logTransInfo);
        }
    }
}
