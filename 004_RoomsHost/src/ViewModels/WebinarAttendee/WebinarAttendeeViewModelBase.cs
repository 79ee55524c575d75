/*
 * Base class for webinar attendee view models. It adds a one-second timer, which subclasses drive
 * through StartTimer and StopTimer and handle in OnTimerElapsed. It forwards culture changes to
 * OnCultureChanged between OnInit and OnClean. It also turns a measured video size into a quality
 * label, and each time it reports to the meeting service whether that quality is SD.
 */
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.WebinarAttendee {
    public abstract class WebinarAttendeeViewModelBase : SelfManagementViewModelBase {

        protected WebinarAttendeeMeetingService WebinarAttendeeMeetingService => ServiceCenter.WebinarAttendeeMeetingService;

        /// <summary>
        /// A System.Timers.Timer with no synchronizing object raises Elapsed on a thread-pool
        /// thread, so OnTimerElapsed does not run on the UI thread.
        /// </summary>
        private readonly System.Timers.Timer _timer;
        /// <summary>
        /// The flag turns repeated StartTimer or StopTimer calls into no-ops, which also keeps
        /// their logging to real state changes.
        /// </summary>
        private bool _timerRunning;
        private readonly int _interval = 1000;

        public WebinarAttendeeViewModelBase() {
            _timer = new System.Timers.Timer(_interval);
            _timer.Elapsed += Timer_Elapsed;
        }

        protected abstract void OnTimerElapsed();

        protected override void OnInit(LogTransInfo logTransInfo) {
            base.OnInit(logTransInfo);
            I18NManager.Culture.CultureChanged += OnCultureChanged;
        }
        /// <summary>
        /// The timer is stopped first, so no tick reaches the subclass while it is being cleaned.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo) {
            StopTimer();
            I18NManager.Culture.CultureChanged -= OnCultureChanged;
            base.OnClean(logTransInfo);
        }

        private void OnCultureChanged(object? sender, System.Globalization.CultureInfo e) {
            LogInfo($"Start");
            OnCultureChanged();
            LogInfo($"End");
        }
        protected abstract void OnCultureChanged();

        protected void StartTimer() {
            if(_timerRunning) {
                return;
            }
            LogInfo($"Start");
            _timerRunning = true;
            _timer.Start();
            LogInfo($"End");
        }
        protected void StopTimer() {
            if(!_timerRunning) {
                return;
            }
            LogInfo($"Start");
            _timer.Stop();
            _timerRunning = false;
            LogInfo($"End");
        }

        protected void Timer_Elapsed(object? sender, System.Timers.ElapsedEventArgs e) {
            LogInfo($"Start");
            OnTimerElapsed();
            LogInfo($"End");
        }

        /// <summary>
        /// 根据真实返回的视频宽高计算视频质量
        /// </summary>
        protected string CalcStreamResolution(long width, long height) {
            // Both dimensions must reach a tier's minimum. For example, 1920x800 fails the 1080
            // test but passes 1280x720, so it returns "720p". Only 720p and 1080p clear the SD
            // flag; 540p and below count as SD.
            bool isSD = true;
            string result = "240p";
            if(width >= 1920 && height >= 1080) {
                result = "1080p HD";
                isSD = false;
            } else if(width >= 1280 && height >= 720) {  // 720p
                result = "720p";
                isSD = false;
            } else if(width >= 960 && height >= 540) {  // 540p
                result = "540p";
            } else if(width >= 640 && height >= 360) {  // 360p
                result = "360p";
            } else {
                result = "240p";
            }
            LogInfo($"width={width},height={height},result={result}");
            // The SD flag is sent on every call, even when the tier has not changed since the last
            // one.
            WebinarAttendeeMeetingService.UpdateVideoQuality(isSD);
            return result;
        }
    }
}
