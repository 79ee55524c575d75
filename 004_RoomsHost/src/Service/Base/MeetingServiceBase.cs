/*
 * Base for meeting services that tracks whether a meeting is in progress and publishes the
 * subclass's join and leave event types. IsInMeeting is changed only through PublishJoinMeeting
 * and PublishLeaveMeeting. NotifyHomeStarted uses it to replay the join event when a non-primary
 * home window starts.
 */
namespace RoomsHost.Service.Base
{
    using RoomsHost.Event;
    using RoomsHost.Utils.Logger;
    using RoomsHost.ViewModels.Meeting;
    using RoomsHost.Common.Interfaces;

    /// <summary>
    /// class Meeting Service Base.
    /// </summary>
    public abstract class MeetingServiceBase<TController> : ServiceBase<TController> where TController : class, IUIController, new()
    {
        /// <summary>
        /// Gets Event Type when join meeting.
        /// </summary>
        public abstract RoomsEventType JoinMeetingEventType
        {
            get;
        }

        /// <summary>
        /// Gets Event Type when leave meeting.
        /// </summary>
        public abstract RoomsEventType LeaveMeetingEventType
        {
            get;
        }

        /// <summary>
        /// Check if need recover in meeting state.
        /// </summary>
        /// <param name="logTransInfo">Service Log Trans Info object.</param>
        /// <returns>Need recover</returns>
        protected abstract bool CheckNeedRecoverMeeting(LogTransInfo logTransInfo);

        /// <summary>
        /// Gets a value indicating whether gets is in meeting.
        /// </summary>
        public bool IsInMeeting
        {
            get; private set;
        }

        public void PublishJoinMeeting(LogTransInfo logTransInfo)
        {
            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", jointransInfo);
            // The flag is set before publishing, so a handler that runs during Publish already
            // sees IsInMeeting as true.
            IsInMeeting = true;
            RoomsEventManager.Publish(JoinMeetingEventType);
            this.LogInfo("End", jointransInfo);
        }

        public void PublishLeaveMeeting(LogTransInfo logTransInfo)
        {
            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", jointransInfo);
            // Publishing before clearing means a handler that runs during Publish still sees
            // IsInMeeting as true.
            RoomsEventManager.Publish(LeaveMeetingEventType);
            IsInMeeting = false;
            this.LogInfo("End", jointransInfo);
        }

        /// <summary>
        /// For the primary window, this only asks the subclass whether a meeting needs recovering
        /// and logs the answer; the result is not acted on here. For other windows, a running
        /// meeting causes the join event to be published again so a late window catches up. That
        /// re-publish reaches every subscriber, not only the new window.
        /// </summary>
        public void NotifyHomeStarted(LogTransInfo logTransInfo, HomeBaseViewModel homeViewModel)
        {
            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo($"Start,{homeViewModel.KeyWord}", jointransInfo);
            if (homeViewModel.IsPrimaryWindow)
            {
                var needRecover = this.CheckNeedRecoverMeeting(jointransInfo);
                this.LogInfo($"{homeViewModel.KeyWord},IsPrimaryWindow,needRecover={needRecover},End", jointransInfo);
            }
            else
            {
                if (this.IsInMeeting)
                {
                    this.PublishJoinMeeting(jointransInfo);
                    this.LogInfo($"End,{homeViewModel.KeyWord},IsInMeeting={this.IsInMeeting},Finish Publish Sub Windows JoinMeeting", jointransInfo);
                }
                else
                {
                    this.LogInfo($"End,{homeViewModel.KeyWord},IsInMeeting={this.IsInMeeting}", jointransInfo);
                }
            }
        }
    }
}
