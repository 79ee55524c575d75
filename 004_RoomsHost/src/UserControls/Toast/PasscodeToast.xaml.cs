/*
 * Asks for a passcode through passcodePanel and reports the outcome through the two callbacks set
 * by InitAction, each given the stored Token. OnInitialize resets the panel and subscribes to its
 * DialogResult event; OnClean cleans the panel and unsubscribes. On OK, the entered password goes
 * to VerifyPassCode. The outcome of verification arrives through PassCodeVerfyResult, which either
 * reports success through ResultAction or shows the panel's error. On cancel, ResultAction
 * receives false at once.
 */
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.Passcode;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System;
using System.Windows;

namespace RoomsHost.UserControls.Toast
{
    /// <summary>
    /// PasscodeToast.xaml 的交互逻辑
    /// </summary>
    public partial class PasscodeToast : RoomsUserControl
    {
        public PasscodeToast()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 验证通过回调，结果通过PassCodeVerfyResult返回
        /// </summary>
        public Action<LogTransInfo, string, string>? VerifyPassCode { get; private set; }
        /// <summary>
        /// Stored by InitAction and passed back unchanged in every callback.
        /// </summary>
        public string? Token { get; private set; }

        /// <summary>
        /// 窗口关闭回调通知，UI调用
        /// </summary>
        public Action<LogTransInfo, bool, string>? ResultAction { get; private set; }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            Reset();
            passcodePanel.ClearBackgroundGridBgColor();
            // Paired with the removal in OnClean, so each initialize and clean cycle adds one
            // handler and then removes it.
            passcodePanel.DialogResult += OnDialogResult;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            passcodePanel.Clean();
            passcodePanel.DialogResult -= OnDialogResult;
            base.OnClean(logTransInfo);
        }

        private void OnDialogResult(object sender, TransEntity<bool> e)
        {
            LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
            bool isOk = e.Data;
            Log.Instance.Info($"{KeyWord},isOk={isOk},Start", logTransInfo);
            // OK does not report success yet: it only hands the password on, and ResultAction
            // receives true later from PassCodeVerfyResult.
            if (isOk)
            {
                // Token is null until InitAction runs; the null-forgiving operator only silences
                // the compiler warning, so a null token would reach the callback.
                VerifyPassCode?.Invoke(logTransInfo, passcodePanel.Password, Token!);
            }
            else
            {
                ResultAction?.Invoke(logTransInfo, false, Token!);
            }

            Log.Instance.Info($"{KeyWord},isOk={isOk},End", logTransInfo);
        }

        public void InitAction(Action<LogTransInfo, string, string> verifyPassCode, Action<LogTransInfo, bool, string> resultAction, string token)
        {
            VerifyPassCode = verifyPassCode;
            ResultAction = resultAction;
            Token = token;
        }

        public void Reset()
        {
            passcodePanel.Reset();
        }


        /// <summary>
        /// On failure, no callback runs and the panel only shows its error. The token argument is
        /// used only for logging; the callback receives the stored Token instead.
        /// </summary>
        public void PassCodeVerfyResult(LogTransInfo logTransInfo, bool isSuccess, string token)
        {
            LogTransInfo parentLogTransInfo = new LogTransInfo(logTransInfo);
            Log.Instance.Info($"{KeyWord},isSuccess={isSuccess},token={token},Start", parentLogTransInfo);
            if (isSuccess)
            {
                ResultAction?.Invoke(parentLogTransInfo, true, Token!);
            }
            else
            {
                passcodePanel.ShowError();
            }

            Log.Instance.Info($"{KeyWord},End", parentLogTransInfo);
        }


        public void SetI18NValues(I18NKeys title,
                                            I18NKeys? message,
                                            I18NKeys error,
                                            I18NKeys buttonCancel,
                                            I18NKeys buttonOk)
        {
            passcodePanel.SetI18NValues(title, message, error, buttonCancel, buttonOk);
        }

        /// <summary>
        /// Focus is set on Loaded because an element cannot take keyboard focus before it is part
        /// of the visual tree.
        /// </summary>
        private void RoomsUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            passcodePanel.FocusPasswordBox();
        }
    }
}
