/*
 * Drives the AirPlay wireless-sharing server from three triggers: a room feature-list exchange, a
 * change in the AirPlay feature flag, and a change in the 4K feature flag. Start and stop requests
 * go through StartAirplayService and StopAirplayService, which share _serviceStatus. That field is
 * Started after a successful start, Stopped after a successful stop, NeedStart when a start was
 * asked for but was gated or failed, and NeedStop when the controller reported a failed stop.
 * OnClean removes the three handlers that OnInit adds, in reverse order.
 */
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using Ixvalin;
using Ixvalin.Controllers;
using System;
using System.Runtime.InteropServices;

namespace RoomsHost.Service
{
    /// <summary>
    /// Wireless Sharing Service impl
    /// </summary>
    public class WirelessSharingService : ServiceBase<UIWirelessSharingController>
    {
        /// <summary>
        /// the local only app view Model
        /// </summary>
        private UIRoomApplicationViewModel RoomsApplicationViewModel => UIRoomApplicationViewModel.Instance;

        /// <inheritdoc />
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            RoomsApplicationViewModel.OnExchangedFeatureList += OnExchangedFeatureList;
            CommonServiceCenter.RoomsFeatureFlagService.IsEnableWirelessCastingAirplay.OnValueChanged += OnAirplayFFSChanged;
            CommonServiceCenter.RoomsFeatureFlagService.IsEnableAirplay4KScreenShare.OnValueChanged += OnAirplaySupport4KFFSChanged;
        }

        /// <summary>
        /// A 4K flag change is handed straight to the controller without restarting the server or
        /// changing _serviceStatus; nothing is sent while Controller is null.
        /// </summary>
        private void OnAirplaySupport4KFFSChanged(object sender, bool e)
        {
            LogInfo($"Start! e:{e}.");
            Controller?.Set4KSupport(e);
            LogInfo("End!");
        }

        /// <inheritdoc />
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            CommonServiceCenter.RoomsFeatureFlagService.IsEnableAirplay4KScreenShare.OnValueChanged -= OnAirplaySupport4KFFSChanged;
            CommonServiceCenter.RoomsFeatureFlagService.IsEnableWirelessCastingAirplay.OnValueChanged -= OnAirplayFFSChanged;
            RoomsApplicationViewModel.OnExchangedFeatureList -= OnExchangedFeatureList;
        }

        /// <summary>
        /// Handler for the room feature list exchanged event.
        /// </summary>
        private void OnExchangedFeatureList()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start! WirelessServiceStatus:{_serviceStatus}", logTransInfo);
            // A Stopped or NeedStart service is started here; the NeedStop state is left
            // for the flag handler or a direct call to resolve.
            if(_serviceStatus == WirelessSharingServiceStatus.Stopped || _serviceStatus == WirelessSharingServiceStatus.NeedStart)
            {
                StartAirplayService(logTransInfo);
            }
            LogInfo($"End! WirelessServiceStatus:{_serviceStatus}", logTransInfo);
        }

        private void OnAirplayFFSChanged(object sender, bool e)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start! e:{e}, WirelessServiceStatus:{_serviceStatus}", logTransInfo);

            // Stop Airplay if FC on FF off.
            if (!e)
            {
                // A false flag always asks for a stop; StopAirplayService returns early only when
                // the status is already Stopped.
                StopAirplayService(logTransInfo);
            }
            // Start if FC on FF on.
            else
            {
                // A true flag still goes through the feature-code and flag checks inside
                // StartAirplayService, which reads the flag value again.
                StartAirplayService(logTransInfo);
            }
            LogInfo($"End!  e:{e}, WirelessServiceStatus:{_serviceStatus}", logTransInfo);
        }

        /// <summary>
        /// Start Airplay Service
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void StartAirplayService(LogTransInfo logTransInfo)
        {
            LogInfo($"Start! WirelessServiceStatus:{_serviceStatus}", logTransInfo);
            // Starting twice is a no-op, for example when the flag turns on after a feature-list
            // exchange has already started the server.
            if (_serviceStatus == WirelessSharingServiceStatus.Started)
            {
                LogInfo("Return! Airplay Service is already started", logTransInfo);
                return;
            }
            // The status becomes NeedStart before the checks, so an early return below leaves a
            // pending start for the next feature-list exchange to retry.
            _serviceStatus = WirelessSharingServiceStatus.NeedStart;
            if (!ServiceCenter.RoomHostPairingCodeService.IsEnableOutOfMeetingAirplayFC(logTransInfo))
            {
                LogWarn("Return, out of meeting Airplay feature code is not enable.");
                return;
            }
            if (!CommonServiceCenter.RoomsFeatureFlagService.IsEnableWirelessCastingAirplay.Value)
            {
                LogWarn("Return, Airplay feature flag is not enabled.");
                return;
            }
            // 4K support is read once, at start time; later changes reach the controller only
            // through OnAirplaySupport4KFFSChanged.
            bool support4K = CommonServiceCenter.RoomsFeatureFlagService.IsEnableAirplay4KScreenShare.Value;
            bool isSuccess = false;
            // Exceptions from StartServer are logged and swallowed, so isSuccess stays false;
            // SEHException must be caught before Exception, because C# rejects a more specific
            // catch placed after a general one.
            try
            {
                isSuccess = Controller.StartServer(WirelessSharingType.Airplay, support4K);
            }
            catch (SEHException ex)
            {
                LogError($"Start Airplay failed with native exception, keep host alive. Exception={ex}", logTransInfo);
            }
            catch (Exception ex)
            {
                LogError($"Start Airplay failed, keep host alive. Exception={ex}", logTransInfo);
            }

            if (isSuccess)
            {
                _serviceStatus = WirelessSharingServiceStatus.Started;
            }
            else
            {
                // A failed start keeps NeedStart, so the next feature-list exchange tries again.
                _serviceStatus = WirelessSharingServiceStatus.NeedStart;
            }
            LogInfo($"End, WirelessServiceStatus:{_serviceStatus}", logTransInfo);
        }

        /// <summary>
        /// Stop Airplay Service
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void StopAirplayService(LogTransInfo logTransInfo)
        {
            LogInfo($"Start! WirelessServiceStatus:{_serviceStatus}", logTransInfo);
            if (_serviceStatus == WirelessSharingServiceStatus.Stopped)
            {
                LogInfo("Return! Airplay Service is not started", logTransInfo);
                return;
            }
            // NeedStart and NeedStop both reach StopServer, so a stop is sent even when the server
            // never started.
            if(Controller.StopServer(WirelessSharingType.Airplay))
            {
                _serviceStatus = WirelessSharingServiceStatus.Stopped;
            }
            else
            {
                // NeedStop is not retried by OnExchangedFeatureList; only another flag change or a
                // direct call tries the stop again.
                _serviceStatus = WirelessSharingServiceStatus.NeedStop;
            }
            LogInfo($"End, WirelessServiceStatus:{_serviceStatus}", logTransInfo);
        }

        /// <summary>
        /// The service begins Stopped, so the first feature-list exchange or flag-on event tries a
        /// start.
        /// </summary>
        private WirelessSharingServiceStatus _serviceStatus = WirelessSharingServiceStatus.Stopped;
    }
}
