/*
 * Owns the lifetime of the attendee media player. OnInit runs the base init and then initializes
 * the player. OnClean releases the player and then runs the base cleanup, the reverse order.
 * OnStarted only forwards to the base.
 */
namespace RoomsHost.ViewModels.WebinarAttendee
{
    using static RoomsHost.Service.ServiceCenter;
    using RoomsHost.Utils.Logger;

    /// <summary>
    /// 自定义遮罩界面ViewModel
    /// </summary>
    public class WebinarAttendeeMeetingViewModel : SelfManagementViewModelBase
    {
        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);

            // Initialized after the base setup, so the player is ready for the child mask view
            // models that read its events and video size.
            WebinarAttendeeMeidaPlayerManager.Instance.InitMediaPlayer();
        }

        /// <summary>
        /// OnStarted
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnStarted(LogTransInfo logTransInfo) => base.OnStarted(logTransInfo);

        /// <summary>
        /// OnClean
        /// </summary>
        /// <param name="logTransInfo">日志对象</param>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Released before base cleanup, mirroring OnInit.
            WebinarAttendeeMeidaPlayerManager.Instance.CleanMediaPlayer();

            base.OnClean(logTransInfo);
        }
    }
}
