/*
 * Hosts a VideoHostRenderControl that shows the camera preview and drives it through
 * CameraPreviewViewModel. The control is built in the constructor, and built again in OnInitialize
 * after a clean, with its engine-ready event wired each time. When the engine reports ready, the
 * control receives the subclass's background, flip and localized caption; if the container is
 * initialized, the control's native frame sink is then registered and the preview started.
 * ShowCameraPreview only places the control as Content. HideCameraPreview stops the preview and
 * removes the sink. OnClean hides, detaches events, cleans the view model and control, and marks
 * the control for rebuilding.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using RoomsHost.Views;
using RoomsHost.Views.Bases;
using System.Globalization;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Base for camera preview hosts; subclasses pick caption key, mirroring and background, and
    /// the render control is reused across show/hide and built again after a clean.
    /// </summary>
    public abstract class CameraPreviewBaseContainer : RoomsUserControl
    {
        /// <summary>
        /// Null between OnClean and the next OnInitialize, which creates a new instance.
        /// </summary>
        protected CameraPreviewViewModel? ViewModel { get; private set; }

        public abstract I18NKeys? PreviewNameKey { get; }
        public abstract bool NeedFlip { get; }
        public abstract SolidColorBrush BackgroundBrush { get; }

        /// <summary>
        /// Replaced in OnInitialize when _controlCleaned is set, because a cleaned control is not
        /// reused.
        /// </summary>
        private VideoHostRenderControl _control;
        /// <summary>
        /// Set true after the preview starts and false after it stops; the shown code only logs it.
        /// </summary>
        private bool _isCameraPreviewOn;
        /// <summary>
        /// Set by OnClean so that the next OnInitialize builds and binds a fresh render control.
        /// </summary>
        private bool _controlCleaned;

        /// <summary>
        /// Creates the view model and control up front so both exist before the first OnInitialize;
        /// DeviceId is whatever the base holds now, and OnBindDisplayInfo rebinds later.
        /// </summary>
        public CameraPreviewBaseContainer()
        {
            ViewModel = new CameraPreviewViewModel();
            DataContext = ViewModel;

            LogTransInfo logTransInfo = new LogTransInfo();

            _control = new VideoHostRenderControl();
            _control.OnEngineReady += VideoHostRenderControl_OnEngineReady;
            _control.BindDisplayInfo(logTransInfo, DeviceId);
        }

        /// <summary>
        /// Properties are applied before the isInit check, so even an uninitialized container's
        /// control gets its brush, flip and name.
        /// </summary>
        private void VideoHostRenderControl_OnEngineReady(object? sender, LogTransInfo e)
        {
            LogTransInfo logTransInfo = new LogTransInfo(e);
            this.LogInfo("Start", logTransInfo);

            // 1. update control properties
            UpdateControlProperties(logTransInfo);

            // 2. show
            if (!isInit)
            {
                this.LogInfo($"Return, not init", logTransInfo);
                return;
            }
            // The sink is added before startCameraPreview so the controller has a frame
            // destination when the preview begins.
            ViewModel.ViewModelController.addVideoFrameNativeSink(_control.VideoFrameNativeSink);
            ViewModel.ViewModelController.startCameraPreview();
            _isCameraPreviewOn = true;

            this.LogInfo("End, Start camera preview successfully!", logTransInfo);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // Paired with the unsubscribe in OnClean.
            I18NManager.Culture.CultureChanged += Culture_CultureChanged;

            // Only true after an OnClean; the first initialize reuses the view model from the
            // constructor.
            if (ViewModel is null)
            {
                ViewModel = new CameraPreviewViewModel();
                DataContext = ViewModel;
            }
            if (_controlCleaned)
            {
                _control = new VideoHostRenderControl();
                _control.OnEngineReady += VideoHostRenderControl_OnEngineReady;
                _control.BindDisplayInfo(logTransInfo, DeviceId);
                _controlCleaned = false;
            }
            // Subscribed before Init and Start are called on the view model; removed again in
            // OnClean.
            ViewModel.ViewModelController.OnVideoStateUpdated += OnVideoStateUpdated;
            ViewModel.Init(logTransInfo);
            ViewModel.Start(logTransInfo);
        }

        private void OnVideoStateUpdated(bool isVideoOn)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            this.LogInfo($"Start, isVideoOn:{isVideoOn}", logTransInfo);

            // Null-conditional, so a state update that arrives without a control is ignored.
            _control?.SetEngineVideoState(isVideoOn);

            this.LogInfo($"End, isVideoOn:{isVideoOn}, Control:{_control?.GetHashCode()}", logTransInfo);
        }

        /// <summary>
        /// HideCameraPreview runs first, while ViewModel and _control are still usable, and
        /// base.OnClean runs last, after HideCameraPreview has checked isInit.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // HideCameraPreview 内部有日志输出
            HideCameraPreview(logTransInfo);

            I18NManager.Culture.CultureChanged -= Culture_CultureChanged;

            if (ViewModel is not null && ViewModel.ViewModelController is not null)
            {
                ViewModel.ViewModelController.OnVideoStateUpdated -= OnVideoStateUpdated;
            }

            ViewModel?.Clean(logTransInfo);
            ViewModel = null;

            // 释放渲染Reander
            _control.OnEngineReady -= VideoHostRenderControl_OnEngineReady;
            _control.Clean(logTransInfo);
            _controlCleaned = true;
            // Clearing Content and DataContext detaches the cleaned control and view model from
            // this container.
            Content = null;
            DataContext = null;

            base.OnClean(logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // Forwards the new device id to the current render control.
            _control?.BindDisplayInfo(logTransInfo, deviceId);
        }

        public void ShowCameraPreview(LogTransInfo logTransInfo)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", newLogTransInfo);

            // 1. Show Control
            Content = _control;
            this.LogInfo("End", newLogTransInfo);
        }

        /// <summary>
        /// Returns early when not initialized; otherwise it stops the preview and removes the sink
        /// whatever _isCameraPreviewOn holds, then clears Content.
        /// </summary>
        public void HideCameraPreview(LogTransInfo logTransInfo)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", newLogTransInfo);

            if (!isInit)
            {
                this.LogInfo($"Return, not init", newLogTransInfo);
                return;
            }

            this.LogInfo($"IsCameraPreviewOn:{_isCameraPreviewOn}", newLogTransInfo);

            ViewModel.ViewModelController.stopCameraPreview();
            ViewModel.ViewModelController.removeVideoFrameNativeSink(_control.VideoFrameNativeSink);
            _isCameraPreviewOn = false;
            this.LogInfo("Stop camera preview successfully!", newLogTransInfo);

            Content = null;
        
            this.LogInfo("End", newLogTransInfo);
        }

        private void UpdateControlProperties(LogTransInfo logTransInfo)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", newLogTransInfo);

            _control.BackgroundBrush = BackgroundBrush;
            _control.SetFlip(newLogTransInfo, NeedFlip);
            // A null PreviewNameKey gives an empty caption.
            _control.SetPreviewName(newLogTransInfo, PreviewNameKey?.GetLocalizationString() ?? string.Empty);

            this.LogInfo("End", newLogTransInfo);
        }

        /// <summary>
        /// On a language switch only the caption is refreshed; flip and background do not depend on
        /// culture.
        /// </summary>
        private void Culture_CultureChanged(object? sender, CultureInfo e)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            this.LogInfo("Start", logTransInfo);

            _control.SetPreviewName(logTransInfo, PreviewNameKey?.GetLocalizationString() ?? string.Empty);

            this.LogInfo("End", logTransInfo);
        }
    }
}
