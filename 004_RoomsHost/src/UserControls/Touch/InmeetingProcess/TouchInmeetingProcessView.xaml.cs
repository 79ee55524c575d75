/*
 * Drives the touch screen shown while joining a meeting, either before the host arrives or in a
 * waiting room. The control is its own DataContext and raises PropertyChanged for the page text,
 * meeting info popup, meeting ID, name and invite link; PageText and PMN are built from
 * localization each time they are read, so a culture change only has to re-raise them. Typed
 * characters are filtered on key down, and a non-empty password enables join, which shows a
 * connecting toast and sends the password out through JoinClicked. Callers report a rejected
 * password through SetErrorInfoVisible(true). OnInitialize attaches the width and culture handlers
 * and OnClean removes them.
 */
using RoomsHost.Common.Managers;
using RoomsHost.I18N;
using RoomsHost.UserControls.Dialog;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.Views.Bases;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using RoomsHost.UserControls.Toast;

namespace RoomsHost.UserControls.Touch.InmeetingProcess
{
    /// <summary>
    /// TouchInmeetingProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class TouchInmeetingProcessView : RoomsUserControl, INotifyPropertyChanged
    {
        public event EventHandler<string> JoinClicked;
        public event EventHandler LeaveClicked;
        public event EventHandler MeetingInfoClicked;
        public event EventHandler DeniedAlertClicked;
        /// <summary>
        /// Raised only through the private OnPropertyChanged helper, which fills in the calling
        /// property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        // 操作类型 入会前、等候室、空值
        public InmeetingProcessType ProcessType
        {
            get { return processType; }
            set
            {
                processType = value;
                OnPropertyChanged();
            }
        }

        // 拒绝访问弹窗
        private IMessageDialog deniedAlertDialog = null;

        // 入会信息popup显隐
        private bool isShowMeetingInfo = false;
        public bool IsShowMeetingInfo
        {
            get { return isShowMeetingInfo; }
            set
            {
                // The setter raises PropertyChanged even when the value is unchanged, which the
                // culture handler relies on to refresh the popup.
                isShowMeetingInfo = value;
                OnPropertyChanged();
            }
        }

        // 会议ID
        private string meetingId = string.Empty;
        public string MeetingId
        {
            get { return meetingId; }
            set
            {
                meetingId = value;
                OnPropertyChanged();
            }
        }

        // 会议名称
        private string meetingName = string.Empty;
        public string MeetingName
        {
            get { return meetingName; }
            set
            {
                meetingName = value;
                OnPropertyChanged();
            }
        }

        // 启动邀请链接
        private string pmn = string.Empty;
        public string PMN
        {
            // The localized title is prepended on every read, e.g. pmn "abc" gives title + "abc";
            // with an empty pmn only the title remains, but IsShowPmn is then false.
            get { return I18NKeys.TouchInmeetingProcessJoinBeforeHostPMNTitleText.GetLocalizationString() + pmn; }
            set
            {
                pmn = value;
                // IsShowPmn is updated before PMN's own notification, so the visibility flag has
                // already changed when bindings re-read PMN.
                IsShowPmn = !string.IsNullOrEmpty(value);
                OnPropertyChanged();
            }
        }

        // 页面文案
        private I18NKeys? pageText = null;
        /// <summary>
        /// Empty until SetProcessType has stored a key for a join-before-host or waiting-room type.
        /// </summary>
        public string PageText =>
            pageText != null ? ((I18NKeys)pageText).GetLocalizationString() : string.Empty;

        // 操作类型
        private InmeetingProcessType processType = InmeetingProcessType.NONE;

        // 密码栏是否显示启动邀请链接
        private bool isShowPmn = false;
        public bool IsShowPmn
        {
            get { return isShowPmn; }
            set
            {
                isShowPmn = value;
                OnPropertyChanged();
            }
        }

        //ContextMenu原始排列顺序
        bool lastMenuDropAlignment;

        // 密码
        public string Password { get; private set; } = string.Empty;

        public TouchInmeetingProcessView()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            DataContext = this;
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // DependencyPropertyDescriptor.AddValueChanged keeps a strong reference to the
            // handler, so OnClean must remove the same handler from the same element.
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualWidthProperty, typeof(StackPanel))
                .AddValueChanged(meetingInfoContent, this.meetingInfoTextArea_ActualWidthChanged);

            I18NManager.Culture.CultureChanged += Culture_CultureChanged;
        }

        private void Culture_CultureChanged(object sender, System.Globalization.CultureInfo e)
        {
            // Both properties are computed from localization on read, so raising change
            // notifications makes bindings fetch the new language's text.
            OnPropertyChanged(nameof(PageText));
            OnPropertyChanged(nameof(PMN));
            // 重刷入会信息popup
            IsShowMeetingInfo = false;
            // Turning the flag off and on makes the popup re-lay out with the new text; it is left
            // shown afterwards whatever its earlier state.
            IsShowMeetingInfo = true;
        }

        private void EmptyArea_Click(object sender, RoutedEventArgs e)
        {
            this.IsShowMeetingInfo = false;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualWidthProperty, typeof(StackPanel))
                .RemoveValueChanged(this.meetingInfoContent, this.meetingInfoTextArea_ActualWidthChanged);

            I18NManager.Culture.CultureChanged -= Culture_CultureChanged;

            // An alert that is still open is closed as part of cleanup so it does not outlive the
            // view.
            CloseDeniedAlert();

            base.OnClean(logTransInfo);
        }

        private void passwordBox_PasswordChanged(object sender, TextChangedEventArgs e)
        {
            Password = passwordBox.Text;

            // 为了能够正确的显示PlaceHolder
            if (string.IsNullOrEmpty(Password))
            {
                passwordBox.Tag = "Empty";
            }
            else
            {
                passwordBox.Tag = "Password";
            }

            // Any edit enables or disables join and hides a previous wrong-password message.
            UpdateJoinButtonState();
            SetErrorInfoVisible(false);
        }

        private void UpdateJoinButtonState()
        {
            if (Password.Length > 0)
            {
                joinButton.IsEnabled = true;
            }
            else
            {
                joinButton.IsEnabled = false;
            }
        }

        public void SetErrorInfoVisible(bool isVisible)
        {
            if (isVisible)
            {
                // Order: clear the connecting toast, wipe the password, then show the message. If
                // clearing the text raises the text change handler, that handler collapses
                // errorInfo, so the message has to be shown after the reset.
                ClearToast();
                ResetPassword();
                errorInfo.Visibility = Visibility.Visible;
                // Focus returns to the empty box and the virtual keyboard opens so the user can
                // type again right away.
                PasswordBoxFocus();
            }
            else
            {
                errorInfo.Visibility = Visibility.Collapsed;
            }
        }

        private void ResetPassword()
        {
            passwordBox.Text = string.Empty;
            passwordBox.Tag = "Empty";
            // Password is also set directly because the text change handler does not run when the
            // box was already empty.
            Password = string.Empty;
            UpdateJoinButtonState();
        }

        private void PasswordBoxFocus()
        {
            passwordBox.Focus();
            VirtualKeyboardHelper.ShowVirtualKeyboard("JoinMeetingPassword.Loaded");
        }

        private void ShowConnectingToast()
        {
            // The toast stays in toastGrid until ClearToast runs, through
            // SetErrorInfoVisible(true), Reset or SetProcessType.
            var toast = new WaitingToast(I18NKeys.JoinMeetingDialConnecting);
            toastGrid.Children.Add(toast);
        }

        public void ClearToast()
        {
            toastGrid.Children.Clear();
        }

        private void passwordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Normal数字键（0-9）
            // Tips：Alt，Shift，Ctrl，LeftWin，RightWin，Capital等按键会引起此事件。这里现在屏蔽掉了
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) ||
                (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
                (e.Key >= Key.A && e.Key <= Key.Z) ||
                e.Key == Key.Delete || e.Key == Key.Enter || e.Key == Key.Back ||
                e.Key == Key.Tab || e.Key == Key.Right || e.Key == Key.Left)
            {
                // Do Nothing
            }
            else
            {
                // Any key outside the allowed set is swallowed before it reaches the box, e.g.
                // Key.OemMinus or Space.
                e.Handled = true;
            }

            // 屏蔽'* # 0-9' + shift key
            if (e.Key >= Key.D0 && e.Key <= Key.D9)
            {
                // Shift plus a top-row digit would produce a symbol rather than a digit, so it is
                // swallowed as well; numpad digits are not checked here.
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                {
                    e.Handled = true;
                }
            }

            // 响应回车加入会议
            if (e.Key == Key.Enter && joinButton.IsEnabled)
            {
                Log.Instance.Info("Press Enter to JoinMeeting");
                // joinButton_Click does not read its event args, so passing null is acceptable
                // there.
                joinButton_Click(this, null);
            }
        }

        private void joinButton_Click(object sender, RoutedEventArgs e)
        {
            // The toast is added before the event is raised, so it is visible while subscribers
            // handle the join.
            ShowConnectingToast();
            if (JoinClicked != null)
            {
                JoinClicked(this, Password);
            }
        }

        private void leaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (LeaveClicked != null)
            {
                LeaveClicked(this, EventArgs.Empty);
            }
            // Marking the event handled stops it from bubbling to parent elements.
            e.Handled = true;
        }

        public void Reset()
        {
            // Password and the join button state follow from the text change handler, which runs
            // when the text actually changes.
            passwordBox.Text = string.Empty;
            passwordBox.Tag = "Empty";
            ClearToast();
            SetErrorInfoVisible(false);
        }

        public void SetProcessType(InmeetingProcessType processType)
        {
            // A type other than the two listed keeps the previous pageText, so PageText stays
            // whatever it was.
            ClearToast();

            switch (processType)
            {
                case InmeetingProcessType.JOINBEFOREHOST:
                    pageText = I18NKeys.TouchInmeetingProcessJoinBeforeHostText;
                    break;
                case InmeetingProcessType.WAITINGROOM:
                    pageText = I18NKeys.TouchInmeetingProcessWaitingRoomText;
                    break;
            }
            OnPropertyChanged(nameof(PageText));
            ProcessType = processType;
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void MeetingInfo_TouchUp()
        {

            // The popup toggles only when something is subscribed to MeetingInfoClicked.
            if (MeetingInfoClicked != null)
            {
                MeetingInfoClicked(this, EventArgs.Empty);

                // 显示会议信息
                IsShowMeetingInfo = !IsShowMeetingInfo;
            }
        }

        private void RoomsUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the join-before-host screen, which takes a password, is reset and focused on
            // load.
            if (ProcessType == InmeetingProcessType.JOINBEFOREHOST)
            {
                Reset();
                // 先Reset，不然passwordBox的Focus是没有效果的
                PasswordBoxFocus();
            }
        }

        public void ShowDeniedAlert()
        {
            // Prevents a second alert while one is open. The field stays non-null until ShowDialog
            // returns, and that open alert is the one CloseDeniedAlert can close.
            if (deniedAlertDialog == null)
            {
                deniedAlertDialog = DialogUtil.GetSimpleDialog(
                    I18NKeys.TouchInmeetingProcessWRDeniedAlertTitle.GetLocalizationString(),
                    I18NKeys.TouchInmeetingProcessWRDeniedAlertText.GetLocalizationString(),
                    delegate
                    {
                        // Ok clicked
                        if (DeniedAlertClicked != null)
                        {
                            DeniedAlertClicked(this, EventArgs.Empty);
                        }
                    });
                deniedAlertDialog.ShowDialog();
                deniedAlertDialog = null;
            }
        }

        public void CloseDeniedAlert()
        {
            if (deniedAlertDialog != null)
            {
                deniedAlertDialog.Close();
                deniedAlertDialog = null;
            }
        }

        private void meetingInfoTextArea_ActualWidthChanged(object sender, EventArgs e)
        {
            Log.Instance.Info($"[TouchInmeetingProcessView] infoAreaActualWidthChanged, info width:{meetingInfoContent.ActualWidth}, icon width:{meetingInfoIcon.ActualWidth}");

            // Centers the info content under the icon, e.g. content 200 and icon 40 give -100 + 20
            // = -80; the arrow is centered on the icon, e.g. icon 40 and arrow 16 give 20 - 8 =
            // 12.
            meetingInfoPopup.HorizontalOffset = -this.meetingInfoContent.ActualWidth / 2 + this.meetingInfoIcon.ActualWidth / 2;
            meetingInfoArrowPopup.HorizontalOffset = this.meetingInfoIcon.ActualWidth / 2 - this.meetingInfoArrowImage.ActualWidth / 2;
        }

        private void meetingInfoIcon_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Info($"[TouchInmeetingProcessView] meetingInfoIcon_Click");
            MeetingInfo_TouchUp();
        }

        private void JAHAndWRPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Log.Instance.Info($"[TouchInmeetingProcessView] JAHAndWRPanel_MouseLeftButtonUp");
            this.IsShowMeetingInfo = false;
        }

        // 可以理解为PreviewTouchUp事件，因为TouchButton里会把PreviewTouchUp的事件Handled，所以只能用TouchUp
        private void JAHAndWRPanel_TouchUp(object sender, TouchEventArgs e)
        {
            Log.Instance.Info($"[TouchInmeetingProcessView] JAHAndWRPanel_TouchUp");
        }

        public void SetPopupAlignment()
        {
            // The saved value is what ResetPopupAlignment later restores; when it is true, the
            // alignment is forced to false while this view is used.
            lastMenuDropAlignment = SystemParameters.MenuDropAlignment;
            if (lastMenuDropAlignment == true)
            {
                SetPopupAlignment(false);
            }
        }

        public void ResetPopupAlignment()
        {
            // Writes back only when the current setting differs from the saved one; if
            // SetPopupAlignment was never called, the saved value is the default false.
            if (lastMenuDropAlignment != SystemParameters.MenuDropAlignment)
            {
                SetPopupAlignment(lastMenuDropAlignment);
            }
        }

        private void SetPopupAlignment(bool val)
        {
            Log.Instance.Info($"[TouchInmeetingProcessView] SetPopupAlignment, val={val}");

            // This sets a private static field of SystemParameters through reflection, so the
            // change applies to the whole process. If the field is not found, nothing changes.
            var property = typeof(SystemParameters).GetField("_menuDropAlignment", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (property != null)
            {
                property.SetValue(null, val);
            }
        }
    }
}
