/*
 * Wraps the meeting controller. It exposes the room's in-meeting state, queries for live
 * transcription, AI notes, the user's role and super-resolution status, and a debug string that
 * refreshes on a timer. OnInit subscribes to meeting stage updates, which map the new main stage
 * to a bool that UpdateMeetingStatus passes on only when it changes. SetMediaInfoDisplayMode
 * starts or stops a 3000 ms refresh on the main dispatcher and publishes MeetingDebugInfoUpdate.
 * Each refresh rewrites BeldavoMeetingDebugInfo, whose setter raises a property change
 * notification.
 */
using System;
using DranoNex;
using Ixvalin;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Common.Services;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Managers;
using RoomsHost.Event;
using RoomsHost.Common.Models;
using RoomsHost.Common.Helpers;

namespace RoomsHost.Service
{
    public class RoomsBeldavoMeetingService : ServiceBase<UIRoomsBeldavoMeetingController>
    {
        private string beldavoMeetingDebugInfo = string.Empty;

        private EMediaInfoDisplayMode _mediaInfoDisplayMode;

        public EMediaInfoDisplayMode MediaInfoDisplayMode
        {
            get { return _mediaInfoDisplayMode; }
        }

        /// <summary>
        /// Setting the current mode again returns early, with no scheduling and no event; switching
        /// between two non-None modes calls AddAction again with the same handler.
        /// </summary>
        public void SetMediaInfoDisplayMode(EMediaInfoDisplayMode mode)
        {
            if (_mediaInfoDisplayMode == mode)
            {
                return;
            }

            _mediaInfoDisplayMode = mode;
            var transInfo = new LogTransInfo();
            if (_mediaInfoDisplayMode != EMediaInfoDisplayMode.None)
            {
                // Once a non-None mode is set, UpdateMeetingDebugInfo runs on the main dispatcher
                // every 3000 ms.
                CommonServiceCenter.TaskScheduleService.AddAction(transInfo, RoomsDispatcherManager.MainDispatcher, UpdateMeetingDebugInfo, TaskScheduleInterval.Interval3000ms, true);
            }
            else
            {
                // The method group builds a new delegate, but delegates with the same method and
                // target compare equal, so this can match the one that was added.
                CommonServiceCenter.TaskScheduleService.RemoveAction(transInfo, UpdateMeetingDebugInfo);
            }
            // This is published on every actual mode change, including a change to None.
            RoomsEventManager.Publish(RoomsEventType.MeetingDebugInfoUpdate, nameof(SetMediaInfoDisplayMode));
        }

        public string BeldavoMeetingDebugInfo
        {
            get
            {
                return beldavoMeetingDebugInfo;
            }

            private set
            {
                beldavoMeetingDebugInfo = value;
                OnPropertyChanged(nameof(BeldavoMeetingDebugInfo));
            }
        }

        /// <summary>
        /// It starts false and changes only through UpdateMeetingStatus.
        /// </summary>
        public bool IsInMeeting { get; private set; }
        public event EventHandler<TransEntity<bool>> OnInMeetingStatusChanged;

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            Controller.OnMeetingStageUpdate += OnMeetingStageUpdate;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            Controller.OnMeetingStageUpdate -= OnMeetingStageUpdate;
        }

        /// <summary>
        /// The room is in the meeting while the core's main stage is K_IN_MEETING.
        /// </summary>
        private void OnMeetingStageUpdate(IMeetingStage oldStage, IMeetingStage newStage)
        {
            // Each stage update gets a fresh log transaction, and any main stage other than
            // K_IN_MEETING counts as out of the meeting.
            UpdateMeetingStatus(new LogTransInfo(), newStage.getMainStage() == EAppMainStage.K_IN_MEETING);
        }

        /// <summary>
        /// With no meeting model it returns NONE instead of querying anything.
        /// </summary>
        public ELiveTranscriptionStatus GetLiveTranscriptionStatus()
        {
            LogInfo($"Start");
            var meetingModel = Controller.getMeetingModel();
            if (meetingModel == null)
            {
                LogInfo("End,meetingModel is null,return NONE");
                return ELiveTranscriptionStatus.LIVE_TRANSCRIPTION_STATUS_NONE;
            }

            var liveTranscriptionStatus = meetingModel.getLiveTranscriptionStatus();
            LogInfo($"End,{nameof(liveTranscriptionStatus)}={liveTranscriptionStatus}");
            return liveTranscriptionStatus;
        }

        public bool IsInMeetingAiNotesEnabled()
        {
            LogInfo($"Start");
            var meetingModel = Controller.getMeetingModel();
            if (meetingModel == null)
            {
                LogInfo("End,meetingModel is null,return false");
                return false;
            }

            var isInMeetingAiNotesEnabled = meetingModel.isInMeetingAiNotesEnabled();
            LogInfo($"End,{nameof(isInMeetingAiNotesEnabled)}={isInMeetingAiNotesEnabled}");
            return isInMeetingAiNotesEnabled;
        }

        public Ixvalin.ERoomParticipantRole GetCurrentUserRole()
        {
            LogInfo($"Start");
            var role = Controller.getCurrentUserRole();
            LogInfo($"End,{nameof(role)}={role}");
            return role;
        }

         /// <summary>
         /// Only the host and moderator roles give true; every other role gives false.
         /// </summary>
         public bool IsCurrentUserHostOrModerator()
        {
            var role = GetCurrentUserRole();
            return role == Ixvalin.ERoomParticipantRole.ROOM_PARTICIPANT_ROLE_HOST ||
                   role == Ixvalin.ERoomParticipantRole.ROOM_PARTICIPANT_ROLE_MODERATOR;
        }

        /// <summary>
        /// There are three outcomes: with no model, the text is a timestamp plus a null notice,
        /// whatever the mode; in Review it is the timestamp plus the model's debug info, for
        /// example "UpdateTime:&lt;stamp&gt;\n&lt;info&gt;"; in any other mode it is empty, though
        /// getDebugInfo is still called.
        /// </summary>
        public void UpdateMeetingDebugInfo(LogTransInfo logTransInfo)
        {
            var datetimeStamp = DateTimeUtil.GetNowLocalTimeStamp();
            var meetingModel = Controller.getMeetingModel();
            if (meetingModel == null)
            {
                BeldavoMeetingDebugInfo = $"UpdateTime:{datetimeStamp}\nMeetingModel is null";
                return;
            }

            var meetingDebugInfo = meetingModel.getDebugInfo();
            if (MediaInfoDisplayMode == EMediaInfoDisplayMode.Review)
            {
                BeldavoMeetingDebugInfo = $"UpdateTime:{datetimeStamp}\n{meetingDebugInfo}";
                return;
            }

            BeldavoMeetingDebugInfo = string.Empty;
        }

        public ESuperResolutionStatus GetSuperResolutionStatus(LogTransInfo logTransInfo)
        {
            var transInfo = new LogTransInfo();
            LogInfo($"Start", transInfo);
            var superResolutionStatus = Controller.getSuperResolutionStatus();
            LogInfo($"End,SuperResolutionStatus={superResolutionStatus}", transInfo);
            return superResolutionStatus;
        }

        /// <summary>
        /// Listeners are notified only on a real change, and they receive the caller's transaction
        /// so their logs chain to it.
        /// </summary>
        public void UpdateMeetingStatus(LogTransInfo logTransInfo, bool isInMeeting)
        {
            var transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,{nameof(isInMeeting)}={isInMeeting}", transInfo);
            if (IsInMeeting == isInMeeting)
            {
                LogInfo($"End,No Change", transInfo);
                return;
            }

            IsInMeeting = isInMeeting;
            OnInMeetingStatusChanged?.Invoke(this, new TransEntity<bool>(transInfo, isInMeeting));
        }
    }
}
