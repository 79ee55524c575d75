/*
 * Loading mask that plays background music for as long as it is active. Music starts after the
 * base init, which subscribes to meeting-info updates, and stops before the base cleanup. The
 * empty OnCultureChanged replaces the base behaviour, so a culture change does not re-render the
 * tip texts here.
 */
namespace RoomsHost.ViewModels.WebinarAttendee
{
    using RoomsHost.I18N;
    using static RoomsHost.Service.ServiceCenter;
    using RoomsHost.Utils.Logger;

    /// <summary>
    /// Webinar参会者会议中遮罩ViewModel
    /// </summary>
    public class WebinarAttendeeLoadingMaskViewModel : WebinarAttendeeMaskViewModelBase
    {
        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);

            // Started after base.OnInit so the base setup is done first.
            WebinarAttendeeMeetingService.StartPlayLoadingMaskBgMusic();
        }

        /// <summary>
        /// OnClean
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Stopped first, in reverse order of OnInit.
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
        /// UpdateTips
        /// </summary>
        protected override void OnUpdateTips()
        {
        }
    }
}
