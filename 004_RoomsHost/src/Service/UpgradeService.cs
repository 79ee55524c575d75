/*
 * Turns upgrade callbacks from the controller into two visibility flags, one for the upgrade view
 * and one for the forced-upgrade prompt, and reports the final upgrade result to tracking. OnInit
 * subscribes five handlers and OnClean removes the same five, so the flags only change between
 * those calls or through Reset. Each handler builds a LogTransInfo, and each show or hide helper
 * derives a child from it to tie its logs to the callback. The helpers set the flag first and then
 * raise the matching change event, so subscribers reading the property see the new value.
 */
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Models;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Tracking;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.Service {
    public class UpgradeService : ServiceBase<UIUpgradeViewModel> {
        /// <summary>
        /// Set when either side reports BlockByVersion on verify; cleared by a non-blocking verify,
        /// by ForceQuit, or by Reset.
        /// </summary>
        public bool IsShowForceUpgrade { get; private set; }

        public bool IsShowUpgradeView { get; private set; }

        /// <summary>
        /// Overwritten on every verify callback, blocking or not, so it always holds the last
        /// reason received.
        /// </summary>
        public EForceUpgradeReason HostForceUpgradeReason { get; private set; }

        /// <summary>
        /// Raised on every show or hide call, even when the value does not change, so subscribers
        /// may see repeated identical values.
        /// </summary>
        public event EventHandler<TransEntity<bool>>? OnShowUpgradeViewStatusChanged;

        public event EventHandler<TransEntity<bool>>? OnShowForceUpgradeStatusChanged;

        protected override void OnInit(LogTransInfo logTransInfo) {
            Controller.OnSyncUpgradingResult += OnSyncUpgradingResult;
            Controller.OnSyncUpgradingProcess += OnSyncUpgradingProcess;
            Controller.OnSyncUpgradingStatus += OnSyncUpgradingStatus;
            Controller.OnVerifyUpgradeInfo += OnVerifyUpgradeInfo;
            Controller.OnUpdateFinalUpgradeResult += OnUpdateFinalUpgradeResult;
        }

        /// <summary>
        /// Removes exactly the handlers attached in OnInit; leaving one attached would keep
        /// changing state after cleanup.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo) {
            Controller.OnSyncUpgradingResult -= OnSyncUpgradingResult;
            Controller.OnSyncUpgradingProcess -= OnSyncUpgradingProcess;
            Controller.OnSyncUpgradingStatus -= OnSyncUpgradingStatus;
            Controller.OnVerifyUpgradeInfo -= OnVerifyUpgradeInfo;
            Controller.OnUpdateFinalUpgradeResult -= OnUpdateFinalUpgradeResult;
        }

        /// <summary>
        /// Only Success and Failed reach tracking; any other status is logged and changes no flag
        /// or view.
        /// </summary>
        private void OnUpdateFinalUpgradeResult(ERemoteUpgradeStatus status, ERemoteUpgradeFailedReason reason) {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,RemoteUpgradeStatus={status},RemoteUpgradeFailedReason={reason}", logTransInfo);
            if (status == ERemoteUpgradeStatus.Success) {
                DataTracking.Upgrade.TrackUpgrade(true);
                LogInfo($"End,Upgrade success", logTransInfo);
            } else if (status == ERemoteUpgradeStatus.Failed) {
                DataTracking.Upgrade.TrackUpgrade(false);
                LogInfo($"End,Upgrade fialed", logTransInfo);
            } else {
                LogInfo($"Return", logTransInfo);
            }
        }

        /// <summary>
        /// For example, controllerStatus not blocked but hostStatus BlockByVersion still shows the
        /// force prompt, because either side alone is enough.
        /// </summary>
        private void OnVerifyUpgradeInfo(EVerifyUpgradeResult controllerStatus, EVerifyUpgradeResult hostStatus, EForceUpgradeReason hostReason) {
            var logTransInfo = new LogTransInfo();
            var msg = $"{nameof(controllerStatus)}={controllerStatus},{nameof(hostStatus)}={hostStatus},hostUpgradeReason={hostReason}";
            LogInfo($"Start,{msg}", logTransInfo);
            HostForceUpgradeReason = hostReason;
            if (controllerStatus == EVerifyUpgradeResult.BlockByVersion || hostStatus == EVerifyUpgradeResult.BlockByVersion) {
                ShowForceUpgrade(logTransInfo);
            } else {
                HideForceUpgrade(logTransInfo);
            }
            LogInfo($"End,{msg}", logTransInfo);
        }

        /// <summary>
        /// Logs progress only; the sizes stay strings and are neither parsed nor stored.
        /// </summary>
        private void OnSyncUpgradingProcess(string receiveSize, string totalSize) {
            LogInfo($"receiveSize={receiveSize},totalSize={totalSize}");
        }

        /// <summary>
        /// start shows the view, ready and done hide it, and any other status falls through the
        /// switch with no change.
        /// </summary>
        private void OnSyncUpgradingStatus(EUpgradingStatus status) {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,EUpgradingStatus:{status}", logTransInfo);
            switch (status) {
                case EUpgradingStatus.start:
                    ShowUpgradeView(logTransInfo);
                    break;
                case EUpgradingStatus.ready:
                case EUpgradingStatus.done:
                    HideUpgradeView(logTransInfo);
                    break;
            }
            LogInfo($"End,EUpgradingStatus:{status}");
        }

        /// <summary>
        /// ForceQuit clears the force prompt before the view, while UpgradeFailed hides only the
        /// view and leaves IsShowForceUpgrade as it was; unlisted results change nothing.
        /// </summary>
        private void OnSyncUpgradingResult(EUpgradingResult status) {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,EUpgradingResult:{status}", logTransInfo);
            switch (status) {
                case EUpgradingResult.QueryUpgradeStatus:
                case EUpgradingResult.RemindUpgrade:
                    ShowUpgradeView(logTransInfo);
                    break;
                case EUpgradingResult.ForceQuit:
                    HideForceUpgrade(logTransInfo);
                    HideUpgradeView(logTransInfo);
                    break;
                case EUpgradingResult.UpgradeFailed:
                    HideUpgradeView(logTransInfo);
                    break;
            }
            LogInfo($"End,EUpgradingResult:{status}", logTransInfo);
        }

        /// <summary>
        /// The child LogTransInfo links this step's log to the caller's, and it is passed in the
        /// event so subscribers continue the same trace.
        /// </summary>
        private void ShowUpgradeView(LogTransInfo logTransInfo) {
            var childTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", childTransInfo);
            IsShowUpgradeView = true;
            OnShowUpgradeViewStatusChanged?.Invoke(this, new TransEntity<bool>(childTransInfo, IsShowUpgradeView));
            LogInfo($"End");
        }

        private void HideUpgradeView(LogTransInfo logTransInfo) {
            var childTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", childTransInfo);
            IsShowUpgradeView = false;
            OnShowUpgradeViewStatusChanged?.Invoke(this, new TransEntity<bool>(childTransInfo, IsShowUpgradeView));
            LogInfo($"End");
        }

        /// <summary>
        /// Flag is set before the event fires so a handler reading IsShowForceUpgrade sees true.
        /// </summary>
        private void ShowForceUpgrade(LogTransInfo logTransInfo) {
            var childTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", childTransInfo);
            IsShowForceUpgrade = true;
            OnShowForceUpgradeStatusChanged?.Invoke(this, new TransEntity<bool>(childTransInfo, IsShowForceUpgrade));
            LogInfo($"End");
        }

        private void HideForceUpgrade(LogTransInfo logTransInfo) {
            var childTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", childTransInfo);
            IsShowForceUpgrade = false;
            OnShowForceUpgradeStatusChanged?.Invoke(this, new TransEntity<bool>(childTransInfo, IsShowForceUpgrade));
            LogInfo($"End");
        }

        /// <summary>
        /// Hides the view, then the force prompt, so subscribers always get two events in that
        /// order, even if both flags were already false.
        /// </summary>
        public void Reset(LogTransInfo logTransInfo) {
            var childTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", childTransInfo);
            HideUpgradeView(childTransInfo);
            HideForceUpgrade(childTransInfo);
            LogInfo($"End", childTransInfo);
        }
    }
}
