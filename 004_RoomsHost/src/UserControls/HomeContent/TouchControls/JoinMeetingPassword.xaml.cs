/*
 * Provides a touch panel for entering a meeting password. Each edit of the text box is copied into
 * Password, which enables or disables the join button, and clicks are passed to the host through
 * CancelClicked and JoinClicked. Joining shows a connecting toast. The host then calls
 * SetErrorInfoVisible(true) to clear the toast and input and show the error, or Reset to return
 * the panel to a blank state. Keyboard input is limited to letters, digits and a few editing keys.
 */
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Models;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.HomeContent.TouchControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.Views.Bases;
using System;
using System.Security.Principal;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using WdSize = System.Windows.Size;
using WpPoint = System.Windows.Point;
using WsMessageBoxResult = System.Windows.MessageBoxResult;

namespace RoomsHost.UserControls.HomeContent.TouchControls
{
    /// <summary>
    /// JoinMeetingPassword.xaml 的交互逻辑
    /// </summary>
    public partial class JoinMeetingPassword : RoomsUserControl
    {
        #region Property
        public event EventHandler? CancelClicked;
        /// <summary>
        /// The event argument is the password as typed.
        /// </summary>
        public event EventHandler<string>? JoinClicked;

        /// <summary>
        /// The Binding propert for the meeting encoded password.
        /// </summary>
        public string Password { get; private set; } = string.Empty;
        #endregion

        #region LifeCycleMethods
        public JoinMeetingPassword()
        {
            InitializeComponent();
            // Bindings in the XAML, such as Password, resolve against this control itself.
            DataContext = this;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            PasswordBoxFocus();
        }

        private void PasswordBoxFocus() 
        {
            passwordBox.Focus(); 
            // The string is only a label that names the caller.
            VirtualKeyboardHelper.ShowVirtualKeyboard(nameof(JoinMeetingPassword) + ".Loaded");
        }
        #endregion

        #region Private Methods

        private void UpdateJoinButtonState()
        {
            // Joining needs at least one character; for example, "a" enables the button and an
            // empty box disables it.
            if (Password.Length > 0)
            {
                this.JoinButton.IsEnabled = true;
            }
            else
            {
                this.JoinButton.IsEnabled = false;
            }
        }
        #endregion

        #region Event Handlers
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.CancelClicked?.Invoke(this, null);
        }

        private void JoinButton_Click(object sender, RoutedEventArgs e)
        {
            //显示连接中
            ShowConnectingToast();

            //加入
            this.JoinClicked?.Invoke(this, Password);
        }

        /// <summary>
        /// 设置密码错误提示可见性;
        /// </summary>
        /// <param name="isVisible"></param>
        public void SetErrorInfoVisible(bool isVisible)
        {
            if (isVisible)
            {
                ClearToast();
                // The input must be cleared before the error is shown. Clearing a non-empty box
                // raises passwordBox_PasswordChanged, which calls SetErrorInfoVisible(false), so
                // doing it later would hide the error straight away.
                ResetPassword();
                errorInfo.Visibility = Visibility.Visible;
                PasswordBoxFocus();
            }
            else
            {
                errorInfo.Visibility = Visibility.Collapsed;
            }
        }

        public void Reset() 
        {
            // Clearing the text also runs the change handler, which updates Password and disables
            // the join button.
            passwordBox.Text = string.Empty;
            passwordBox.Tag = "Empty";
            ClearToast();
            SetErrorInfoVisible(false);
        }

        private void ResetPassword() 
        {
            passwordBox.Text = string.Empty;
            passwordBox.Tag = "Empty";
        }

        private void passwordBox_PasswordChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit also hides a previous error message.
            Password = passwordBox.Text;
            if (string.IsNullOrEmpty(Password))
            {
                passwordBox.Tag = "Empty";
            }
            else
            {
                passwordBox.Tag = "Password";
            }
            UpdateJoinButtonState();
            SetErrorInfoVisible(false);
        }

        private void passwordBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The nested range checks rely on D0–D9, NumPad0–NumPad9 and A–Z being contiguous in
            // the Key enum. A key passes if it falls in one of these ranges or is one of the
            // listed editing keys; every other key is swallowed.
            if(e.Key < Key.D0 || e.Key > Key.D9)
            {
                if(e.Key < Key.NumPad0 || e.Key > Key.NumPad9)
                {
                    if(e.Key < Key.A  || e.Key > Key.Z)
                    {
                        if(e.Key != Key.Delete && e.Key != Key.Enter && e.Key != Key.Back && e.Key != Key.Tab && e.Key != Key.Right && e.Key != Key.Left)
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }
            }

            // Shift with a top-row digit would type a symbol, so it is blocked even though the
            // digit key itself passed the filter.
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
            {
                e.Handled = true;
                return;
            }

            // Enter joins only while the button is enabled, which means the password is not empty.
            if (e.Key == Key.Enter && JoinButton.IsEnabled)
            {
                Log.Instance.Info("Press Enter to JoinMeeting");
                JoinButton_Click(this, null);
            }
        }
        private void ShowConnectingToast()
        {
            var waitingToast = new Toast.WaitingToast(I18NKeys.JoinMeetingDialConnecting);
            // Each join attempt adds another toast; ClearToast removes them all at once.
            toastGrid.Children.Add(waitingToast);
        }

        public void ClearToast() 
        {
            toastGrid.Children.Clear();
        }

        #endregion
    }
}
