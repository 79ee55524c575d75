/*
 * Turns the current active speaker into show and hide events for a textual speaking indicator.
 * UpdateSpeaker takes a TextualParticipantEventArgs and emits a show (name, NQI, reconnecting) or
 * a hide for the new participant. It then replaces the stored Speaker with a new
 * ParticipantViewModel built from that participant and subscribes to its indicator changes. Those
 * changes arrive in Speaker_OnParticipantIndicatorArgsChanged, which emits a hide when the
 * participant is muted and a show otherwise. Every emission goes out on OnSpeakingIndicatorUpdated
 * as a SpeakingIndicatorAgrs tagged with the layout type and DeviceId; a hide is simply args with
 * an empty name.
 */
using System;
using System.Drawing;
using System.Windows;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using static RoomsHost.UserControls.AudioIndicator;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using Point = System.Windows.Point;

namespace RoomsHost.ViewModels.Meeting
{
    /// <summary>
    /// Input to UpdateSpeaker. A null ParticipantViewModel means there is no speaker, which hides
    /// the indicator and releases the stored one.
    /// </summary>
    public class TextualParticipantEventArgs : EventArgs
    {
        public IParticipantViewModel ParticipantViewModel { get; set; }
        public EHostMeetingLayoutType MeetingLayoutType { get; set; }
        public bool ShowNqi { get; set; } = true;
        public RoomsHost.Utils.Render.RenderElements.ViewType ViewName { get; set; }
        public LogTransInfo LogTransInfo { get; set; }
        public bool ShowTextualSpeakingIndicator => ParticipantViewModel != null;

        /// <summary>
        /// Returns a new instance on each read. Passed to UpdateSpeaker, it takes the
        /// null-participant path: the layout is set to Meeting_Layout_Type_None before the hide, so
        /// that hide event carries Meeting_Layout_Type_None.
        /// </summary>
        public static TextualParticipantEventArgs Empty
        {
            get
            {
                return new TextualParticipantEventArgs
                {
                    ParticipantViewModel = null,
                    MeetingLayoutType = EHostMeetingLayoutType.Meeting_Layout_Type_None,
                    ViewName = ViewType.ActiveSpeaker,
                    LogTransInfo = new LogTransInfo(),
                    ShowNqi = false,
                };
            }
        }
    }
    public class TextualParticipantViewModel : ViewModelBase
    {
        /// <summary>
        /// Combines view, layout and the base keyword, so instances with the same base keyword but
        /// different layouts or views get distinct keys. The view and layout parts change only in
        /// UpdateSpeaker.
        /// </summary>
        public override string KeyWord => $"{ViewName}-{MeetingLayoutType}-{base.KeyWord}";
        public EHostMeetingLayoutType MeetingLayoutType { get; private set; }
        public bool NeedShowNqi { get; set; } = true;
        public ViewType ViewName { get; private set; }
        /// <summary>
        /// Holds the copy built in UpdateSpeaker, not the caller's participant. While it is set,
        /// its indicator-change event is wired to Speaker_OnParticipantIndicatorArgsChanged.
        /// </summary>
        public ParticipantViewModel Speaker { get; set; }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // The speaker is released first, so its handler is detached before the final hide and
            // a later indicator change from it cannot emit a show.
            CleanSpeaker(logTransInfo);
            HideSpeakingIndicator(logTransInfo, MeetingLayoutType, this.DeviceId);
            base.OnClean(logTransInfo);
        }

        private void CleanSpeaker(LogTransInfo logTransInfo)
        {
            if (Speaker != null)
            {
                var cleanTransInfo = new LogTransInfo(logTransInfo);
                Speaker.OnParticipantIndicatorArgsChanged -= Speaker_OnParticipantIndicatorArgsChanged;
                Speaker.Clean(logTransInfo);
                Speaker = null;
                LogInfo(
                    $"[SpeakingIndicatorEmit] phase=CleanSpeaker; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                    cleanTransInfo);
            }
        }

        private void Speaker_OnParticipantIndicatorArgsChanged(
            object sender,
            RoomsHost.Utils.Render.VideoViewPorts.ParticipantIndicatorEventArgs e)
        {
            // A fresh LogTransInfo is started for each change, unrelated to the one UpdateSpeaker
            // received.
            var logTransInfo = new LogTransInfo();
            LogInfo(
                $"[SpeakingIndicatorEmit] phase=ParticipantIndicatorChanged.Start; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                logTransInfo);
            // A null change emits nothing, so the indicator keeps its last state.
            if (e == null)
            {
                LogInfo(
                    $"[SpeakingIndicatorEmit] phase=ParticipantIndicatorChanged.ReturnNull; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                    logTransInfo);
                return;
            }

            // These are the same two muted states that UpdateSpeaker checks, here taken from the
            // indicator args' AudioStatus enum instead of EAudioStatus.
            if (e.AudioStatus == AudioStatus.MicMute || e.AudioStatus == AudioStatus.DailInMute)
            {
                LogInfo(
                    $"[SpeakingIndicatorEmit] phase=ParticipantIndicatorChanged.HideMuted; DisplayName={e.DisplayName4Log}; AudioStatus={e.AudioStatus}; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                    logTransInfo);
                HideSpeakingIndicator(logTransInfo, MeetingLayoutType, this.DeviceId);
            }
            else
            {
                LogInfo(
                    $"[SpeakingIndicatorEmit] phase=ParticipantIndicatorChanged.Show; DisplayName={e.DisplayName4Log}; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                    logTransInfo);
                // Uses the layout and NQI flag stored by the latest UpdateSpeaker, which may
                // differ from those in effect when this speaker was created. The NQI value comes
                // from GetSpeakingIndicatorNQI given NeedShowNqi.
                ShowSpeakingIndicator(
                    logTransInfo,
                    e.DisplayName,
                    e.GetSpeakingIndicatorNQI(NeedShowNqi),
                    e.ShowReconnecting,
                    MeetingLayoutType,
                    this.DeviceId);
            }

            LogInfo(
                $"[SpeakingIndicatorEmit] phase=ParticipantIndicatorChanged.End; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                logTransInfo);
        }

        public void UpdateSpeaker(TextualParticipantEventArgs args)
        {
            // Null args change no field and emit nothing.
            if (args == null)
            {
                LogWarn("Return,args is null.");
                return;
            }

            var logTransInfo = new LogTransInfo(args.LogTransInfo);
            var speakerParticipantViewModel = args.ParticipantViewModel;
            LogInfo(
                $"[SpeakingIndicatorEmit] phase=UpdateSpeaker.Start; DeviceId={this.DeviceId}; MeetingType={args.MeetingLayoutType}; participant:{speakerParticipantViewModel?.GetLogInfo()}",
                logTransInfo);
            // These three fields are stored before the early returns. A repeat call for the same
            // participant with a new layout therefore emits nothing now, but later indicator
            // changes are tagged with the new layout.
            this.MeetingLayoutType = args.MeetingLayoutType;
            this.ViewName = args.ViewName;
            this.NeedShowNqi = args.ShowNqi;
            var nqiStatus = NqiStatus.Off;
            // The hide is sent before the speaker is released. With no previous speaker,
            // CleanSpeaker does nothing, so the hide is the only effect.
            if (speakerParticipantViewModel == null)
            {
                HideSpeakingIndicator(logTransInfo, MeetingLayoutType, this.DeviceId);
                CleanSpeaker(logTransInfo);
                LogWarn(
                    $"[SpeakingIndicatorEmit] phase=UpdateSpeaker.ReturnNullParticipant; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                    logTransInfo);
                return;
            }

            // The same participant is neither re-wrapped nor re-shown; its own indicator-change
            // events keep updating the display.
            if (Speaker != null && Speaker.IsTheSameParticipant(speakerParticipantViewModel))
            {
                LogWarn(
                    $"[SpeakingIndicatorEmit] phase=UpdateSpeaker.ReturnSameParticipant; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}; participant:{speakerParticipantViewModel?.GetLogInfo()}");
                return;
            }

            // Both the mic-muted and dial-in-muted states count as muted. A muted new speaker gets
            // a hide instead of a show, so the previous speaker's name does not stay displayed.
            var audioStatus = speakerParticipantViewModel.getAudioStatus();
            var isMuted = audioStatus == EAudioStatus.EAudioStatus_MicMute || audioStatus == EAudioStatus.DAIL_IN_MUTE;
            // Example: with A stored and an unmuted B arriving, the order is show B, release A,
            // wrap B. If B is muted, the order is hide, release A, wrap B.
            if (!isMuted)
            {
                // With NeedShowNqi false the NQI is Off and the participant's status is not read;
                // otherwise that status goes through ConvertNqi.
                nqiStatus = NeedShowNqi ? speakerParticipantViewModel.getNqiStatus().ConvertNqi() : NqiStatus.Off;
                ShowSpeakingIndicator(
                     logTransInfo,
                     speakerParticipantViewModel.getName(),
                     nqiStatus,
                     speakerParticipantViewModel.getMediaReconnection(),
                     MeetingLayoutType,
                     this.DeviceId);
                LogInfo(
                    $"[SpeakingIndicatorEmit] phase=UpdateSpeaker.EmittedShow; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}; Speaker:{speakerParticipantViewModel?.GetLogInfo()}; NqiStatus:{nqiStatus}; ShowReconnecting:{speakerParticipantViewModel?.getMediaReconnection()}",
                    logTransInfo);
            }
            else
            {
                HideSpeakingIndicator(logTransInfo, MeetingLayoutType, this.DeviceId);
            }

            if (Speaker != null)
            {
                LogInfo(
                    $"[SpeakingIndicatorEmit] phase=UpdateSpeaker.CleanPreviousSpeaker; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                    logTransInfo);
                // The previous speaker is released only after the show (or, if muted, the hide) has
                // been sent for the new one, so an unmuted new speaker's name replaces the old one
                // without a hide in between.
                CleanSpeaker(logTransInfo);
            }

            LogInfo(
                $"[SpeakingIndicatorEmit] phase=UpdateSpeaker.CreateNewSpeaker; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}",
                logTransInfo);
            // The new speaker is started before its handler is attached. The show or hide sent
            // above, built from the args' participant, is its starting state, and only changes
            // raised after the subscription go through the handler.
            Speaker = new ParticipantViewModel(speakerParticipantViewModel);
            Speaker.ViewName = this.ViewName;
            Speaker.InitAndStart(logTransInfo);
            Speaker.OnParticipantIndicatorArgsChanged += Speaker_OnParticipantIndicatorArgsChanged;
            LogInfo(
                $"[SpeakingIndicatorEmit] phase=UpdateSpeaker.End; DeviceId={this.DeviceId}; MeetingType={this.MeetingLayoutType}; participant:{speakerParticipantViewModel?.GetLogInfo()}",
                logTransInfo);
        }

        private void ShowSpeakingIndicator(
            LogTransInfo logTransInfo,
            string name,
            NqiStatus nqiStatus,
            bool showReconnecting,
            EHostMeetingLayoutType meetingType,
            string deviceId)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            LogInfo(
                $"[SpeakingIndicatorEmit] phase=Show.Start; TextualSpeaking={name.SensitiveDesensitization()}; NqiStatus={nqiStatus}; ShowReconnecting={showReconnecting}; MeetingType={meetingType}; DeviceId={deviceId}",
                logTransInfo);
            var args = new SpeakingIndicatorAgrs(
                logTransInfo,
                name,
                nqiStatus,
                showReconnecting,
                meetingType,
                deviceId);
            // The sender is null, so subscribers can tell instances apart only by the DeviceId and
            // MeetingType in the args.
            OnSpeakingIndicatorUpdated?.Invoke(null, args);
            LogInfo(
                $"[SpeakingIndicatorEmit] phase=Show.End; MeetingType={meetingType}; DeviceId={deviceId}",
                logTransInfo);
        }

        private void HideSpeakingIndicator(
            LogTransInfo logTransInfo,
            EHostMeetingLayoutType meetingType,
            string deviceId)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            LogInfo(
                $"[SpeakingIndicatorEmit] phase=Hide.Start; MeetingType={meetingType}; DeviceId={deviceId}",
                logTransInfo);
            // The empty name is the only thing marking these args as a hide; NQI Off and no
            // reconnecting go with it.
            var args = new SpeakingIndicatorAgrs(
                logTransInfo,
                string.Empty,
                NqiStatus.Off,
                false,
                meetingType,
                deviceId);
            OnSpeakingIndicatorUpdated?.Invoke(null, args);
            LogInfo(
                $"[SpeakingIndicatorEmit] phase=Hide.End; MeetingType={meetingType}; DeviceId={deviceId}",
                logTransInfo);
        }

        /// <summary>
        /// Carries both shows and hides; ShowTextualSpeakingIndicator on the args tells them apart.
        /// </summary>
        public event EventHandler<SpeakingIndicatorAgrs> OnSpeakingIndicatorUpdated;
    }

    public class SpeakingIndicatorAgrs : EventArgs
    {
        public SpeakingIndicatorAgrs(
            LogTransInfo logTransInfo,
            string speakerName,
            NqiStatus nqiStatus,
            bool showReconnecting,
            EHostMeetingLayoutType meetingType,
            string deviceId)
        {
            LogTransInfo = logTransInfo;
            this.SpeakerName = speakerName;
            this.NqiStatus = nqiStatus;
            this.ShowReconnecting = showReconnecting;
            this.MeetingType = meetingType;
            this.DeviceId = deviceId;
        }

        public string SpeakerName { get; }
        public NqiStatus NqiStatus { get; }
        public bool ShowReconnecting { get; }
        public EHostMeetingLayoutType MeetingType { get; }
        public string DeviceId { get; }
        /// <summary>
        /// True for any non-empty name. A null or empty SpeakerName reads as a hide, whichever
        /// method built the args.
        /// </summary>
        public bool ShowTextualSpeakingIndicator => !string.IsNullOrEmpty(this.SpeakerName);
        public LogTransInfo LogTransInfo { get; }

        public string GetString()
        {
            // Formats the args for log lines, with the transaction info first and the speaker name
            // desensitized.
            return $"{this.LogTransInfo.TransInfo},Name:{this.SpeakerName.SensitiveDesensitization()},Nqi:{NqiStatus},ShowReconnect:{ShowReconnecting},MeetingType:{MeetingType},DeviceId:{DeviceId}";
        }
    }
}
