/*
 * Exposes facts about the host application, read from two sources. The ServiceBase Controller
 * supplies the redirect URI, user agent, versions and connection, partner, IP and network state.
 * The UIRoomApplicationViewModel singleton supplies room, device, session, digital-signage and
 * webinar data, and also starts or stops screen mirroring. Most Controller reads log their result;
 * three view-model properties cache the last value and log only when it changes. Init and Clean
 * only write Start and End log entries.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.UIController;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Windows;

namespace RoomsHost.Common.Services
{
    public class ApplicationService : ServiceBase<UIApplicationController>
    {
        /// <summary>
        /// Last name returned by CurrentRoomsName; it starts as a fixed string, so the first read
        /// logs unless the view model returns exactly that string.
        /// </summary>
        private string _currentRoomsName = "Rooms_Name_Defalut_Debug_XXXX";
        #region Common
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            OnInitRoomsApplicationViewModel(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            OnCleanRoomsApplicationViewModel(logTransInfo);
        }
        public string GetRedirectUri()
        {
            string redirectUri = Controller.getRedirectUri();
            LogInfo("RedirectUri=" + redirectUri);
            return redirectUri;
        }

        public string GetUserAgent()
        {
            string userAgent = Controller.getUserAgent();
            LogInfo("UserAgent=" + userAgent);
            return userAgent;
        }

        /// <summary>
        /// Get version of host application
        /// </summary>
        public string GetHostAppVersion()
        {
            // The null-conditional call and ?? turn a missing Controller or a null result into
            // empty, which the next check then reports as "N/A".
            string hostAppVersion = Controller?.getHostAppVersion() ?? string.Empty;
            if (string.IsNullOrEmpty(hostAppVersion))
            {
                hostAppVersion = "N/A";
            }
            LogInfo("Host Version=" + hostAppVersion);
            return hostAppVersion;
        }
        /// <summary>
        /// Get version of controller application
        /// </summary>
        public string GetControllerAppVersion()
        {
            string controllerAppVersion = Controller.getControllerAppVersion();
            LogInfo("Controller Version=" + controllerAppVersion);
            return controllerAppVersion;
        }

        /// <summary>
        /// Get account login connected status
        /// </summary>
        public bool GetConnectionStatus()
        {
            bool status = Controller.getConnectionStatus();
            LogInfo($"status={status}");
            return status;
        }
        /// <summary>
        /// Get Partner connected status
        /// </summary>
        public bool GetPartnerConnectStatus()
        {
            bool status = Controller.getPartnerConnectStatus();
            LogInfo($"status={status}");
            return status;
        }
        /// <summary>
        /// Get current LAN IP address
        /// </summary>
        public string GetIPAddress()
        {
            string ipAddress = Controller.getIPAddress();
            // The full address is logged only when Global.IsSensitiveLogEnabled is set; otherwise
            // the log records just whether it is empty, e.g. "address Not Empty".
            if (Global.IsSensitiveLogEnabled)
            {
                LogInfo("address=" + ipAddress);
            }
            else
            {
                string empty = string.IsNullOrEmpty(ipAddress) ? "Empty" : "Not Empty";
                LogInfo("address " + empty);
            }
            return ipAddress;
        }
        /// <summary>
        /// Get network status of RoomsHost application
        /// </summary>
        public bool GetNetworkStatus()
        {
            bool status = Controller.getNetworkStatus();
            LogInfo($"network status={status}");
            return status;
        }
        #endregion

        #region RoomsResApplicationViewModel
        #region private
        /// <summary>
        /// Evaluated on every access, so each member below goes to the current singleton rather
        /// than one captured at Init.
        /// </summary>
        private UIRoomApplicationViewModel RoomsApplicationViewModel => UIRoomApplicationViewModel.Instance;
        private void OnInitRoomsApplicationViewModel(LogTransInfo logTransInfo)
        {
            LogInfo("Start", logTransInfo);
            LogInfo("End", logTransInfo);
        }

        private void OnCleanRoomsApplicationViewModel(LogTransInfo logTransInfo)
        {
            LogInfo("Start", logTransInfo);
            LogInfo("End", logTransInfo);
        }
        /// <summary>
        /// Last value seen by IsSensitiveLogEnabled, starting false: a first read of true is
        /// logged, a first read of false is not.
        /// </summary>
        bool _isSensitiveEnable = false;
        #endregion
        #region public
        /// <summary>
        /// Queries the view model on every get and logs only when the result differs from the
        /// cached field, so repeated polling does not fill the log.
        /// </summary>
        public bool IsSensitiveLogEnabled
        {
            get
            {
                bool isSensitiveEnable = RoomsApplicationViewModel.isSensitiveLogEnabled();
                if (_isSensitiveEnable != isSensitiveEnable)
                {
                    _isSensitiveEnable = isSensitiveEnable;
                    LogInfo($"IsSensitiveLogEnabled={_isSensitiveEnable}");
                }
                return _isSensitiveEnable;
            }
        }
        /// <summary>
        /// Nullable so the first get always counts as a change and is logged, whatever the view
        /// model returns.
        /// </summary>
        bool? _isDigitalSignageOnlyRoom = null;
        public bool IsDigitalSignageOnlyRoom
        {
            get
            {
                bool isDigitalSignageOnlyRoom = RoomsApplicationViewModel.isDigitalSignageOnlyRoom();
                if (_isDigitalSignageOnlyRoom != isDigitalSignageOnlyRoom)
                {
                    _isDigitalSignageOnlyRoom = isDigitalSignageOnlyRoom;
                    LogInfo($"IsDigitalSignageOnlyRoom={isDigitalSignageOnlyRoom}");
                }
                // Returns the fresh local value; the field is used only to detect changes.
                return isDigitalSignageOnlyRoom;
            }
        }

        public string CurrentRoomsName
        {
            get
            {
                // A null view model or null name both become empty, so the Equals below is never
                // given null; a changed name is logged through SensitiveDesensitization rather
                // than raw.
                string newValue = RoomsApplicationViewModel?.getUserDisplayName() ?? string.Empty;
                if (!_currentRoomsName.Equals(newValue))
                {
                    _currentRoomsName = newValue;
                    LogInfo("UserDisplayName=" + _currentRoomsName.SensitiveDesensitization());
                }
                return _currentRoomsName;
            }
        }

        public string DigitalSignageMediaUrl
        {
            get
            {
                return RoomsApplicationViewModel.getDigitalSignageMediaUrl();
            }
        }

        public bool IsDsModeEnabledBySw
        {
            get
            {
                return RoomsApplicationViewModel.isDsModeEnabledBySw();
            }
        }

        public bool IsDimScreenOpen
        {
            get => RoomsApplicationViewModel.isDim();
        }

        public string LastBeldavoCallId
        {
            get => RoomsApplicationViewModel.getLastBeldavoCallId();
        }

        public string CurrentSessionId
        {
            get => RoomsApplicationViewModel.getCurrentSessionId();
        }

        public string LastSessionId
        {
            get => RoomsApplicationViewModel.getLastSessionId();
        }

        public bool IsPersonalRoom
        {
            get => RoomsApplicationViewModel.isPersonalRoom();
        }

        public string MircophoneModel
        {
            get => RoomsApplicationViewModel.getMircophoneModel();
        }
        public string SpeakersModel
        {
            get => RoomsApplicationViewModel.getSpeakersModel();
        }
        public string CameraModel
        {
            get => RoomsApplicationViewModel.getCameraModel();
        }

        public string SpeakersConnectionType
        {
            get => RoomsApplicationViewModel.getSpeakersConnectionType();
        }
        public string MircophoneConnectionType
        {
            get => RoomsApplicationViewModel.getMircophoneConnectionType();
        }
        public string IpAddressType
        {
            get => RoomsApplicationViewModel.getIpAddressType();
        }
        /// <summary>
        /// Passes through whatever string getDsWindowInfo returns; nothing is parsed here.
        /// </summary>
        public string DigitalSignageTimeFrame
        {
            get => RoomsApplicationViewModel.getDsWindowInfo();
        }

        public string SegmentUserId
        {
            get => RoomsApplicationViewModel.getSegmentUserId();
        }

        public string ApplicationDir
        {
            get => RoomsApplicationViewModel.getApplicationDir();
        }

        public void StopScreenMirrorProcess(LogTransInfo logTransInfo)
        {
            // Wraps the caller's LogTransInfo in a new one so the Start and End entries below
            // share it.
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTrans);

            RoomsApplicationViewModel.stopScreenMirror();

            LogInfo("End", logTrans);

        }
        /// <summary>
        /// Forwards the device id and window handle list to the view model unchanged, between Start
        /// and End log entries under a new transaction.
        /// </summary>
        public void StartScreenMirrorProcess(LogTransInfo logTransInfo, string deviceId, List<long> lstHwnd)
        {
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTrans);

            RoomsApplicationViewModel.startScreenMirror(deviceId, lstHwnd);

            LogInfo("End", logTrans);

        }

        #endregion public

        public bool IsWebinarMeeting(string meetingId)
        {
            return RoomsApplicationViewModel.isWebinarMeeting(meetingId);
        }

        public bool IsWebinarPanelistMeetingByUrl(string meetingUrl)
        {
            // Compares the type string from the view model with case-sensitive ordinal Equals; any
            // other value, such as "WEBINAR_AUDIENCE", yields false.
            return RoomsApplicationViewModel.getWebinarMeetingTypeByUrl(meetingUrl).Equals("WEBINAR_PANELIST");
        }

        public bool IsWebinarAudienceMeetingByUrl(string meetingUrl)
        {
            // Same lookup as the panelist check, made as a separate view-model call and matching
            // "WEBINAR_AUDIENCE" exactly.
            return RoomsApplicationViewModel.getWebinarMeetingTypeByUrl(meetingUrl).Equals("WEBINAR_AUDIENCE");
        }

        #endregion
    }
}
