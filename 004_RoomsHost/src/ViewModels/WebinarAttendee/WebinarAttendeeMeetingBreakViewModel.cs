namespace RoomsHost.ViewModels.WebinarAttendee
{
    using RoomsHost.I18N;
    using static RoomsHost.Service.ServiceCenter;
    using RoomsHost.Utils.Logger;

    /// <summary>
    /// Webinar参会者会议中遮罩ViewModel
    /// </summary>
    public class WebinarAttendeeMeetingBreakViewModel : WebinarAttendeeMaskViewModelBase
    {
        private string _liveTimeInfo = string.Empty;
        private string _streamResolutionInfo = string.Empty;

        /// <summary>
        /// Gets the live time info text
        /// </summary>
        public string LiveTimeInfo
        {
            get => this._liveTimeInfo;

            private set => this.OnPropertyChanged(ref this._liveTimeInfo, value);
        }

        /// <summary>
        /// Gets the stream resolution text
        /// </summary>
        public string StreamResolutionInfo
        {
            get => this._streamResolutionInfo;

            private set => this.OnPropertyChanged(ref this._streamResolutionInfo, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether is show recording
        /// </summary>
        public bool IsShowRecording { get; private set; }

        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);

            // Music runs while the pause mask is shown and stops in OnClean.
            WebinarAttendeeMeetingService.StartPlayLoadingMaskBgMusic();
        }

        /// <summary>
        /// OnClean
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            WebinarAttendeeMeetingService.StopPlayLoadingMaskBgMusic();

            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// OnCultureChanged
        /// </summary>
        protected override void OnCultureChanged()
        {
        }

        /// <summary>
        /// OnTimerElapsed
        /// </summary>
        protected override void OnTimerElapsed()
        {
        }

        /// <summary>
        /// OnUpdateTips
        /// </summary>
        protected override void OnUpdateTips()
        {
            this.UpdateStreamResolutionInfo(WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper.MediaPlayerVideoSize);

            this.LiveTimeInfo = I18NKeys.WebinarAttendeeInMeetingLivePaused.GetLocalizationString();
        }

        /// <summary>
        /// UpdateStreamResolutionInfo
        /// </summary>
        /// <param name="size">MediaPlayerVideoSize</param>
        protected void UpdateStreamResolutionInfo(Common.Helper.ValleFenVideoSize size)
        {
            this.LogInfo("Start");

            this.StreamResolutionInfo = this.CalcStreamResolution(size.Width, size.Height);

            this.LogInfo("End");
        }
    }
}
