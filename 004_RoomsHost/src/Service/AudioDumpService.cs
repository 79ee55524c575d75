/*
 * Keeps an on/off flag and the time it was last switched on for each of three meeting kinds (SIP,
 * phone call and BELDAVO), and turns off any audio dump that has stayed on past a 24-hour limit.
 * The SIP and phone-call setters pass the change to the controller and then record it, while the
 * BELDAVO setter only records it. OnInit registers a recurring medium-interval check on the main
 * dispatcher and OnClean removes it. The check switches a dump off by clearing the matching debug
 * panel view-model toggle, only while no meeting view is shown, and leaves the stored flag for the
 * setters to change.
 */
using System;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using Ixvalin;
using Ixvalin.Controllers;
using DranoNex;
using RoomsHost.Common.UIControllers;
using RoomsHost.Utils;
using RoomsHost.Utils.Manager;

namespace RoomsHost.Service
{
    /// <summary>
    /// Tracks audio dump for SIP, phone-call and BELDAVO meetings and turns each off once it has
    /// been on for AudioDumpDurationMinutes and no meeting view is shown.
    /// </summary>
    public class AudioDumpService : ServiceBase<UIAudioDumpController>
    {
        /// <summary>
        /// Per-meeting-kind record; EnableDumpDateTime only means "enabled since" while IsEnable is
        /// true.
        /// </summary>
        private class AudioDumpInfo
        {
            public bool IsEnable { get; private set; }
            /// <summary>
            /// Starts at construction time and keeps its last value after a disable, so it is read
            /// only when IsEnable is true.
            /// </summary>
            public DateTime EnableDumpDateTime { get; private set; } = DateTime.UtcNow;
            public void SetEnable(bool isEnable)
            {
                IsEnable = isEnable;
                // Only enabling refreshes the timestamp, so enabling again restarts the limit,
                // e.g. enabled at 08:00, then enabled again at 20:00 makes the earliest turn-off
                // 20:00 the next day.
                if (IsEnable)
                {
                    EnableDumpDateTime = DateTime.UtcNow;
                }
            }
        }
        private AudioDumpInfo _sipMeetingConfig = new AudioDumpInfo();
        private AudioDumpInfo _phoneCallMeetingConfig = new AudioDumpInfo();
        private AudioDumpInfo _beldavoMeetingConfig = new AudioDumpInfo();
        /// <summary>
        /// 1440 minutes is 24 hours.
        /// </summary>
        public int AudioDumpDurationMinutes { get; } = 1440;

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // The same delegate must be passed to RemoveAction in OnClean, so the handler is a
            // method group rather than a lambda.
            CommonServiceCenter.TaskScheduleService.AddAction(logTransInfo, RoomsDispatcherManager.MainDispatcher, DoCheckAudioDump, TaskScheduleInterval.Medium, false);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            CommonServiceCenter.TaskScheduleService.RemoveAction(logTransInfo, DoCheckAudioDump);
        }

        public void SetAudioDumpForSipMeeting(bool isEnable)
        {
            LogInfo($"Start,{nameof(isEnable)}={isEnable}");
            // SIP dumps map to MeetingTypeUnlink; the controller is told before the local record
            // changes.
            Controller.setAudioDumpEnable(ERseMeetingType.MeetingTypeUnlink, isEnable);
            _sipMeetingConfig.SetEnable(isEnable);
            LogInfo("End");
        }

        public void SetAudioDumpForPhoneCall(bool isEnable)
        {
            LogInfo($"Start,{nameof(isEnable)}={isEnable}");
            Controller.setAudioDumpEnable(ERseMeetingType.MeetingTypePstn, isEnable);
            _phoneCallMeetingConfig.SetEnable(isEnable);
            LogInfo("End");
        }
        public void SetAudioDumpForBeldavoMeeting(bool isEnable)
        {
            LogInfo($"Start,{nameof(isEnable)}={isEnable}");
            // Only the local record changes here; no controller call is made for this meeting
            // kind.
            _beldavoMeetingConfig.SetEnable(isEnable);
            LogInfo("End");
        }

        /// <summary>
        /// Each record is checked on its own, so one kind returning early does not stop the others.
        /// </summary>
        private void DoCheckAudioDump(LogTransInfo logTransInfo)
        {
            CheckAudioDump(logTransInfo, _sipMeetingConfig);
            CheckAudioDump(logTransInfo, _phoneCallMeetingConfig);
            CheckAudioDump(logTransInfo, _beldavoMeetingConfig);
        }
        private void CheckAudioDump(LogTransInfo logTransInfo, AudioDumpInfo audioDumpInfo)
        {
            var tmpLogTransInfo = new LogTransInfo(logTransInfo);
            if (!audioDumpInfo.IsEnable)
            {
                return;
            }
            // While a meeting view is shown the dump stays on past the limit and is reconsidered
            // on a later tick.
            if (CommonServiceCenter.RoomsStateService.IsInMeetingView)
            {
                return;
            }
            // The enable time and the 1440-minute limit go to the helper; a false result leaves
            // the dump on until a later tick.
            if (!DateTimeUtil.CheckUtcTimeoutByMinutes(audioDumpInfo.EnableDumpDateTime, AudioDumpDurationMinutes))
            {
                return;
            }
            // Without a panel window or view model the stored flag stays on, so the same check
            // repeats on every tick until they exist.
            var debugPanelWindow = RoomsHost.Utils.Manager.DebugPanelManger.Instance.DebugPanelWindow;
            if (debugPanelWindow == null)
            {
                LogInfo("Return,debugPanelWindow == null", tmpLogTransInfo);
                return;
            }
            if (debugPanelWindow.ViewModel == null)
            {
                LogInfo("Return,debugPanelWindow.ViewModel == null", tmpLogTransInfo);
                return;
            }
            // The record is matched by reference against the three fields; the BELDAVO kind maps
            // to the EnableAecDump toggle.
            string configName = string.Empty;
            if (audioDumpInfo == _sipMeetingConfig)
            {
                configName = "AudioDumpForSipMeeting";
                debugPanelWindow.ViewModel.EnableSipAudioDump = false;
            }
            else if (audioDumpInfo == _phoneCallMeetingConfig)
            {
                configName = "AudioDumpForPhoneCall";
                debugPanelWindow.ViewModel.EnablePhoneCallAudioDump = false;
            }
            else if (audioDumpInfo == _beldavoMeetingConfig)
            {
                configName = "AudioDumpForBeldavoMeeting";
                debugPanelWindow.ViewModel.EnableAecDump = false;
            }
            LogInfo("Disable Success," + configName, tmpLogTransInfo);
            return;
        }
    }
}
