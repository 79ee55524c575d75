/*
 * Tracks a screen-mirroring state (Stopped, Started or Paused) and raises OnMirrorStatusChanged on
 * each change, carrying a child log context and the new status. StartScreenMirror and
 * StopScreenMirror set the state unconditionally. PauseMirror succeeds only from Started and
 * RecoverMirror only from Paused; otherwise they return Failure without raising the event. Between
 * OnInit and OnClean, Windows session lock and unlock events from MicrosoftSystemService drive
 * PauseMirror and RecoverMirror. As a result, a mirror paused by locking resumes on unlock, while
 * a stopped mirror stays stopped.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Service.Base;
using RoomsHost.UIController;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.Service
{
    public class MirrorDisplayService : ServiceBase
    {
        /// <summary>
        /// Starts as Stopped and is changed only by the four mirror operations below.
        /// </summary>
        public ScreenMirrorStatus MirrorStatus { get; private set; } = ScreenMirrorStatus.Stopped;

        /// <summary>
        /// Handlers run synchronously inside each operation, before its "End" log line and before
        /// the result is returned.
        /// </summary>
        public event EventHandler<TransEntity<ScreenMirrorStatus>> OnMirrorStatusChanged;

        #region UIServiceBase

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            CommonServiceCenter.MicrosoftSystemService.OnSessionLocked += OnWTSSessionLock;
            CommonServiceCenter.MicrosoftSystemService.OnSessionUnLocked += OnWTSSessionUnLock;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Removes the same handlers added in OnInit; without this, session lock and unlock
            // would keep pausing and recovering the mirror after cleanup.
            CommonServiceCenter.MicrosoftSystemService.OnSessionLocked -= OnWTSSessionLock;
            CommonServiceCenter.MicrosoftSystemService.OnSessionUnLocked -= OnWTSSessionUnLock;
        }

        private void OnWTSSessionUnLock(object sender, EventArgs e)
        {
            // The session event carries no log context, so each lock or unlock starts a fresh root
            // LogTransInfo.
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            RecoverMirror(logTransInfo);
            LogInfo("End", logTransInfo);
        }
        private void OnWTSSessionLock(object sender, EventArgs e)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            PauseMirror(logTransInfo);
            LogInfo("End", logTransInfo);
        }
        #endregion UIServiceBase

        #region Mirror Operation
        public ResultState StartScreenMirror(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo("Start", subLogTransInfo);

            // No precondition: calling this while already Started raises the event again, and
            // calling it from Paused moves straight to Started.
            MirrorStatus = ScreenMirrorStatus.Started;
            OnMirrorStatusChanged?.Invoke(this, new TransEntity<ScreenMirrorStatus>(subLogTransInfo, MirrorStatus));

            LogInfo("End", subLogTransInfo);
            return ResultState.Success;
        }

        public ResultState StopScreenMirror(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo("Start", subLogTransInfo);

            MirrorStatus = ScreenMirrorStatus.Stopped;
            OnMirrorStatusChanged?.Invoke(this, new TransEntity<ScreenMirrorStatus>(subLogTransInfo, MirrorStatus));

            LogInfo("End", subLogTransInfo);
            return ResultState.Success;
        }

        public ResultState PauseMirror(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo("Start", subLogTransInfo);

            // Example: locking the session while Stopped logs "Return", returns Failure, and
            // leaves the state Stopped.
            if (MirrorStatus != ScreenMirrorStatus.Started)
            {
                LogInfo("Return", subLogTransInfo);
                return ResultState.Failure;
            }
            MirrorStatus = ScreenMirrorStatus.Paused;
            OnMirrorStatusChanged?.Invoke(this, new TransEntity<ScreenMirrorStatus>(subLogTransInfo, MirrorStatus));

            LogInfo("End", subLogTransInfo);
            return ResultState.Success;
        }

        public ResultState RecoverMirror(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo("Start", subLogTransInfo);

            // Example: unlocking after StopScreenMirror finds Stopped rather than Paused, so
            // mirroring is not restarted.
            if (MirrorStatus != ScreenMirrorStatus.Paused)
            {
                LogInfo("Return", subLogTransInfo);
                return ResultState.Failure;
            }
            MirrorStatus = ScreenMirrorStatus.Started;
            OnMirrorStatusChanged?.Invoke(this, new TransEntity<ScreenMirrorStatus>(subLogTransInfo, MirrorStatus));

            LogInfo("End", subLogTransInfo);
            return ResultState.Success;
        }
        #endregion Mirror Operation
    }
}
