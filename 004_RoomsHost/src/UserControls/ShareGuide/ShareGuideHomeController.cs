/*
 * Connects a home view model's share guide events to a ShareGuideContainer. The constructor stores
 * the view model, SetContainer stores the container, and Initialize then subscribes four events.
 * Show and hide go through this controller, while the no-HDMI-cable and HDMI audio events go
 * straight to the container. Clean removes the same four handlers and drops the view model
 * reference. When a show request arrives, the controller hides the passcode, builds
 * ShareGuideEventArgs from the event values and the brand share URL, and hands them to the
 * container.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using CommonServiceCenter = RoomsHost.Common.Services.CommonServiceCenter;

namespace RoomsHost.UserControls.ShareGuide {
    public class ShareGuideHomeController : RoomsManagerBase, IShareGuideController {
        private ShareGuideContainer _container;
        private HomeBaseViewModel _homeViewmodel;

        public ShareGuideHomeController(HomeBaseViewModel homeViewModel) {
            _homeViewmodel = homeViewModel;
            this.LogInfo($"_homeViewmodel:{_homeViewmodel.GetHashCode()}!");
        }

        /// <summary>
        /// Must be called before Initialize, since Initialize subscribes nothing while the
        /// container is null.
        /// </summary>
        public void SetContainer(ShareGuideContainer container, LogTransInfo logTransInfo) {
            _container = container;
            this.LogInfo($"_container:{_container.GetHashCode()}!", logTransInfo);
        }

        #region IRoomController

        /// <summary>
        /// Unsubscribing needs the same three references as Initialize; once _homeViewmodel is set
        /// to null, a later Initialize or Clean does nothing.
        /// </summary>
        public void Clean(LogTransInfo logTransInfo) {
            if (_homeViewmodel != null && _homeViewmodel.ViewModelController != null && _container != null) {
                _homeViewmodel.ViewModelController.OnShowShareGuide -= Home_OnShowShareGuide;
                _homeViewmodel.ViewModelController.OnHideShareGuide -= OnHideShareGuide;
                _homeViewmodel.ViewModelController.OnNoHdmiCable -= _container.OnNoHdmiCable;
                _homeViewmodel.ViewModelController.OnEnableShareHDMIAudioUpdated -= _container.OnEnableShareHDMIAudioUpdated;
                this.LogInfo($"unbinding homeViewModel:{_homeViewmodel.GetHashCode()} events!", logTransInfo);
                _homeViewmodel = null;
            }
        }

        public void Initialize(LogTransInfo logTransInfo) {
            if (_homeViewmodel != null && _homeViewmodel.ViewModelController != null && _container != null) {
                _homeViewmodel.ViewModelController.OnShowShareGuide += Home_OnShowShareGuide;
                _homeViewmodel.ViewModelController.OnHideShareGuide += OnHideShareGuide;
                _homeViewmodel.ViewModelController.OnNoHdmiCable += _container.OnNoHdmiCable;
                _homeViewmodel.ViewModelController.OnEnableShareHDMIAudioUpdated += _container.OnEnableShareHDMIAudioUpdated;
                this.LogInfo($"initialize homeViewModel:{_homeViewmodel.GetHashCode()} events!", logTransInfo);
            }
        }

        #endregion IRoomController

        #region HomeViewModel event handler

        /// <summary>
        /// Each hide message gets its own new LogTransInfo, which is also passed to the container.
        /// </summary>
        private void OnHideShareGuide() {
            LogTransInfo logTransInfo = new LogTransInfo();
            this.LogInfo($"Start! Receive Home OnHideShareGuide Message.", logTransInfo);
            _container?.OnHideShareGuide(logTransInfo);
            this.LogInfo($"End!", logTransInfo);
        }

        private void Home_OnShowShareGuide(string meetingId, string paircode, bool istab, DranoNex.ShareGuideType guideType, string meetingPassword, bool isShowHDMITab, bool showWirelessly, string wirelessShareCode) {
            LogTransInfo logTransInfo = new LogTransInfo();
            // The AirPlay feature flag is read only so it appears in the start log; it does not
            // affect the arguments built below.
            var isEnableWirelessCastingAirplay = CommonServiceCenter.RoomsFeatureFlagService.IsEnableWirelessCastingAirplay.Value;
            this.LogInfo($"Start! meetingId={meetingId},paircode:{paircode},istab:{istab}," +
                $"guideType:{guideType},meetingPassword:{meetingPassword.SensitiveDesensitization()},isShowHDMITab:{isShowHDMITab}," +
                $"showWirelessly:{showWirelessly},enableWirelesslyFfs:{isEnableWirelessCastingAirplay}", logTransInfo);
            // The passcode is hidden before the guide is shown, and the meeting password is logged
            // only in masked form.
            _homeViewmodel?.HidePasscode(logTransInfo);
            string brandDomainShareUrl = RoomsApplication.Instance.GetBrandDomainShareUrl();
            // The camera tab is always off here, while HDMI and wireless tab visibility come
            // straight from the event; for example isShowHDMITab true and showWirelessly false
            // give ShowHdmiTab true and ShowWirelesslyTab false.
            ShareGuideEventArgs shareGuideArgs =
                new ShareGuideEventArgs(
                    guideType.ToUIShareGuideType(),
                    meetingId,
                    paircode,
                    meetingPassword,
                    istab,
                    wirelessShareCode) {
                    ShowCameraTab = false,
                    ShowHdmiTab = isShowHDMITab,
                    ShowWirelesslyTab = showWirelessly,
                    BrandShareUrl = brandDomainShareUrl
                };
            // EnableHdmiShareAudio is set only when the view model and its controller exist;
            // otherwise it keeps whatever value ShareGuideEventArgs starts with.
            if (_homeViewmodel != null && _homeViewmodel.ViewModelController != null) {
                shareGuideArgs.EnableHdmiShareAudio = _homeViewmodel.ViewModelController.isEnableShareHDMIAudio();
            }
            _container?.ShowShareGuide(shareGuideArgs, logTransInfo);
            this.LogInfo($"End! ShareGuideArgs:{shareGuideArgs}", logTransInfo);
        }

        /// <summary>
        /// Left empty; this controller does no display-specific binding.
        /// </summary>
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId) {
            
        }

        #endregion HomeViewModel event handler
    }
}
