/*
 * Exposes debug settings as logged pass-through calls to the Controller supplied by
 * ServiceBase<UIDebugSettingViewModel>. Each method logs Start, makes one controller get or set
 * call, then logs End with the value. The service keeps no state of its own, and its init and
 * clean hooks do nothing.
 */
using Ixvalin;
using RoomsHost.Common.Managers;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Services
{
    public class IxvalinDebugSettingService : ServiceBase<UIDebugSettingViewModel>
    {
        protected override void OnInit(LogTransInfo logTransInfo)
        {
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }

        public int GetWebinarQualityBannerInterval()
        {
            LogInfo("Start");
            var interval = Controller.getWebinarQualityBannerInterval();
            LogInfo($"End,interval={interval}");
            // The explicit cast turns the controller's result into an int. The value is not
            // checked here, so callers get it exactly as the controller reports it.
            return (int)interval;
        }

        public void SetWebinarQualityBannerInterval(int interval)
        {
            LogInfo($"Start,interval={interval}");
            Controller.setWebinarQualityBannerInterval(interval);
            LogInfo("End");
        }

        /// <summary>
        /// The count is forwarded unchanged. Any range checking is left to the controller.
        /// </summary>
        public void SetMockIssueReportCount(int count)
        {
            LogInfo($"Start,count={count}");
            Controller.setMockIssueReportCount(count);
            LogInfo("End");
        }

        #region SuperResolutionDebugMode

        public bool GetSuperResolutionDebugMode()
        {
            LogInfo("Start");
            var isSuperResolutionDebugModeOn = Controller.getSuperResolutionDebugMode();
            LogInfo($"End,isSuperResolutionDebugModeOn={isSuperResolutionDebugModeOn}");
            return isSuperResolutionDebugModeOn;
        }

        public void SetSuperResolutionDebugMode(bool isSuperResolutionDebugModeOn)
        {
            LogInfo($"Start,isSuperResolutionDebugModeOn={isSuperResolutionDebugModeOn}");
            Controller.setSuperResolutionDebugMode(isSuperResolutionDebugModeOn);
            LogInfo("End");
        }

        #endregion
    }
}
