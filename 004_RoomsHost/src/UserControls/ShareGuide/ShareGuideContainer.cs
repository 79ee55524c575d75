/*
 * Hosts the share guide and connects an outside controller, a lazily built view model and, outside
 * touch mode, a lazily built ShareGuideControl. SetController hands this container to the
 * controller, and the Initialize and Clean lifecycle calls are passed on to it. ShowShareGuide
 * builds or reuses the control and view model, binds them, puts the control in Content, then tells
 * the view model to show and raises OnShowShareGuide. Hiding runs the control's pre-hide hook and
 * then the view model's hide; Content is cleared only when the view model reports that its hide
 * animation has finished. Sharing and HDMI updates reach the view model only once it exists.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Utils;
using RoomsHost.I18N;


namespace RoomsHost.UserControls.ShareGuide
{
    public class ShareGuideContainer : RoomsUserControl
    {
        /// <summary>
        /// Set only by SetController; while it is null, OnInitialize and OnClean skip the
        /// controller.
        /// </summary>
        private IShareGuideController? _controller;
        private ShareGuideControl? _control;
        public event EventHandler<Common.Models.ShareGuideEventArgs>? OnShowShareGuide;
        public ShareGuideViewModel? ViewModel;
        
        /// <summary>
        /// Must run before OnInitialize for the controller's Initialize to be called from this
        /// container.
        /// </summary>
        public void SetController(IShareGuideController controller)
        {
            // Has no caller context, so it starts its own log transaction.
            var logTransInfo = new LogTransInfo();
            LogInfo($"Enter! controller:{controller.GetHashCode()}");
            _controller = controller;
            _controller.SetContainer(this, logTransInfo);
            LogInfo("End!");
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            _controller?.Initialize(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            if (_controller != null)
            {
                _controller?.Clean(logTransInfo);
                _controller = null;
            }
            if (ViewModel != null)
            {
                // The handler is detached first, so a hide completion raised after this point no
                // longer clears this container's Content.
                ViewModel.OnHideAnimationCompleted -= OnHideShareGuideAnimationCompleted;
                ViewModel?.Clean(logTransInfo);
                ViewModel = null;
            }

            if (_control != null)
            {
                _control.Clean(logTransInfo);
                _control = null;
            }
            // Cleared even in touch mode, where no control was ever placed here.
            Content = null;
            base.OnClean(logTransInfo);
        }

        public void ShowShareGuide(Common.Models.ShareGuideEventArgs args, LogTransInfo logTransInfo) {
            // A child log transaction, so this call's log lines can be traced back to the
            // caller's.
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,args:{args}", newLogTransInfo);
            // Both helpers create only on first use, so repeated shows reuse the same control and
            // view model.
            CheckAndCreateControl();
            CheckAndCreateViewModel(newLogTransInfo);
            // In touch mode no control is created, so the control steps are skipped.
            if (_control != null)
            {
                // DataContext and Initialize are applied on every show, not only when the control
                // is first created.
                _control.DataContext = ViewModel;
                _control.Initialize(newLogTransInfo);
                Content = _control;
            }
            // CheckAndCreateViewModel has just made sure ViewModel is not null.
            ViewModel!.ShowShareGuide(args, newLogTransInfo);
            // Raised after the view model has been told to show, in touch mode as well.
            OnShowShareGuide?.Invoke(this, args);
            LogInfo("End", newLogTransInfo);
        }

        public void OnMeetingSharing(bool isEveryoneAllowSharing, bool isRoomsAllowSharing)
        {
            LogInfo($"Enter! isEveryoneAllowSharing:{isEveryoneAllowSharing}, isRoomsAllowSharing:{isRoomsAllowSharing}");
            // Before the first ShowShareGuide there is no view model, and the update is dropped,
            // not queued.
            ViewModel?.UpdateShowShareGuideBanner(isEveryoneAllowSharing, isRoomsAllowSharing);
            LogInfo("End!");
        }

        public void OnHideShareGuide(LogTransInfo logTransInfo)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Enter!", newLogTransInfo);

            // Content stays in place here; OnHideShareGuideAnimationCompleted removes it after the
            // animation.
            _control?.BeforeHideAnimationAction(newLogTransInfo);
            ViewModel?.HideShareGuide(newLogTransInfo);
            
            LogInfo("End!", newLogTransInfo);
        }

        public void OnNoHdmiCable(bool isNoHdmiCable) {
            LogInfo($"Enter! isNoHdmiCable:{isNoHdmiCable}");
            ViewModel?.ONoHdmiCable(isNoHdmiCable);
            LogInfo("End!");
        }

        public void OnEnableShareHDMIAudioUpdated(bool isEnable)
        {
            LogInfo($"Enter! isEnable:{isEnable}");
            ViewModel?.OnEnableShareHDMIAudioUpdated(isEnable);
            LogInfo("End!");
        }
        
        /// <summary>
        /// In touch mode it returns without creating anything, so _control stays null and this
        /// check runs again on every show.
        /// </summary>
        private void CheckAndCreateControl()
        {
            if (_control == null)
            {
                if (RoomsApplication.Instance.IsTouchMode)
                {
                    LogInfo("return!");
                    return;
                }
                
                _control = new ShareGuideControl();
                LogInfo($"create new ShareGuideControl:{_control.GetHashCode()}");
            }
        }

        private void CheckAndCreateViewModel(LogTransInfo logTransInfo)
        {
            if (ViewModel == null)
            {
                var newLogTransInfo = new LogTransInfo(logTransInfo);
                LogInfo("Start", newLogTransInfo);
                // Starts hidden, with empty button text, not full screen and with animation on;
                // ShowShareGuide then makes it visible.
                ViewModel = new ShareGuideViewModel()
                {
                    ButtonText = string.Empty,
                    Visibility = false,
                    IsFullScreen = false,
                    IsShowAnimation = true
                };
                ViewModel.OnHideAnimationCompleted += OnHideShareGuideAnimationCompleted;

                // Ties Title to the localized share guide title text.
                I18NKeys.ShareGuideTitle.BindingExpression(ViewModel, (x) => x.Title);

                ViewModel.Init(newLogTransInfo);
                LogInfo($"create new ShareGuideViewModel:{ViewModel.GetHashCode()}", newLogTransInfo);
            }
        }

        /// <summary>
        /// Only Content is cleared; _control and ViewModel are kept for the next show.
        /// </summary>
        private void OnHideShareGuideAnimationCompleted(object? sender, EventArgs e)
        {
            LogInfo("Enter!");
            Content = null;
            LogInfo("End!");
        }
    }
}
