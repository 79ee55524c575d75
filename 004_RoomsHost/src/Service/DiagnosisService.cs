/*
 * Starts local basic or remote full diagnoses through the controller and reports text output and
 * running state to subscribers through two events, raised on the main dispatcher when it exists.
 * Init subscribes to the controller's progress, completion and error events, to partner connection
 * changes and to banner UI events, and Clean removes the same handlers. A local basic diagnosis
 * also starts automatically when the partner disconnects or the network is down, or when the
 * pairing-code banner appears. Automatic starts are limited to one per 60 seconds. A lock makes
 * the running check and the start call one step, so two concurrent start requests cannot both pass
 * the check.
 */
using System;
using System.Windows;
using DranoNex;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.UIController;
using RoomsHost.Utils.Logger;
using Ixvalin;

namespace RoomsHost.Service
{
    public class DiagnosisService : ServiceBase<UIDiagnosisIssueConnector>
    {
        private const int AutoDiagnosisCooldownSeconds = 60;

        private UIBannerViewModel _bannerController;
        private readonly object _autoDiagnosisLock = new object();
        private readonly object _diagnosisStartLock = new object();
        /// <summary>
        /// MinValue lets the first automatic trigger pass the cooldown, e.g. a trigger at 12:00:00
        /// starts a run, one at 12:00:45 (45 &lt; 60) is skipped, and one at 12:01:00 (60) passes.
        /// </summary>
        private DateTime _lastAutoDiagnosisTime = DateTime.MinValue;

        public event System.Action<string> OnOutputAppended;
        public event System.Action<bool> OnRunningStateChanged;
        /// <summary>
        /// Reports false when no controller is available.
        /// </summary>
        public bool IsDiagnosisRunning => Controller?.IsDiagnosisRunning() ?? false;

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            Controller.DiagnosisProgress += OnDiagnosisProgress;
            Controller.DiagnosisCompleted += OnDiagnosisCompleted;
            Controller.DiagnosisError += OnDiagnosisError;
            CommonServiceCenter.ApplicationService.Controller.OnPartnerConnectStatusUpdated += OnPartnerConnectStatusUpdated;
            // The instance is cached so that Clean unsubscribes from the same object; when it is
            // null, the pairing-code banner never triggers a diagnosis.
            _bannerController = ServiceCenter.RoomsBannerService.Controller;
            if (_bannerController != null)
            {
                _bannerController.OnCustomUiEvent += OnBannerCustomUiEvent;
            }
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            Controller.DiagnosisProgress -= OnDiagnosisProgress;
            Controller.DiagnosisCompleted -= OnDiagnosisCompleted;
            Controller.DiagnosisError -= OnDiagnosisError;
            CommonServiceCenter.ApplicationService.Controller.OnPartnerConnectStatusUpdated -= OnPartnerConnectStatusUpdated;
            if (_bannerController != null)
            {
                _bannerController.OnCustomUiEvent -= OnBannerCustomUiEvent;
                _bannerController = null;
            }
        }

        public void StartLocalBasicDiagnosis(LogTransInfo logTransInfo)
        {
            StartDiagnosis(Ixvalin.DiagnosisType.BasicDiagnosis, false, logTransInfo);
        }

        public void StartFullDiagnosis(LogTransInfo logTransInfo)
        {
            StartDiagnosis(Ixvalin.DiagnosisType.FullDiagnosis, true, logTransInfo);
        }

        public void CancelDiagnosis(LogTransInfo logTransInfo)
        {
            LogInfo($"Start!", logTransInfo);
            if (Controller == null)
            {
                LogWarn("Return, diagnosis controller is not available.");
                return;
            }
            // Running state is not changed here; only the controller's completion or error events,
            // or a later start, update it.
            Controller.CancelDiagnosis();
            AppendOutput("Diagnosis cancellation requested.");
            LogInfo($"End!", logTransInfo);
        }

        private void OnPartnerConnectStatusUpdated(bool connected)
        {
            var tmpLogTransInfo = new LogTransInfo();
            bool isNetworkAvailable = CommonServiceCenter.ApplicationService.GetNetworkStatus();
            LogInfo($"Start! {nameof(connected)}={connected}, isNetworkAvailable={isNetworkAvailable}", tmpLogTransInfo);
            // Only when both are true is the run skipped, e.g. connected=true with no network
            // still triggers a diagnosis.
            if (connected && isNetworkAvailable)
            {
                LogInfo("Return! Controller is connected and network is available, skip auto diagnosis.", tmpLogTransInfo);
                return;
            }
            TryStartAutoDiagnosis($"NetworkAvailable:{isNetworkAvailable}, ControllerConnected:{connected}", tmpLogTransInfo);

            LogInfo("End!", tmpLogTransInfo);
        }

        private void OnBannerCustomUiEvent(CustomEventName uiEvent, bool isHidden)
        {
            // Only the pairing-code banner event is of interest; every other banner event is
            // ignored.
            if (uiEvent != CustomEventName.EnterPairingCodeOnController)
            {
                return;
            }

            var tmpLogTransInfo = new LogTransInfo();
            LogInfo($"Start! {nameof(uiEvent)}={uiEvent}, {nameof(isHidden)}={isHidden}", tmpLogTransInfo);
            // A hidden banner means the pairing prompt has gone, so there is nothing to diagnose.
            if (isHidden)
            {
                LogInfo("Return! Banner is hidden, skip auto diagnosis.", tmpLogTransInfo);
                return;
            }

            TryStartAutoDiagnosis("EnterPairingCodeOnController", tmpLogTransInfo);
            LogInfo("End!", tmpLogTransInfo);
        }

        private void TryStartAutoDiagnosis(string trigger, LogTransInfo logTransInfo)
        {
            LogInfo($"Start! trigger={trigger}", logTransInfo);
            if (Controller == null)
            {
                LogWarn($"Return! Controller is not available, skip auto diagnosis. trigger={trigger}");
                return;
            }
            // The read and the update of the last-run time happen under one lock, so two triggers
            // at the same moment cannot both pass.
            lock (_autoDiagnosisLock)
            {
                if ((DateTime.UtcNow - _lastAutoDiagnosisTime).TotalSeconds < AutoDiagnosisCooldownSeconds)
                {
                    LogInfo($"Return! Cooldown active, skip auto diagnosis. trigger={trigger}", logTransInfo);
                    return;
                }
                // The time is recorded before the start is tried, so a start refused because a run
                // is already going still uses up the 60-second window.
                _lastAutoDiagnosisTime = DateTime.UtcNow;
            }
            ExecuteOnUiThread(() =>
            {
                AppendOutput($"[Auto] Diagnosis triggered by: {trigger}");
            });
            // Automatic runs are always local basic diagnoses.
            StartLocalBasicDiagnosis(logTransInfo);
            LogInfo($"End! trigger={trigger}", logTransInfo);
        }

        private void StartDiagnosis(Ixvalin.DiagnosisType type, bool executeOnRemote, LogTransInfo logTransInfo)
        {
            // Full diagnosis is the only remote mode; basic diagnosis always runs locally.
            string mode = executeOnRemote ? "remote" : "local";
            LogInfo($"Start! {nameof(type)}:{type}, {nameof(executeOnRemote)}:{executeOnRemote}", logTransInfo);
            if (Controller == null)
            {
                ExecuteOnUiThread(() =>
                {
                    AppendOutput("Diagnosis controller is not available.");
                });
                LogWarn($"Return, diagnosis controller is not available.");
                return;
            }
            // This is a separate lock from the cooldown lock, so manual starts are serialized even
            // when no automatic trigger is involved.
            lock (_diagnosisStartLock)
            {
                if (Controller.IsDiagnosisRunning())
                {
                    ExecuteOnUiThread(() =>
                    {
                        AppendOutput("Diagnosis is already running.");
                    });
                    LogWarn($"Return, diagnosis is already running.");
                    return;
                }
                // A null, empty or whitespace request id counts as a failed start.
                string requestId = Controller.StartDiagnosis(type, executeOnRemote);
                ExecuteOnUiThread(() =>
                {
                    // The running state comes from asking the controller rather than being assumed
                    // true, so a failed start reports false.
                    OnRunningStateChanged?.Invoke(Controller.IsDiagnosisRunning());
                    AppendOutput(string.IsNullOrWhiteSpace(requestId) ? $"Failed to start {mode} basic diagnosis." : $"Started {mode} basic diagnosis. RequestId: {requestId}");
                });
                if (string.IsNullOrWhiteSpace(requestId))
                {
                    LogWarn($"End, Failed to start {mode} basic diagnosis.");
                    return;
                }
                LogInfo($"End! {nameof(requestId)}:{requestId}", logTransInfo);
            }
        }

        /// <summary>
        /// Progress forces the running state to true, while completion and error force it to false.
        /// </summary>
        private void OnDiagnosisProgress(object sender, DiagnosisProgressEventArgs e)
        {
            ExecuteOnUiThread(() =>
            {
                OnRunningStateChanged?.Invoke(true);
                AppendOutput($"[Progress]\n{e.Message}");
            });
        }

        private void OnDiagnosisCompleted(object sender, DiagnosisCompletedEventArgs e)
        {
            ExecuteOnUiThread(() =>
            {
                OnRunningStateChanged?.Invoke(false);
                AppendOutput($"[Completed] {nameof(e.Success)}={e.Success}\n{e.Summary}");
            });
        }

        private void OnDiagnosisError(object sender, DiagnosisErrorEventArgs e)
        {
            ExecuteOnUiThread(() =>
            {
                OnRunningStateChanged?.Invoke(false);
                AppendOutput($"[Error]\n{e.Message}");
            });
        }

        private void AppendOutput(string message)
        {
            OnOutputAppended?.Invoke(message);
        }

        private void ExecuteOnUiThread(Action action)
        {
            // With no main dispatcher the action runs right away on the calling thread.
            if (RoomsDispatcherManager.MainDispatcher != null)
            {
                RoomsDispatcherManager.MainDispatcher.DispatchToInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
