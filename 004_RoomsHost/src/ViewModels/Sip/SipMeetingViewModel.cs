/*
 * Drives the SIP meeting screen for one display by turning SIP meeting service events into three
 * events for the view: which video view type to show, and whether the local and remote thumbnails
 * are visible. Init subscribes to the service's meeting-state, layout-mode and multi-display
 * events and registers this view model with the service. Start replays the current meeting state
 * and multi-display action, and binding a display replays that display's layout mode. Layout-mode
 * events for other displays are dropped, and a repeated mode is ignored by comparing it with the
 * stored current mode. Clean unsubscribes and deregisters.
 */
using System;


using DranoNex;
using RoomsHost.Service;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.Meeting;

using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Sip
{
    public class SipMeetingViewModel : ViewModelBase
    {
        public SipMeetingService SipMeetingService => ServiceCenter.SipMeetingService;

        public event EventHandler<TransEntity<ESipVideoViewType>> OnSipVideoViewChanged;
        public event EventHandler<TransEntity<bool>> OnShowLocalThumbnail;
        public event EventHandler<TransEntity<bool>> OnShowRemoteThumbnail;

        /// <summary>
        /// Holds the last layout mode that was applied. It starts at the enum's default value and
        /// is written only in DoSipLayoutUiModeChanged, after the NONE and duplicate checks.
        /// </summary>
        private ESipLayoutUiMode _currentSipLayoutUiMode;
        private void ShowSipVideoView(LogTransInfo logTransInfo, ESipVideoViewType sipVideoViewType)
        {
            var childLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,SipVideoViewType={sipVideoViewType}", childLogTransInfo);
            OnSipVideoViewChanged?.Invoke(this, new TransEntity<ESipVideoViewType>(childLogTransInfo, sipVideoViewType));
            LogInfo($"End", childLogTransInfo);
        }

        /// <summary>
        /// InMeeting shows the local dominant-speaker view, and InCall raises the local thumbnail
        /// event with true. Every other state only logs.
        /// </summary>
        private void DoSipMeetingStateChanged(LogTransInfo logTransInfo, SipMeetingState sipMeetingState)
        {
            var childLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,SipMeetingState={sipMeetingState}", childLogTransInfo);
            switch (sipMeetingState)
            {
                case SipMeetingState.InMeeting:
                    ShowSipVideoView(childLogTransInfo, ESipVideoViewType.LocalDominantSpeaker);
                    break;
                case SipMeetingState.InCall:
                    OnShowLocalThumbnail?.Invoke(this, new TransEntity<bool>(childLogTransInfo, true));
                    break;
            }
            LogInfo($"End", childLogTransInfo);
        }

        /// <summary>
        /// Example: moving from DominantSpeaker to DominantSpeakerWithThumbnail stores the new mode
        /// and raises RemoteShareContent. It then raises the remote thumbnail event with true and
        /// the local thumbnail event with the service's self-view value for this display. Receiving
        /// DominantSpeakerWithThumbnail again then returns at the duplicate check.
        /// </summary>
        private void DoSipLayoutUiModeChanged(LogTransInfo logTransInfo, ESipLayoutUiMode sipLayoutUiMode)
        {
            var childLogTransInfo = new LogTransInfo(logTransInfo);
            if (sipLayoutUiMode == ESipLayoutUiMode.NONE)
            {
                LogInfo($"Return,SipLayoutUiMode is NONE, skip this event", childLogTransInfo);
                return;
            }
            LogInfo($"Start,SipLayoutUiMode={sipLayoutUiMode}", childLogTransInfo);
            if (_currentSipLayoutUiMode == sipLayoutUiMode)
            {
                LogInfo($"Return,CurrentSipLayoutUiMode equal to SipLayoutUiMode={sipLayoutUiMode}, skip this event", childLogTransInfo);
                return;
            }
            // The mode is stored before conversion, so a mode that makes the conversion below
            // throw is still recorded as current.
            _currentSipLayoutUiMode = sipLayoutUiMode;
            var sipVideoViewType = ConvertESipLayoutUiModeToESipVideoViewType(sipLayoutUiMode);
            ShowSipVideoView(childLogTransInfo, sipVideoViewType);
            OnShowRemoteThumbnail?.Invoke(this, new TransEntity<bool>(childLogTransInfo, sipLayoutUiMode == ESipLayoutUiMode.DominantSpeakerWithThumbnail));
            // Visibility of the local thumbnail is asked of the service on each accepted change
            // rather than cached, using this view model's DeviceId.
            var visible = SipMeetingService.GetSelfViewThumbnailVisibleByDisplay(childLogTransInfo, DeviceId);
            OnShowLocalThumbnail?.Invoke(this, new TransEntity<bool>(childLogTransInfo, visible));
            LogInfo($"End", childLogTransInfo);
        }

        private void DoMultiDisplayActionChanged(LogTransInfo logTransInfo, EMultiDisplayAction multiDisplayAction)
        {
            var childLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,EMultiDisplayAction={multiDisplayAction}", childLogTransInfo);
            // Clone passes true and Extend passes false to the display indicator service. Pause,
            // Resume and any other action change nothing beyond logging.
            switch (multiDisplayAction)
            {
                case EMultiDisplayAction.MultiDisplayActionClone:
                    ServiceCenter.DisplayIndicatorService.UpdateDisplayIndicator(childLogTransInfo, true);
                    break;
                case EMultiDisplayAction.MultiDisplayActionExtend:
                    ServiceCenter.DisplayIndicatorService.UpdateDisplayIndicator(childLogTransInfo, false);
                    break;
                case EMultiDisplayAction.MultiDisplayActionPause:
                    break;
                case EMultiDisplayAction.MultiDisplayActionResume:
                    break;
            }
            LogInfo($"End", childLogTransInfo);
        }
        /// <summary>
        /// Only DominantSpeaker maps to the local dominant-speaker view, and the other three listed
        /// modes all map to remote share content. Any other value, NONE included, throws
        /// SwitchExpressionException, which is why NONE is filtered before this is called.
        /// </summary>
        private ESipVideoViewType ConvertESipLayoutUiModeToESipVideoViewType(ESipLayoutUiMode sipLayoutUiMode)
        {
            return sipLayoutUiMode switch
            {
                ESipLayoutUiMode.DominantSpeaker => ESipVideoViewType.LocalDominantSpeaker,
                ESipLayoutUiMode.ShareContent => ESipVideoViewType.RemoteShareContent,
                ESipLayoutUiMode.DominantSpeakerAndShareContent => ESipVideoViewType.RemoteShareContent,
                ESipLayoutUiMode.DominantSpeakerWithThumbnail => ESipVideoViewType.RemoteShareContent,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(sipLayoutUiMode),
            };
        }
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // Each handler added here is removed in OnClean. A subscription added here without a
            // matching removal there keeps this view model referenced by the service's event.
            SipMeetingService.OnSipMeetingStateChanged += OnSipMeetingStateChanged;
            SipMeetingService.OnSipLayoutUiModeChanged += OnSipLayoutUiModeChanged;
            SipMeetingService.OnMultiDisplayActionChanged += OnMultiDisplayActionChanged;
            SipMeetingService.RegiestViewModel(logTransInfo, this);
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            // Replays the service's current state, so a view model started mid-meeting shows the
            // right view without waiting for the next change event.
            DoSipMeetingStateChanged(logTransInfo, SipMeetingService.CurrentSipMeetingState);
            DoMultiDisplayActionChanged(logTransInfo, SipMeetingService.CurrentMultiDisplayAction);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // Reads the layout mode for DeviceId after the base binding call and applies it
            // through the same path as a live event, so the NONE and duplicate checks apply here
            // too.
            var sipUiLayoutMode = SipMeetingService.GetDisplayUiLayoutMode(logTransInfo, DeviceId);
            DoSipLayoutUiModeChanged(logTransInfo, sipUiLayoutMode);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            SipMeetingService.OnSipMeetingStateChanged -= OnSipMeetingStateChanged;
            SipMeetingService.OnSipLayoutUiModeChanged -= OnSipLayoutUiModeChanged;
            SipMeetingService.OnMultiDisplayActionChanged -= OnMultiDisplayActionChanged;
            SipMeetingService.RemoveViewModel(logTransInfo, this);
            base.OnClean(logTransInfo);
        }



        /// <summary>
        /// Each event handler builds a child log context from the event's own and delegates to the
        /// same Do methods used for replay on start and bind.
        /// </summary>
        private void OnSipMeetingStateChanged(object sender, TransEntity<SipMeetingState> e)
        {
            var childLogTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start,SipMeetingState={e.Data}", childLogTransInfo);
            DoSipMeetingStateChanged(childLogTransInfo, e.Data);
            LogInfo($"End", childLogTransInfo);
        }

        private void OnSipLayoutUiModeChanged(object sender, TransEntity<Tuple<string, ESipLayoutUiMode>> e)
        {
            var childLogTransInfo = new LogTransInfo(e.LogTransInfo);
            var displayId = e.Data.Item1;
            var sipUiLayoutMode = e.Data.Item2;
            // The event names the display it targets, and only the one equal to this view model's
            // DeviceId is applied. The comparison calls Equals on displayId, so it must not be
            // null.
            if (!displayId.Equals(DeviceId))
            {
                LogInfo($"Return,DisplayId={displayId} is not equal to DeviceId={DeviceId}, skip this event", childLogTransInfo);
                return;
            }
            LogInfo($"Start,SipLayoutUiMode={sipUiLayoutMode},DisplayId={displayId}", childLogTransInfo);
            DoSipLayoutUiModeChanged(childLogTransInfo, sipUiLayoutMode);
            LogInfo($"End", childLogTransInfo);
        }

        private void OnMultiDisplayActionChanged(object sender, TransEntity<EMultiDisplayAction> e)
        {
            var childLogTransInfo = new LogTransInfo(e.LogTransInfo);
            var multiDisplayAction = e.Data;
            LogInfo($"Start,EMultiDisplayAction={multiDisplayAction}", childLogTransInfo);
            DoMultiDisplayActionChanged(childLogTransInfo, multiDisplayAction);
            LogInfo($"End", childLogTransInfo);
        }
    }

}
