/*
 * Hosts the SIP meeting screen. It listens to the view model for layout changes and for showing or
 * hiding the local and remote thumbnails, and swaps the navigator content between the
 * active-speaker and shared-content views. Each thumbnail is created lazily inside its container,
 * and its locator is registered with ClipContainer. The handlers are attached in initialization
 * and detached in cleanup, which also tears down both thumbnails and sets the meeting view back to
 * Avatar. On first load the rooms main view is switched to Sip.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.Sip;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Sip
{
    public partial class SipMeeting : RoomsViewLifecycle<SipMeetingViewModel>
    {
        /// <summary>
        /// Created on the first show request and kept until cleanup; later requests only toggle its
        /// visibility.
        /// </summary>
        private SipThumbnail _remoteSipThumbnail;
        private SipThumbnail _localSipThumbnail;
        public SipMeetingService SipMeetingService
            => ServiceCenter.SipMeetingService;

        public SipMeeting()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            if (ViewModel == null)
            {
                LogInfo("ViewModel is null", logTransInfo);
                return;
            }

            // These subscriptions are skipped when there is no view model, so in that case no
            // thumbnails or layout views are ever built.
            ViewModel.OnSipVideoViewChanged += OnSipVideoViewChanged;
            ViewModel.OnShowLocalThumbnail += OnShowLocalThumbnail;
            ViewModel.OnShowRemoteThumbnail += OnShowRemoteThumbnail;
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(
                logTransInfo, IsPrimaryWindow, RoomsMainView.Sip);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            if (ViewModel == null)
            {
                LogInfo("ViewModel is null", logTransInfo);
            }
            else
            {
                // Handlers are detached first so that no show request reaches this view during
                // teardown and builds a thumbnail again after it has been cleared.
                ViewModel.OnSipVideoViewChanged -= OnSipVideoViewChanged;
                ViewModel.OnShowLocalThumbnail -= OnShowLocalThumbnail;
                ViewModel.OnShowRemoteThumbnail -= OnShowRemoteThumbnail;
            }

            // For each thumbnail, the container, ClipContainer and the thumbnail itself are
            // emptied before the field is nulled, so a later show request starts from scratch.
            if (_localSipThumbnail != null)
            {
                LocalThumbnailContainer.Children.Clear();
                ClipContainer.RemoveControl(logTransInfo,
                    _localSipThumbnail.SipThumbnailLocator);
                _localSipThumbnail.Clean(logTransInfo);
                _localSipThumbnail = null;
            }

            if (_remoteSipThumbnail != null)
            {
                RemoteThumbnailContainer.Children.Clear();
                ClipContainer.RemoveControl(logTransInfo,
                    _remoteSipThumbnail.SipThumbnailLocator);
                _remoteSipThumbnail.Clean(logTransInfo);
                _remoteSipThumbnail = null;
            }

            // The meeting view is reset to Avatar before the base cleanup runs.
            CommonServiceCenter.RoomsStateService.ChangeRoomsMeetingView(
                logTransInfo, IsPrimaryWindow, ViewType.Avatar);

            base.OnClean(logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // ClipContainer, which holds the thumbnail locators, is bound to the same display
            // device as the view.
            ClipContainer.BindDisplayInfo(logTransInfo, deviceId);
        }

        private void OnShowRemoteThumbnail(object sender,
            Common.Models.TransEntity<bool> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);

            var isShow = e.Data;
            // A hide request with no thumbnail yet is ignored, so nothing is built just to be
            // hidden; e.g. the events false, true, false create the thumbnail on the second and
            // hide it on the third.
            if (!isShow && _remoteSipThumbnail == null)
            {
                LogInfo($"Return,IsShow={isShow}," +
                    $"{nameof(_remoteSipThumbnail)} is null", logTransInfo);
                return;
            }

            LogInfo($"Start,IsShow={isShow}", logTransInfo);

            if (_remoteSipThumbnail == null)
            {
                // A null field here means isShow is true, so no UpdateVisible call is made on
                // creation; the remote thumbnail is constructed with false.
                _remoteSipThumbnail = new(false);
                LogInfo($"Create RemoteSipThumbnail," +
                    $"{_remoteSipThumbnail.KeyWord}", logTransInfo);

                RemoteThumbnailContainer.Children.Add(_remoteSipThumbnail);
                // The locator is registered with ClipContainer before Initialize runs; OnClean
                // removes it again.
                ClipContainer.AddControl(logTransInfo, _remoteSipThumbnail.SipThumbnailLocator);
                _remoteSipThumbnail.Initialize(logTransInfo);
                LogInfo("End,Create RemoteSipThumbnail then SetContentSync", logTransInfo);
            }
            else
            {
                _remoteSipThumbnail.UpdateVisible(logTransInfo, isShow);
                LogInfo("End", logTransInfo);
            }
        }

        private void OnShowLocalThumbnail(object sender,
            Common.Models.TransEntity<bool> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);

            var isShow = e.Data;
            if (!isShow && _localSipThumbnail == null)
            {
                LogInfo($"Return,IsShow={isShow}," +
                    $"{nameof(_localSipThumbnail)} is null", logTransInfo);
                return;
            }

            LogInfo($"Start,IsShow={isShow}", logTransInfo);

            if (_localSipThumbnail == null)
            {
                // Same flow as the remote handler, but the local thumbnail is constructed with
                // true and lives in LocalThumbnailContainer.
                _localSipThumbnail = new(true);
                LogInfo($"Create LocalSipThumbnail," +
                    $"{_localSipThumbnail.KeyWord}", logTransInfo);

                LocalThumbnailContainer.Children.Add(_localSipThumbnail);
                ClipContainer.AddControl(logTransInfo, _localSipThumbnail.SipThumbnailLocator);
                _localSipThumbnail.Initialize(logTransInfo);
                LogInfo("End,Create LocalSipThumbnail then SetContentSync", logTransInfo);
            }
            else
            {
                _localSipThumbnail.UpdateVisible(logTransInfo, isShow);
                LogInfo("End", logTransInfo);
            }
        }

        private void OnSipVideoViewChanged(object sender,
            Common.Models.TransEntity<ESipVideoViewType> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            var sipVideoViewType = e.Data;
            LogInfo($"Start,{nameof(ESipVideoViewType)}={sipVideoViewType}", logTransInfo);

            // If the navigator already shows a SIP layout of the requested kind, nothing is
            // rebuilt. A different kind, even one using the same view class, gets a fresh
            // instance, e.g. going from ActiveSpeakerWithEveryone to ActiveSpeakerWithoutEveryone.
            if (Navigator.ContentControl is BaseSipViewControl c &&
                c.SipVideoViewType == sipVideoViewType)
            {
                LogInfo("Return,Navigator Content="
                    + c.KeyWord, logTransInfo);
                return;
            }

            // The view type is computed before the switch, so a value outside the four mapped ones
            // throws here and the navigator content stays as it was.
            var viewType = ConvertESipVideoViewTypeToViewType(
                sipVideoViewType);
            switch (sipVideoViewType)
            {
                case ESipVideoViewType.ActiveSpeakerWithEveryone:
                case ESipVideoViewType.ActiveSpeakerWithoutEveryone:
                    {
                        Navigator.SetContentSync(logTransInfo, new SipActiveSpeakerView(
                            sipVideoViewType, viewType));
                        break;
                    }
                case ESipVideoViewType.ShareContentWithEveryone:
                case ESipVideoViewType.ShareContentWithoutEveryone:
                    {
                        Navigator.SetContentSync(logTransInfo, new SipShareContent(
                            sipVideoViewType, viewType));
                        break;
                    }
            }

            LogInfo("End", logTransInfo);
        }

        private ViewType ConvertESipVideoViewTypeToViewType(
            ESipVideoViewType sipVideoViewType)
        {
            // Maps each layout kind one to one onto its Sip view type; the switch expression has
            // no fallback arm.
            var viewType = sipVideoViewType switch
            {
                ESipVideoViewType.ActiveSpeakerWithEveryone => ViewType.SipActiveSpeakerWithEveryone,
                ESipVideoViewType.ActiveSpeakerWithoutEveryone => ViewType.SipActiveSpeakerWithoutEveryone,
                ESipVideoViewType.ShareContentWithEveryone => ViewType.SipShareContentWithEveryone,
                ESipVideoViewType.ShareContentWithoutEveryone => ViewType.SipShareContentWithoutEveryone,
            };
            return viewType;
        }
    }
}
