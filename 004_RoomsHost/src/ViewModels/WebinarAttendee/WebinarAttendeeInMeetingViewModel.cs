/*
 * Drives the in-meeting overlay for an attendee watching the live stream: it shows how long the
 * stream has been live, a recording indicator and the stream resolution. OnInit subscribes to the
 * recording-state event and to the media player's video-size and live-offset events, forwards the
 * current live offset to the meeting service as the event delay, and starts the base timer.
 * OnClean removes the same handlers and stops the timer. Each timer tick and each culture change
 * rebuilds the elapsed-time text from _liveStartTime. UpdateInfos reloads that start time, the
 * recording state and the resolution from the services.
 */
namespace RoomsHost.ViewModels.WebinarAttendee
{
    using System;
    using System.Globalization;
    using RoomsHost.I18N;
    using static RoomsHost.Service.ServiceCenter;
    using RoomsHost.Utils.Logger;

    /// <summary>
    /// 自定义遮罩界面ViewModel
    /// </summary>
    public class WebinarAttendeeInMeetingViewModel : WebinarAttendeeViewModelBase
    {
        /// <summary>
        /// Two-digit parts of the elapsed time; UpdateLiveTime rewrites them before each use.
        /// </summary>
        private string _hours = string.Empty;
        private string _minutes = string.Empty;
        private string _seconds = string.Empty;
        /// <summary>
        /// Until UpdateInfos loads the real start time, elapsed time is counted from when this view
        /// model was created.
        /// </summary>
        private DateTime _liveStartTime = DateTime.UtcNow;
        private string _liveTimeInfo = string.Empty;
        private string _streamResolutionInfo = string.Empty;
        private bool _isShowRecording;

        /// <summary>
        /// Gets or 如果已经live直播的时间
        /// </summary>
        public string LiveTimeInfo
        {
            get => this._liveTimeInfo;

            private set => this.OnPropertyChanged(ref this._liveTimeInfo, value);
        }

        /// <summary>
        /// Gets or is show recording
        /// </summary>
        public bool IsShowRecording
        {
            get => this._isShowRecording;

            private set => this.OnPropertyChanged(ref this._isShowRecording, value);
        }

        /// <summary>
        /// Gets or sets StreamResolutionInfo 分辨率，比如1920x1080
        /// </summary>
        public string StreamResolutionInfo
        {
            get => this._streamResolutionInfo;

            private set => this.OnPropertyChanged(ref this._streamResolutionInfo, value);
        }

        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);

            // Each subscription here has a matching removal in OnClean; without it, the publisher
            // would keep calling into this view model after cleanup.
            WebinarAttendeeMeetingService.Controller.OnRecordingStateUpdated += this.OnRecordingStateUpdated;

            WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.OnMediaPlayerVideoSizeChanged += this.OnMediaPlayerVideoSizeChanged;
            WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.OnMediaPlayerLiveOffsetChanged += this.OnMediaPlayerLiveOffsetChanged;

            // A value above zero is forwarded at once; zero or a negative value leaves the
            // service's delay unchanged until the offset-changed event fires.
            int mediaPlayerLiveOffsetSec = WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.MediaPlayerLiveOffsetSec;
            if (mediaPlayerLiveOffsetSec > 0)
            {
                WebinarAttendeeMeetingService.SetEventDelayTime(mediaPlayerLiveOffsetSec);
            }

            // From here on, the base timer calls OnTimerElapsed, which refreshes LiveTimeInfo.
            this.StartTimer();
        }

        /// <summary>
        /// OnClean
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            WebinarAttendeeMeetingService.Controller.OnRecordingStateUpdated -= this.OnRecordingStateUpdated;

            WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.OnMediaPlayerVideoSizeChanged -= this.OnMediaPlayerVideoSizeChanged;
            WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.OnMediaPlayerLiveOffsetChanged -= this.OnMediaPlayerLiveOffsetChanged;

            // The timer stops before base cleanup, so a tick cannot run UpdateLiveTime on a
            // cleaned view model.
            this.StopTimer();

            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Every offset change is forwarded as it comes, including zero, unlike the initial read in
        /// OnInit.
        /// </summary>
        private void OnMediaPlayerLiveOffsetChanged(object sender, int eventDelaySec) => WebinarAttendeeMeetingService.SetEventDelayTime(eventDelaySec);

        private void OnMediaPlayerVideoSizeChanged(object sender, Common.Helper.ValleFenVideoSize size) => this.UpdateStreamResolutionInfo(size);

        /// <summary>
        /// OnCultureChanged
        /// </summary>
        protected override void OnCultureChanged() => this.UpdateLiveTime();

        /// <summary>
        /// OnTimerElapsed
        /// </summary>
        protected override void OnTimerElapsed() => this.UpdateLiveTime();

        /// <summary>
        /// Raised by the meeting controller; logs the new state and passes it to
        /// UpdateRecordingState.
        /// </summary>
        private void OnRecordingStateUpdated(Ixvalin.IxvalinEWebinarRecordingState recordingState)
        {
            this.LogInfo($"Start,recordingState={recordingState}");

            this.UpdateRecordingState(recordingState);

            this.LogInfo("End");
        }

        /// <summary>
        /// UpdateInfos
        /// </summary>
        public void UpdateInfos()
        {
            this.LogInfo("Start");

            // The start time is set before UpdateLiveTime runs, so the first text shown after this
            // call already uses the new start.
            this._liveStartTime = WebinarAttendeeMeetingService.GetLiveStartTime();
            var recordingState = WebinarAttendeeMeetingService.GetRecordingState();
            this.UpdateRecordingState(recordingState);

            this.UpdateLiveTime();

            this.UpdateStreamResolutionInfo(WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.MediaPlayerVideoSize);

            this.LogInfo("End");
        }

        /// <summary>
        /// UpdateRecordingState
        /// </summary>
        /// <param name="ixvalinEWebinarRecordingState">开始与暂停的状态</param>
        public void UpdateRecordingState(Ixvalin.IxvalinEWebinarRecordingState ixvalinEWebinarRecordingState)
        {
            // Only the Started state shows the indicator; every other state hides it.
            this.IsShowRecording = ixvalinEWebinarRecordingState == Ixvalin.IxvalinEWebinarRecordingState.IxvalinERecordingStateStarted;

            this.LogInfo($"ixvalinEWebinarRecordingState={ixvalinEWebinarRecordingState}");
        }

        /// <summary>
        /// UpdateLiveTime
        /// </summary>
        protected void UpdateLiveTime()
        {
            this.LogInfo("Start");

            // Elapsed time since the live start, both in UTC.
            var duration = DateTime.UtcNow - this._liveStartTime;

            // TimeSpan's Hours, Minutes and Seconds are components, so whole days are dropped: 25h
            // 3m 4s gives "01", "03", "04".
            this._seconds = duration.Seconds.ToString("D2", CultureInfo.CurrentCulture);
            this._minutes = duration.Minutes.ToString("D2", CultureInfo.CurrentCulture);
            this._hours = duration.Hours.ToString("D2", CultureInfo.CurrentCulture);

            // Example: 0h 12m 7s takes the minutes format with "12" and "07"; 1h 0m 5s takes the
            // hours format with "01", "00", "05".
            if (duration.Hours > 0)
            {
                this.LiveTimeInfo = I18NKeys.WebinarAttendeeInMeetingHoursLive.GetLocalizationString(this._hours, this._minutes, this._seconds);
            }
            else
            {
                this.LiveTimeInfo = I18NKeys.WebinarAttendeeInMeetingMinuteLive.GetLocalizationString(this._minutes, this._seconds);
            }

            this.LogInfo("End");
        }

        /// <summary>
        /// UpdateStreamResolutionInfo
        /// </summary>
        /// <param name="size">MediaPlayerVideoSize</param>
        protected void UpdateStreamResolutionInfo(Common.Helper.ValleFenVideoSize size)
        {
            this.LogInfo("Start");

            // The resolution text comes from the base class's CalcStreamResolution.
            this.StreamResolutionInfo = this.CalcStreamResolution(size.Width, size.Height);

            this.LogInfo("End");
        }
    }
}
