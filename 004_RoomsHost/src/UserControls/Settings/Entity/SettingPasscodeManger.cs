/*
 * Gates settings actions behind a network check, a passcode prompt, both, or neither, and runs the
 * caller's action only once the chosen check passes. VerifyAuthorityAndInvoke picks the check by
 * mode. When a passcode is required, it stores the action in a dictionary under the setting id and
 * shows a PasscodeToast through the injected show callback. The toast submits passcodes through
 * VerifyPassCode to the home-setting view model. That view model's OnVerifyPasscodeResult event,
 * subscribed in OnInit and removed in OnClean, is routed back to the open toast when its token
 * matches. OnPasscodeToastResult, given to the toast as its result callback, clears the toast and
 * then runs or discards the stored action.
 */
using DranoNex.ViewModels;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.UserControls.Settings;
using RoomsHost.UserControls.Settings.Controls;
using RoomsHost.UserControls.Toast;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using RoomsHost.Views.Bases;
using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Reflection.Metadata;
using System.Web;
using System.Windows;
using System.Windows.Controls;


namespace RoomsHost.UserControls.Settings.Entity
{
    /// <summary>
    /// SettingPasscodeManger
    /// </summary>
    public class SettingPasscodeManger : ViewModelBase
    {

        /// <summary>
        /// The passcode prompt currently shown, or null. Only results whose token matches its Token
        /// are forwarded to it, and ClearToast resets it to null.
        /// </summary>
        private PasscodeToast? _passcodeToast = null;
        /// <summary>
        /// Display and dismiss callbacks supplied by the owner. ShowToast and ClearToast log a
        /// warning and do nothing when these are null.
        /// </summary>
        private Action<LogTransInfo, RoomsUserControl> _showToast;
        private Action<LogTransInfo> _clearToast;

        /// <summary>
        /// Pending actions keyed by setting id; an entry is added when a passcode prompt opens and
        /// is run and removed after a successful result for that same id, or removed after a failed one.
        /// </summary>
        private Dictionary<string, Action> verifyPassCodeActions = new();


        #region callback

        /// <summary>
        /// Supplies the lock-timer reset, the prompt-needed decision, network status and passcode
        /// verification. Its result event drives the second half of the passcode flow.
        /// </summary>
        private TsHomeSettingViewModel _tsHomeSettingViewModel;


        public SettingPasscodeManger(TsHomeSettingViewModel tsHomeSettingViewModel, Action<LogTransInfo, RoomsUserControl> showToast, Action<LogTransInfo> clearToast)
        {
            _tsHomeSettingViewModel = tsHomeSettingViewModel;
            _showToast = showToast;
            _clearToast = clearToast;
        }

        #endregion

        #region Init

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // Subscribed here so passcode results raised by the view model reach this manager.
            // OnClean removes the same handler, so a cleaned manager no longer reacts.
            _tsHomeSettingViewModel.OnVerifyPasscodeResult += OnVerifyPasscodeResult;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            _tsHomeSettingViewModel.OnVerifyPasscodeResult -= OnVerifyPasscodeResult;
            // Dismisses any prompt still open. Its pending action stays in the dictionary, because
            // no result handler runs for it.
            ClearToast(logTransInfo);
            base.OnClean(logTransInfo);
        }

        #endregion

        #region OnVerifyPasscodeResult


        private void OnVerifyPasscodeResult(bool isSuccess, string token)
        {
            // The event carries no log context, so a fresh LogTransInfo starts the trace for this
            // result.
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"isSuccess={isSuccess},settingId={token},Start", logTransInfo);

            // Tracking records every result, including ones later ignored because no prompt is
            // open or the token differs.
            SettingsTracking.PasscodeChallenge(isSuccess);

            onVerfyResult(logTransInfo, isSuccess, token);

            LogInfo("End", logTransInfo);
        }

        private void onVerfyResult(LogTransInfo logTransInfo, bool isSuccess, string token)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"isSuccess={isSuccess},settingId={token},Start", copyLogTransInfo);
            // A result arriving while no prompt is open, for example after ClearToast, is dropped.
            if (_passcodeToast == null)
            {
                return;
            }

            // Token is the setting id the prompt was opened with. A result for another id, such as
            // one raised for a prompt since replaced by a newer one, must not complete the current
            // prompt.
            if (!token.Equals(_passcodeToast.Token))
            {
                Log.Instance.Warn($"{KeyWord},_passcodeToast.Token={_passcodeToast.Token},settingId={token},Error,Return", copyLogTransInfo);
                return;
            }
            // Hands the outcome to the toast, which received OnPasscodeToastResult as its result
            // callback in InitAction.
            _passcodeToast.PassCodeVerfyResult(copyLogTransInfo, isSuccess, token);

            LogInfo("End", copyLogTransInfo);
        }

        #endregion

        #region HOME SETTING

        private void ResetPassCodeLockTimer(string token)
        {
            _tsHomeSettingViewModel.resetPassCodeLockTimer();

            LogInfo($"ResetPassCodeLockTimer,settingId={token}");
        }

        /// <summary>
        ///  Check if verification is needed
        /// </summary>
        /// <returns></returns>
        private bool ShouldPassCode(LogTransInfo logTransInfo, string token)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);

            // The view model decides whether a prompt is needed. False lets the caller run the
            // action at once.
            var result = _tsHomeSettingViewModel.isShouldPassCode();

            LogInfo($"ShouldPassCode={result},settingId={token}", copyLogTransInfo);

            return result;
        }

        private void VerifyPassCode(LogTransInfo logTransInfo, string passcode, string token)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);
            // Only forwards the entered passcode with its setting id. The outcome comes back later
            // through OnVerifyPasscodeResult, not as a return value.
            _tsHomeSettingViewModel.verifyPassCode(passcode, token);

            LogInfo($"VerifyPassCode,settingId={token}", copyLogTransInfo);
        }

        private bool GetNetworkStatus(string token)
        {
            var result = _tsHomeSettingViewModel.getNetworkStatus();

            LogInfo($"GetNetworkStatus={result},settingId={token}");

            return result;
        }

        #endregion

        #region VerifyAuthority

        /// <summary>
        /// Runs passAction only when the network is up. Otherwise, just the no-network toast is
        /// shown and the action is dropped, not stored.
        /// </summary>
        private void VerifyNetworkAuthority(LogTransInfo logTransInfo, string token, Action passAction)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", copyLogTransInfo);


            if (!GetNetworkStatus(token))
            {
                ShowNoNetworkToast(copyLogTransInfo);
            }
            else
            {
                passAction?.Invoke();
            }

            LogInfo("End", copyLogTransInfo);
        }

        /// <summary>
        /// When no passcode is required, the action runs immediately. Otherwise, it is parked under
        /// token and a prompt is shown, so it can run only later from OnPasscodeToastResult.
        /// </summary>
        private void VerifyPassCodeAuthority(LogTransInfo logTransInfo, SettingPanelAction settingPanelAction, string token, Action passAction)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"SettingPanelAction={settingPanelAction},settingId={token},Start", copyLogTransInfo);


            if (!ShouldPassCode(copyLogTransInfo, token))
            {
                passAction?.Invoke();

                LogInfo($"ShouldPassCode={false},SettingPanelAction={settingPanelAction}, passAction?.Invoke(),Return", copyLogTransInfo);
                return;
            }

            AddVerifyPassCodeAction(token, passAction);

            // Sign-out uses its own title, message and confirm-button text. Every other action
            // uses the generic passcode texts.
            if (settingPanelAction == SettingPanelAction.SignOut)
            {
                ShowSignoutPasscodeToast(copyLogTransInfo, token);
            }
            else
            {
                ShowPasscodeToast(copyLogTransInfo, token);
            }

            LogInfo("End", copyLogTransInfo);
        }

        /// <summary>
        /// Network comes first: with the network down, the user gets the no-network toast and never
        /// sees a passcode prompt. Example: with the network up and ShouldPassCode false,
        /// passAction runs at once. With the network up and ShouldPassCode true, it is stored and
        /// the prompt is shown.
        /// </summary>
        private void VerifyNetworkAndPasscodeAuthority(LogTransInfo logTransInfo, SettingPanelAction settingPanelAction, string token, Action passAction)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"SettingPanelAction={settingPanelAction},settingId={token},Start", copyLogTransInfo);


            if (!GetNetworkStatus(token))
            {
                ShowNoNetworkToast(copyLogTransInfo);

                LogInfo($"GetNetworkStatus={false},SettingPanelAction={settingPanelAction},ShowNoNetworkToast,Return", copyLogTransInfo);
                return;
            }

            if (!ShouldPassCode(copyLogTransInfo, token))
            {
                passAction?.Invoke();

                LogInfo($"ShouldPassCode={false},SettingPanelAction={settingPanelAction}, passAction?.Invoke(),Return", copyLogTransInfo);
                return;
            }

            AddVerifyPassCodeAction(token, passAction);

            if (settingPanelAction == SettingPanelAction.SignOut)
            {
                ShowSignoutPasscodeToast(copyLogTransInfo, token);
            }
            else
            {
                ShowPasscodeToast(copyLogTransInfo, token);
            }
            LogInfo("End", copyLogTransInfo);

        }

        #endregion

        #region DICTIONARY

        /// <summary>
        /// At most one pending action is kept per setting id. If one is already stored, the new
        /// passAction is not kept, and the earlier one is what a later success runs. Null actions
        /// are not stored, so a success then runs nothing.
        /// </summary>
        private void AddVerifyPassCodeAction(string token, Action passAction)
        {
            LogInfo($"settingId={token}" + ",Start");

            if (verifyPassCodeActions.ContainsKey(token))
            {
                Log.Instance.Warn($"{KeyWord}" + $",settingId={token}" + ",ContainsKey=false,Return");
                return;
            }
            if (passAction == null)
            {
                Log.Instance.Warn($"{KeyWord}" + $",settingId={token}" + ",passAction=null,Return");
                return;
            }
            verifyPassCodeActions.Add(token, passAction);

            LogInfo($"settingId={token}" + ",End");
        }

        private void RemoveVerifyPassCodeAction(string token)
        {
            LogInfo($"settingId={token}" + ",Start");

            if (!verifyPassCodeActions.ContainsKey(token))
            {
                Log.Instance.Warn($"{KeyWord}" + $",settingId={token}" + ",ContainsKey=false,Return");
                return;
            }
            verifyPassCodeActions.Remove(token);

            LogInfo("End");
        }

        /// <summary>
        /// Runs the stored action for token and then removes it, so a second success for the same
        /// id finds nothing to run.
        /// </summary>
        private void RunVerifyPassCodeAction(string token)
        {
            LogInfo($"settingId={token}" + ",Start");


            if (!verifyPassCodeActions.ContainsKey(token))
            {
                Log.Instance.Warn($"{KeyWord}" + $",settingId={token}" + ",ContainsKey=false,Return");
                return;
            }

            var action = verifyPassCodeActions[token];
            if (action == null)
            {
                Log.Instance.Warn($"{KeyWord}" + $",settingId={token}" + ",action=null,Return");
                return;
            }
            action?.Invoke();

            RemoveVerifyPassCodeAction(token);

            LogInfo("End");
        }
        #endregion


        #region public

        /// <summary>
        /// Entry point for settings panels. Token is the setting id that keys the pending action
        /// and ties the prompt to its result. With VerifyAuthorityMode.None, passAction runs
        /// synchronously here; with the passcode modes, it may run later or never.
        /// </summary>
        public void VerifyAuthorityAndInvoke(LogTransInfo logTransInfo, VerifyAuthorityMode mode, SettingPanelAction settingPanelAction, string token, Action passAction)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"VerifyAuthorityMode={mode},SettingPanelAction={settingPanelAction},settingId={token},Start", copyLogTransInfo);

            // The lock timer is reset on every call, whatever the mode, before any check runs.
            ResetPassCodeLockTimer(token);

            // A mode outside the four cases matches nothing, so passAction is neither run nor
            // stored.
            switch (mode)
            {
                case VerifyAuthorityMode.None:
                    {
                        passAction?.Invoke();

                        break;
                    }
                case VerifyAuthorityMode.Network:
                    {
                        VerifyNetworkAuthority(copyLogTransInfo, token, passAction);

                        break;
                    }
                case VerifyAuthorityMode.Passcode:
                    {
                        VerifyPassCodeAuthority(copyLogTransInfo, settingPanelAction, token, passAction);

                        break;
                    }
                case VerifyAuthorityMode.NetworkAndPasscode:
                    {
                        VerifyNetworkAndPasscodeAuthority(copyLogTransInfo, settingPanelAction, token, passAction);

                        break;
                    }
            }

            LogInfo($"settingId={token}" + ",End", copyLogTransInfo);


        }


        #endregion

        #region Passcode

        /// <summary>
        /// Example: a success for id X clears the prompt, then runs and removes X's stored action.
        /// A failure clears the prompt and discards X's action, so the user must start the action
        /// again.
        /// </summary>
        private void OnPasscodeToastResult(LogTransInfo logTransInfo, bool isSuccess, string token)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"isSuccess={isSuccess},settingId={token},Start", copyLogTransInfo);

            // When a clear callback is set, this nulls _passcodeToast before the action runs, so
            // results arriving afterwards are dropped by onVerfyResult.
            ClearToast(copyLogTransInfo);

            if (isSuccess)
            {
                RunVerifyPassCodeAction(token);
            }
            else
            {
                RemoveVerifyPassCodeAction(token);
            }

            LogInfo("End", copyLogTransInfo);
        }

        private void ShowPasscodeToast(LogTransInfo logTransInfo, string token)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", copyLogTransInfo);


            // Each prompt is a new instance that replaces any previous one in _passcodeToast.
            // Results carrying an older token are then ignored.
            _passcodeToast = new PasscodeToast();
            // The toast gets VerifyPassCode to submit entries and OnPasscodeToastResult to report
            // the outcome. Token ties both back to the pending action.
            _passcodeToast.InitAction(VerifyPassCode, OnPasscodeToastResult, token);
            // The generic prompt passes no message text; the sign-out variant passes one.
            _passcodeToast.SetI18NValues(I18NKeys.TouchPasscodeTitle, null,
                I18NKeys.TouchPasscodeErrorInfo, I18NKeys.ButtonCancel, I18NKeys.TouchSettingsCommonPasscodeButtonContinue);

            ShowToast(copyLogTransInfo, _passcodeToast);

            LogInfo("End", copyLogTransInfo);
        }

        private void ShowSignoutPasscodeToast(LogTransInfo logTransInfo, string token)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo("Start", copyLogTransInfo);

            _passcodeToast = new PasscodeToast();
            _passcodeToast.InitAction(VerifyPassCode, OnPasscodeToastResult, token);
            _passcodeToast.SetI18NValues(I18NKeys.TouchSettingsSignOutPasscodeTitle, I18NKeys.TouchSettingsSignOutPasscodeMessage,
                I18NKeys.TouchPasscodeErrorInfo, I18NKeys.ButtonCancel, I18NKeys.SignOutButtonText);

            ShowToast(copyLogTransInfo, _passcodeToast);

            LogInfo("End", copyLogTransInfo);


        }

        private void ClearToast(LogTransInfo logTransInfo)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", copyLogTransInfo);

            // Without a dismiss callback, the method stops here and leaves _passcodeToast set.
            if (_clearToast == null)
            {
                Log.Instance.Warn(KeyWord + ",_clearToast=null,Return", copyLogTransInfo);
                return;
            }

            _clearToast(copyLogTransInfo);

            if (_passcodeToast != null) _passcodeToast = null;

            LogInfo("End");
        }

        /// <summary>
        /// Parameterless form used as the no-network toast's button callback; it starts its own log
        /// context.
        /// </summary>
        private void ClearToast()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            ClearToast(logTransInfo);
        }

        private void ShowToast(LogTransInfo logTransInfo, RoomsUserControl roomsUserControl)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", copyLogTransInfo);

            if (_showToast == null)
            {
                Log.Instance.Warn(KeyWord + ",_showToast=null,Return", copyLogTransInfo);
                return;
            }

            _showToast(copyLogTransInfo, roomsUserControl);

            LogInfo("End", copyLogTransInfo);
        }

        #endregion

        #region No Network
        /// <summary>
        /// 提示无网络
        /// </summary>
        public void ShowNoNetworkToast(LogTransInfo logTransInfo)
        {
            LogTransInfo copyLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo("Start", copyLogTransInfo);

            // The button callback is ClearToast, so dismissing this message also drops any
            // reference held to a passcode prompt.
            MessageBoxToast noNetworkToast = MessageBoxToast.GetSimpleMessageBoxToast(I18NKeys.TouchSettingsAlertNoNetworkTitle,
                I18NKeys.TouchSettingsAlertNoNetworkMessage, I18NKeys.TouchSettingsAlertNoNetworkButton, ClearToast);

            ShowToast(copyLogTransInfo, noNetworkToast);

            LogInfo("End", copyLogTransInfo);
        }
        #endregion
    }

}
