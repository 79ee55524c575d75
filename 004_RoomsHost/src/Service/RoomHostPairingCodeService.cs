/*
 * Maintains a bindable pairing code and its label for two external sharing sources, PAC and
 * AirPlay. The values are fed by the Controller's OnPACPairingCode and OnAirplayPairingCode events
 * while subscribed between OnInit and OnClean. Each source's latest code is cached separately, and
 * _lastSinkShowingType records which source PairingCode currently reflects. UpdateHostPairingCode
 * is the path through which incoming codes change the shown code and switch the label key; an
 * empty code from a source other than the current one only clears that source's cache.
 * ForceHiddenPairingCode blanks the shown code and keeps later updates from writing PairingCode
 * until ResetForceHiddenPairingCode.
 */
using CommunityToolkit.Mvvm.Input;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.I18N;
using RoomsHost.Service.Base;
using RoomsHost.UIController;
using RoomsHost.Utils.Logger;
using System.Windows;

namespace RoomsHost.Service
{
    public class RoomHostPairingCodeService : ServiceBase<UIRoomHostPairingCodeViewModel>
    {
        /// <summary>
        /// Written only through the BindingExpression set up in UpdatePairCodeExternalType; setters
        /// raise change notification via OnPropertyChanged.
        /// </summary>
        public string PairCodeLabel
        {
            get { return _pairCodeLabel; }
            set { OnPropertyChanged(ref _pairCodeLabel, value); }
        }
        public string PairingCode
        {
            get { return _pairingCode; }
            set { OnPropertyChanged(ref _pairingCode, value); }
        }

        /// <summary>
        /// Per-source caches of the last received code; empty means no code is known for that
        /// source.
        /// </summary>
        private string _pacPairingCode = string.Empty;
        private string _airplayPairingCode = string.Empty;
        /// <summary>
        /// Starts as NotShow, so the first non-empty code from either source becomes the shown one.
        /// </summary>
        private ExternalSharingType _lastSinkShowingType = ExternalSharingType.NotShow;
        /// <summary>
        /// Although this starts at the PAC key, PairCodeLabel stays empty until the first
        /// UpdatePairCodeExternalType call binds it.
        /// </summary>
        private I18NKeys _pairCodeLabelI18NKey = I18NKeys.HomePairingCodeLabel;
        private string _pairCodeLabel = string.Empty;
        private string _pairingCode = string.Empty;

        #region UI Service Base
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            Controller.OnPACPairingCode += OnPACPairingCode;
            Controller.OnAirplayPairingCode += OnAirplayPairingCode;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            Controller.OnAirplayPairingCode -= OnAirplayPairingCode;
            Controller.OnPACPairingCode -= OnPACPairingCode;
        }
        #endregion UI Service Base


        #region OnPACPairingCode

        private void OnPACPairingCode(string hostPairingCode)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            // Example: AirPlay code shown, PAC cache "111", PAC event "222". The cache becomes
            // "222" while the shown code and label stay AirPlay. An empty new code, an empty cache
            // or an unchanged code instead falls through to UpdateHostPairingCode.
            if (_lastSinkShowingType == ExternalSharingType.Airplay && !string.IsNullOrEmpty(hostPairingCode) && !string.IsNullOrEmpty(_pacPairingCode) && hostPairingCode != _pacPairingCode)
            {
                LogWarn($"Old PAC code:{_pacPairingCode}, new PAC code:{hostPairingCode}, leave meeting will chage PAC code, ignore the change during airplay code showing.", logTransInfo);
                _pacPairingCode = hostPairingCode;
                return;
            }

            UpdateHostPairingCode(hostPairingCode, ExternalSharingType.Pac, logTransInfo);
        }

        private void OnAirplayPairingCode(string airplayPairingCode)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            UpdateHostPairingCode(airplayPairingCode, ExternalSharingType.Airplay, logTransInfo);
        }

        private void UpdateHiddenPairingCode(ExternalSharingType sinkShowingType, LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start, sinkShowingType={sinkShowingType}", subLogTransInfo);

            if (sinkShowingType == ExternalSharingType.Pac)
            {
                _pacPairingCode = string.Empty;
            }
            else if (sinkShowingType == ExternalSharingType.Airplay)
            {
                _airplayPairingCode = string.Empty;
            }
            else
            {
                _pacPairingCode = string.Empty;
                _airplayPairingCode = string.Empty;
            }

            LogInfo($"End,PairingCode={PairingCode}, last hidden code type:{sinkShowingType}", subLogTransInfo);
        }

        private void UpdateHostPairingCode(string pairingCode, ExternalSharingType sinkShowingType, LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,pairingCode={pairingCode}, sinkShowingType={sinkShowingType}, _forceHiddenPairingCode={_forceHiddenPairingCode}", subLogTransInfo);

            // Example: PAC is shown and an AirPlay event arrives with an empty code. Only the
            // AirPlay cache is cleared, and the PAC code, label and _lastSinkShowingType stay. An
            // empty code from the current source goes on through the switch and blanks PairingCode
            // unless force-hidden.
            if (_lastSinkShowingType != sinkShowingType && string.IsNullOrEmpty(pairingCode))
            {
                UpdateHiddenPairingCode(sinkShowingType, subLogTransInfo);
                LogInfo("End, no need to hidden pairing code for the different sink source.");
                return;
            }

            // Recorded even while force-hidden, so caches, label and current source keep tracking
            // events; only PairingCode is held back.
            _lastSinkShowingType = sinkShowingType;
            switch (sinkShowingType)
            {
                case ExternalSharingType.Pac:
                    _pacPairingCode = pairingCode;
                    UpdatePairCodeExternalType(ExternalSharingType.Pac);
                    if (!_forceHiddenPairingCode)
                    {
                        PairingCode = _pacPairingCode;
                    }
                    break;
                case ExternalSharingType.Airplay:
                    _airplayPairingCode = pairingCode;
                    UpdatePairCodeExternalType(ExternalSharingType.Airplay);
                    if (!_forceHiddenPairingCode)
                    {
                        PairingCode = _airplayPairingCode;
                    }
                    break;
                default:
                    // Any other type clears both caches and the shown code regardless of the
                    // force-hidden flag.
                    _pacPairingCode = string.Empty;
                    _airplayPairingCode = string.Empty;
                    PairingCode = string.Empty;
                    UpdatePairCodeExternalType(ExternalSharingType.NotShow);
                    break;
            }

            LogInfo($"End,PairingCode={PairingCode}", subLogTransInfo);
        }

        private void UpdatePairCodeExternalType(ExternalSharingType externalSharingType)
        {
            // Any type other than Pac selects the AirPlay label key.
            if (externalSharingType == ExternalSharingType.Pac)
            {
                _pairCodeLabelI18NKey = I18NKeys.HomePairingCodeLabel;
            }
            else
            {
                _pairCodeLabelI18NKey = I18NKeys.AirplayPairingCodeLabel;
            }

            // Binds PairCodeLabel to the localized text of the chosen key.
            _pairCodeLabelI18NKey.BindingExpression(this, x => x.PairCodeLabel);
        }
        #endregion OnPACPairingCode

        private Visibility _showBackgroundBorder = Visibility.Collapsed;
        public Visibility ShowBackgroundBorder
        {
            get { return _showBackgroundBorder; }
            set { OnPropertyChanged(ref _showBackgroundBorder, value); }
        }
        public void UpdateBackgroundBorder(bool show)
        {
            // Maps the flag to Visible or Collapsed for binding.
            ShowBackgroundBorder = show ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// While true, UpdateHostPairingCode still updates caches and label but does not write
        /// PairingCode.
        /// </summary>
        private bool _forceHiddenPairingCode = false;
        public void ForceHiddenPairingCode(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"ForceHiddenPairingCode", subLogTransInfo);

            // Clears the current source's cache first. With the PAC cache empty, the next PAC code
            // is not ignored during AirPlay display.
            UpdateHiddenPairingCode(_lastSinkShowingType, subLogTransInfo);
            PairingCode = string.Empty;

            _forceHiddenPairingCode = true;
        }

        public void ResetForceHiddenPairingCode(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"ResetForceHiddenPairingCode", subLogTransInfo);

            // Only clears the flag; PairingCode stays empty until the next UpdateHostPairingCode
            // call writes it.
            _forceHiddenPairingCode = false;
        }

        public bool IsEnableOutOfMeetingAirplayFC(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start!", subLogTransInfo);

            // Passes the Controller's flag through unchanged, logging the value.
            var result = Controller.enableOutOfMeetingAirplayFC();

            LogInfo($"End! enableOutOfMeetingAirplayFC={result}", subLogTransInfo);
            return result;
        }

        public bool IsEnableAirplayBetaLabelFC(LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start!", subLogTransInfo);

            var result = Controller.enableAirplayBetaLabelFC();

            LogInfo($"End! IsEnableAirplayBetaLabelFC={result}", subLogTransInfo);
            return result;
        }

        public void UpdatePairingCodeManaully(string pacCode, string airplayCode, LogTransInfo logTransInfo)
        {
            var subLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start, pacCode={pacCode}, airplayCode={airplayCode}", subLogTransInfo);

            // A source is updated only if it already has a cached code that differs. Example:
            // caches PAC "111", AirPlay empty; a call with ("222", "333") updates PAC only. When
            // both change to non-empty codes, AirPlay is processed last and ends as the shown
            // source.
            if (!string.IsNullOrEmpty(_pacPairingCode) && pacCode != _pacPairingCode)
            {
                LogWarn($"Old PAC code:{_pacPairingCode}, new PAC code:{pacCode}", subLogTransInfo);
                UpdateHostPairingCode(pacCode, ExternalSharingType.Pac, subLogTransInfo);
            }

            if (!string.IsNullOrEmpty(_airplayPairingCode) && airplayCode != _airplayPairingCode)
            {
                LogWarn($"Old Airplay code:{_airplayPairingCode}, new Airplay code:{airplayCode}", subLogTransInfo);
                UpdateHostPairingCode(airplayCode, ExternalSharingType.Airplay, subLogTransInfo);
            }
            LogInfo($"End, PairingCode={PairingCode}", subLogTransInfo);
        }
    }
}
