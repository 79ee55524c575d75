/*
 * Shared base for attendee masks. It holds the main and sub tip keys and the webinar meeting info,
 * and turns them into localized MainTipsText, SubTipsText and WebinarName. Callers set the keys
 * with UpdateTipsL18NKey, then call UpdateTips to render them. When the main key is the countdown
 * key, CalcCountDownMode works out the time left until the scheduled start and starts the timer,
 * so each tick renders again. Once the start time has passed, it stops the timer, switches the key
 * to waiting-to-start and updates the service status. Subclasses add their own rendering through
 * OnUpdateTips, which runs at the end of every UpdateTips.
 */
namespace RoomsHost.ViewModels.WebinarAttendee
{
    using System;
    using System.Globalization;
    using RoomsHost.I18N;
    using RoomsHost.Models;
    using static RoomsHost.Service.ServiceCenter;
    using RoomsHost.Utils.Logger;
    using Ixvalin;

    /// <summary>
    /// Webinar参会者会议中遮罩ViewModel
    /// </summary>
    public abstract class WebinarAttendeeMaskViewModelBase : WebinarAttendeeViewModelBase
    {
        private string _mainTipText = string.Empty;
        private string _subTipText = string.Empty;
        private string _webinarName = string.Empty;
        /// <summary>
        /// Countdown parts written by CalcCountDownMode; if the scheduled start is null they keep
        /// their previous values, which begin as empty strings.
        /// </summary>
        private string _hours = string.Empty;
        private string _minutes = string.Empty;
        private string _seconds = string.Empty;

        /// <summary>
        /// Main tips key
        /// </summary>
        protected I18NKeys? _mainTips;

        /// <summary>
        /// Sub tips key
        /// </summary>
        protected I18NKeys? _subTips;

        /// <summary>
        /// Webinar meeting info
        /// </summary>
        protected WebinarAttendeeMeetingInfo _webinarMeetingInfo = default!;

        /// <summary>
        /// Gets or sets MainTipsText用于ui显示的文本 不可用于业务
        /// </summary>
        public string MainTipsText
        {
            get => this._mainTipText;

            private set => this.OnPropertyChanged(ref this._mainTipText, value);
        }

        /// <summary>
        /// Gets or sets SubTipsText用于ui显示的文本 不可用于业务
        /// </summary>
        public string SubTipsText
        {
            get => this._subTipText;

            private set => this.OnPropertyChanged(ref this._subTipText, value);
        }

        /// <summary>
        /// Gets or sets WebinarName用于ui展示的文本 不可用于业务
        /// </summary>
        public string WebinarName
        {
            get => this._webinarName;

            private set => this.OnPropertyChanged(ref this._webinarName, value);
        }

        /// <summary>
        /// OnUpdateTips
        /// </summary>
        protected abstract void OnUpdateTips();

        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // Subscribed before base.OnInit and removed in OnClean before base.OnClean.
            WebinarAttendeeMeetingService.Controller.OnWebinarMeetingInfoUpdated += this.OnWebinarMeetingInfoUpdated;

            base.OnInit(logTransInfo);
        }

        /// <summary>
        /// OnClean
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            WebinarAttendeeMeetingService.Controller.OnWebinarMeetingInfoUpdated -= this.OnWebinarMeetingInfoUpdated;

            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// The payload is only logged; the name shown is read again from the service through
        /// UpdateWebinarInfo.
        /// </summary>
        private void OnWebinarMeetingInfoUpdated(WebinarMeetingInfo webinarMeetingInfo)
        {
            this.LogInfo($"Start,title={webinarMeetingInfo.title}," +
                $"broadcastingStartTime={webinarMeetingInfo.broadcastingStartTime}," +
                $"scheduledStartTime={webinarMeetingInfo.scheduledStartTime}," +
                $"sessionId={webinarMeetingInfo.sessionId}," +
                $"des={webinarMeetingInfo.des}");

            this.UpdateWebinarInfo();

            this.LogInfo("End");
        }

        /// <summary>
        /// UpdateWebinarInfo VM，MVVM结构下UI组件复用
        /// </summary>
        public void UpdateWebinarInfo()
        {
            this.LogInfo("Start");

            // Reloaded from the service on each call, replacing the cached copy that
            // CalcCountDownMode reads.
            this._webinarMeetingInfo = WebinarAttendeeMeetingService.GetWebinarMeetingInfo();

            this.WebinarName = this._webinarMeetingInfo.Title;

            this.LogInfo("End");
        }

        /// <summary>
        /// UpdateTipsL18NKey 更新提示语SecondID
        /// </summary>
        /// <param name="mainTips">要显示的主标题内容</param>
        /// <param name="subTips">要显示的子标题内容</param>
        public void UpdateTipsL18NKey(I18NKeys? mainTips, I18NKeys? subTips = null)
        {
            this.LogInfo("Start");

            // Also reloads the meeting info so a later countdown uses the current scheduled start;
            // this only stores the keys, so UpdateTips must be called to show them.
            this._webinarMeetingInfo = WebinarAttendeeMeetingService.GetWebinarMeetingInfo();

            this._mainTips = mainTips;
            this._subTips = subTips;

            this.WebinarName = this._webinarMeetingInfo.Title;

            this.LogInfo("End");
        }

        /// <summary>
        /// UpdateTips
        /// </summary>
        public void UpdateTips()
        {
            this.LogInfo("Start");

            // Must run first because it can swap the countdown key for waiting-to-start; the same
            // call then renders that key through the plain branch.
            this.CalcCountDownMode();

            // Only the countdown key takes hours, minutes and seconds as format arguments; any
            // other key is rendered without arguments.
            if (this._mainTips == I18NKeys.WebinarAttendeeMaskTipsWaitingCountDown)
            {
                this.MainTipsText = this._mainTips.Value.GetLocalizationString(this._hours, this._minutes, this._seconds);
            }
            else if (this._mainTips != null)
            {
                this.MainTipsText = this._mainTips.Value.GetLocalizationString();
            }
            else
            {
                this.MainTipsText = string.Empty;
            }

            if (this._subTips == null)
            {
                this.SubTipsText = string.Empty;
            }
            else
            {
                this.SubTipsText = this._subTips.Value.GetLocalizationString();
            }

            // Runs after both texts are set, so subclasses see the current values.
            this.OnUpdateTips();

            this.LogInfo("End");
        }

        /// <summary>
        /// CalcCountDownMode 计算倒计时模式
        /// </summary>
        private void CalcCountDownMode()
        {
            // Any other key returns at once and leaves the timer as it is.
            if (this._mainTips != I18NKeys.WebinarAttendeeMaskTipsWaitingCountDown)
            {
                return;
            }

            this.LogInfo("Start");

            // With no scheduled start, nothing is formatted and the timer is not touched.
            if (this._webinarMeetingInfo.ScheduledStartTime == null)
            {
                return;
            }

            DateTime scheduledStartTime = this._webinarMeetingInfo.ScheduledStartTime.Value;
            DateTime now = DateTime.UtcNow;

            // Example: scheduled 10:30:00, now 10:28:15 gives 1m 45s left, shown as "00", "01",
            // "45". Days are dropped, so 26h left shows hours "02".
            if (scheduledStartTime > now)
            {
                var remaining = scheduledStartTime - now;

                this._seconds = remaining.Seconds.ToString("D2", CultureInfo.CurrentCulture);
                this._minutes = remaining.Minutes.ToString("D2", CultureInfo.CurrentCulture);
                this._hours = remaining.Hours.ToString("D2", CultureInfo.CurrentCulture);

                // Called again on every tick while the countdown runs.
                this.StartTimer();
            }
            else
            {
                // Start time reached: stop the timer, change the key and set the attendee status,
                // so the countdown ends here.
                this.StopTimer();

                this._mainTips = I18NKeys.WebinarAttendeeMaskTipsWaitingToStart;

                WebinarAttendeeMeetingService.SetWebinarAttendeeStatusToWaitToStart();
            }

            this.LogInfo("End");
        }

        /// <summary>
        /// OnTimerElapsed
        /// </summary>
        protected override void OnTimerElapsed() => this.UpdateTips();

        /// <summary>
        /// OnCultureChanged
        /// </summary>
        protected override void OnCultureChanged() => this.UpdateTips();
    }
}
