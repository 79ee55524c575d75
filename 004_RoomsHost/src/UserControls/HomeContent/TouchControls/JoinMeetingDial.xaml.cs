/*
 * Drives a touch dial pad for joining a meeting. Digit buttons and a text box build a numeric
 * meeting ID, or a second pad takes a free-form PMN value, and the join button is enabled from the
 * entered length. Both bound properties write the shared meetingId field, which is the value sent
 * for checking, so whichever property was set last decides it. Joining shows a connecting toast
 * and asks the controller to check the ID. The controller answers through events subscribed in
 * OnInitialize, which lead either to the join call or to an error toast that a one-second timer
 * clears after three ticks.
 */
using DranoNex.ViewModels;
using RoomsHost.Common;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.UIControllers;
using RoomsHost.I18N;
using RoomsHost.UserControls.Toast;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using static DranoNex.ITsHomeControlPanelViewModel;

namespace RoomsHost.UserControls.HomeContent.TouchControls
{
    /// <summary>
    /// Interaction logic for JoinMeetingDial.xaml
    /// </summary>
    public partial class JoinMeetingDial : RoomsUserControl, IComponentConnector
    {
        /// <summary>
        /// Controller that checks and joins meetings; its events decide which toast follows a join
        /// attempt.
        /// </summary>
        private UITouchHomeControlPanelController _tsHomeControlPanelViewModel;
        /// <summary>
        /// Created in OnInitialize on the dispatcher from RoomsDispatcherManager, so its ticks run
        /// on that dispatcher's thread, where the toast panel can be changed.
        /// </summary>
        private DispatcherTimer dispatcherTimeoutHandleTimer;
        /// <summary>
        /// Last digit string the JoinMeetingId setter accepted; it is restored when new input fails
        /// the digit rule, so bad input leaves the previous ID in place.
        /// </summary>
        private string lastValue = string.Empty;
        /// <summary>
        /// Number of timer ticks before an error toast is cleared; with the one-second interval
        /// that is about three seconds.
        /// </summary>
        private readonly int dismissValue = 3;
        /// <summary>
        /// Tick counter for the current error toast; it is set back to zero only when it reaches
        /// dismissValue.
        /// </summary>
        private int nowValue;
        /// <summary>
        /// Value passed to checkMeetingId and joinMeeting; for IDs it holds bare digits, while the
        /// displayed property holds the dashed form.
        /// </summary>
        private string meetingId = string.Empty;
        private Action _cancelButtonClicked;
        /// <summary>
        /// One password panel is created with the control and reused, shown through the container's
        /// body toast area.
        /// </summary>
        private JoinMeetingPassword _joinMeetingPassword = new JoinMeetingPassword();
        /// <summary>
        /// The change callback sends each new string value back through the CLR setter, so values
        /// arriving from bindings also get the digit check and dash formatting; when the setter's
        /// own SetValue triggers it, the dashed text strips to the same digits and the value
        /// settles.
        /// </summary>
        public static readonly DependencyProperty JoinMeetingIdProperty =
            DependencyProperty.Register("JoinMeetingId", typeof(string), typeof(JoinMeetingDial),
                new FrameworkPropertyMetadata(string.Empty,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
                    (s, e) =>
                    {
                        if (s is JoinMeetingDial joinMeetingDial)
                        {
                            if (e.NewValue is string stringE)
                            {
                                joinMeetingDial.JoinMeetingId = stringE;
                            }
                        }
                    }));

        /// <summary>
        /// Same routing as the ID property, but the PMN setter applies no formatting or validation.
        /// </summary>
        public static readonly DependencyProperty JoinMeetingPMNProperty =
            DependencyProperty.Register("JoinMeetingPMN", typeof(string), typeof(JoinMeetingDial),
                new FrameworkPropertyMetadata(string.Empty,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
                    (s, e) =>
                    {
                        if (s is JoinMeetingDial joinMeetingDial)
                        {
                            if (e.NewValue is string stringE)
                            {
                                joinMeetingDial.JoinMeetingPMN = stringE;
                            }
                        }
                    }));

        public JoinMeetingDial(UITouchHomeControlPanelController viewmodel, Action cancelButtonClicked)
        {
            this.InitializeComponent();
            // Makes the XAML bindings resolve against this control's own dependency properties.
            this.DataContext = this;
            DelButton.AddLongPressedEvent(DelNum, 200);
            _tsHomeControlPanelViewModel = viewmodel;
            _cancelButtonClicked = cancelButtonClicked;
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // Every subscription added here has a matching removal in OnClean.
            touchContainerPanel.CancelButtonClicked += this.TouchContainerPanel_CancelButtonClicked;
            //固定时间段处理
            dispatcherTimeoutHandleTimer = new DispatcherTimer(DispatcherPriority.Normal, RoomsDispatcherManager.MainDispatcher.CurrentDispatcher);
            dispatcherTimeoutHandleTimer.Tick += new EventHandler(this.TimeoutHandle);
            // One tick per second; TimeoutHandle counts ticks against dismissValue.
            dispatcherTimeoutHandleTimer.Interval = new TimeSpan(0, 0, 1);
            // The controller reports the outcome of checkMeetingId through these events.
            _tsHomeControlPanelViewModel.ShowCannotJoinMeeting += ShowCannotJoinMeeting;
            _tsHomeControlPanelViewModel.ShowInvalidMeetingId += ShowInvalidMeetingId;
            _tsHomeControlPanelViewModel.ShowValidMeetingId += ShowValidMeetingId;
            _tsHomeControlPanelViewModel.ShowMeetingLocaked += ShowMeetingLocked;
            _tsHomeControlPanelViewModel.ShowNoInternet += ShowNoInternet;
            _joinMeetingPassword.CancelClicked += this.joinMeetingPassword_CancelClicked;
            _joinMeetingPassword.JoinClicked += this.joinMeetingPassword_JoinClicked;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            touchContainerPanel.CancelButtonClicked -= this.TouchContainerPanel_CancelButtonClicked;
            // Stopping the timer keeps a pending toast dismissal from ticking after cleanup.
            dispatcherTimeoutHandleTimer.Stop();
            touchContainerPanel.ClearBodyToast(logTransInfo);
            if (_tsHomeControlPanelViewModel == null)
            {
                return;
            }
            _tsHomeControlPanelViewModel.ShowCannotJoinMeeting -= ShowCannotJoinMeeting;
            _tsHomeControlPanelViewModel.ShowInvalidMeetingId -= ShowInvalidMeetingId;
            _tsHomeControlPanelViewModel.ShowValidMeetingId -= ShowValidMeetingId;
            _tsHomeControlPanelViewModel.ShowMeetingLocaked -= ShowMeetingLocked;
            _tsHomeControlPanelViewModel.ShowNoInternet -= ShowNoInternet;
            _joinMeetingPassword.CancelClicked -= this.joinMeetingPassword_CancelClicked;
            _joinMeetingPassword.JoinClicked -= this.joinMeetingPassword_JoinClicked;
            base.OnClean(logTransInfo);
        }

        public string JoinMeetingId
        {
            get
            {
                return (string)GetValue(JoinMeetingIdProperty);
            }
            set
            {
                // Dashes are display-only, so they are stripped first; for example "123-456-789"
                // becomes "123456789".
                string changeValue = value.Replace("-", "");
                // Zero to nine digits; empty is allowed so clearing the field passes.
                var reg = new Regex("^[0-9]{0,9}$");
                if (!reg.IsMatch(changeValue))
                {
                    // Rejected input, for example a tenth digit or a letter, falls back to the
                    // previous accepted digits.
                    changeValue = lastValue;
                }
                else
                {
                    lastValue = changeValue;
                }
                meetingId = changeValue;
                // The property holds the dashed form for display, while meetingId keeps the bare
                // digits.
                SetValue(JoinMeetingIdProperty, UpdateJoinMeetingId(changeValue));
                UpdateJoinButtonStateById();

            }
        }

        public string JoinMeetingPMN
        {
            get
            {
                return (string)GetValue(JoinMeetingPMNProperty);
            }
            set
            {
                // A PMN is taken as entered, with no digit check or dash formatting.
                meetingId = value;
                SetValue(JoinMeetingPMNProperty, meetingId);
                UpdateJoinButtonStateByPMN();

            }
        }

        public void Show()
        {
            // Returning early keeps the user's current input when Show is called while already
            // visible.
            if (Visibility == Visibility.Visible)
                return;

            Reset();
            Visibility = Visibility.Visible;
        }

        private void Reset()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            EmptyTextbox();
            touchContainerPanel.ClearBodyToast(logTransInfo);
            touchContainerPanel.ResetLocation();
            _joinMeetingPassword.Reset();
            LogInfo($"End", logTransInfo);
        }

        private void EmptyTextbox()
        {
            // Both setters write meetingId, and the PMN one runs last, so meetingId ends empty and
            // the join button disabled.
            JoinMeetingId = string.Empty;
            JoinMeetingPMN = string.Empty;
        }

        private string UpdateJoinMeetingId(string source)
        {
            string target = string.Empty;
            // Dashes go after the third and sixth digits: "12345" becomes "123-45", and "1234567"
            // becomes "123-4567" and then "123-456-7".
            if (source.Length > 3 && source.Length <= 6)
            {
                target = source.Insert(3, "-");
            }
            else if (source.Length > 6 && source.Length <= 9)
            {
                target = source.Insert(3, "-").Insert(7, "-");
            }
            else if (source.Length > 9)
            {
                target = source.Insert(3, "-").Insert(7, "-").Insert(11, "-");
            }
            else
            {
                target = source;
            }
            return target;
        }

        private void DialButton_DeviceClick(object sender, InputDeviceEventArgs e)
        {
            string clickType = string.Empty;
            // Each dial button carries its key name in Tag; a source without a string Tag falls to
            // the default case and is ignored.
            if (e.Source is FrameworkElement ele)
            {
                if (ele.Tag is string str)
                {
                    clickType = str;
                }
            }
            switch (clickType)
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    AddNum(clickType);
                    break;
                case "JoinMeeting":
                    JoinMeeting();
                    break;
                case "Keyboard":
                    // The "Keyboard" button swaps the digit pad for the PMN pad.
                    SwitchMode(false);
                    break;
                default:
                    break;
            }
        }

        private void SwitchMode(bool showKeypad)
        {
            if (showKeypad)
            {
                keyPad.Visibility = Visibility.Visible;
                PmnPad.Visibility = Visibility.Collapsed;
            }
            else
            {
                keyPad.Visibility = Visibility.Collapsed;
                PmnPad.Visibility = Visibility.Visible;
            }
        }

        private void MeetingIdTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter joins only when the button is enabled, so the same length rules apply as
                // for tapping it.
                if (JoinMeetingButton.IsEnabled)
                {
                    LogInfo("Press Enter to JoinMeeting");
                    JoinMeeting();
                }
            }
        }

        private void JoinMeeting()
        {
            LogInfo("Start");
            // The connecting toast stays until a controller event replaces or clears it.
            ShowConnectingToast();
            _tsHomeControlPanelViewModel.checkMeetingId(meetingId);
            LogInfo($"checkMeetingId={meetingId}," + "End");
        }

        private void UpdateJoinButtonStateById()
        {
            // A full ID is nine digits, the most the setter's digit rule accepts.
            if (meetingId.Length >= 9)
            {
                JoinMeetingButton.IsEnabled = true;
            }
            else
            {
                JoinMeetingButton.IsEnabled = false;
            }
        }

        private void UpdateJoinButtonStateByPMN()
        {
            // Any non-empty PMN enables joining.
            if (meetingId.Length >= 1)
            {
                JoinMeetingButton.IsEnabled = true;
            }
            else
            {
                JoinMeetingButton.IsEnabled = false;
            }
        }

        private void AddNum(string num)
        {
            // Once meetingId holds twelve characters, further digits are ignored.
            if (meetingId.Length >= 12)
            {
                return;
            }
            if (!MeetingIdTextBox.IsFocused)
            {
                MeetingIdTextBox.Focus();
            }
            // Inserts at the caret, then steps past the new digit and any dash the reformat placed
            // before it. Example: "123" with the caret at 3, adding "4" gives "123-4"; the caret
            // moves to 4, index 3 is '-', so it ends at 5.
            var index = MeetingIdTextBox.CaretIndex;
            JoinMeetingId = JoinMeetingId.Insert(index, num);
            MeetingIdTextBox.CaretIndex = index + 1;
            if (JoinMeetingId[MeetingIdTextBox.CaretIndex - 1].Equals('-'))
                MeetingIdTextBox.CaretIndex++;
            LogInfo($"JoinMeetingId.Length={JoinMeetingId.Length}");
        }

        private void DelNum()
        {
            if (!MeetingIdTextBox.IsFocused)
            {
                MeetingIdTextBox.Focus();
            }
            // Nothing to delete on an empty ID; the focus step above still runs.
            if (JoinMeetingId.Length < 1)
            {
                return;
            }
            if (MeetingIdTextBox.CaretIndex > 0)
            {
                int nowIndex = MeetingIdTextBox.CaretIndex;
                int step = 1;
                // If the caret sits just after a dash, the dash and the digit before it are
                // removed together. Example: "123-4" with the caret at 4 removes two characters
                // from index 2, leaving "124", with the caret at 2.
                if (JoinMeetingId[nowIndex - 1].Equals('-'))
                {
                    step = 2;
                }
                JoinMeetingId = JoinMeetingId.Remove(MeetingIdTextBox.CaretIndex - step,step);
                MeetingIdTextBox.CaretIndex = nowIndex - step;
                LogInfo($"RemoveCaretIndex,MeetingIdTextBox.CaretIndex={MeetingIdTextBox.CaretIndex},JoinMeetingId.Length={JoinMeetingId.Length}");
            }
        }

        private void ShowConnectingToast()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            WaitingToast bodyWaitingToast = new WaitingToast(I18NKeys.JoinMeetingDialConnecting);
            touchContainerPanel.ShowBodyToast(logTransInfo, bodyWaitingToast);
            LogInfo($"End", logTransInfo);

        }

        private void ShowInvalidMeetingIdToast()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            ErrorToast bodyErrorToast = new ErrorToast(I18NKeys.JoinMeetingInvalidMeetingID);
            touchContainerPanel.ShowBodyToast(logTransInfo, bodyErrorToast);
            // The timer clears this error toast after dismissValue ticks.
            dispatcherTimeoutHandleTimer.Start();
            LogInfo($"End", logTransInfo);
        }

        private void ShowUnknowErrorToast()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            ErrorToast bodyErrorToast = new ErrorToast(I18NKeys.JoinMeetingUnknownError);
            touchContainerPanel.ShowBodyToast(logTransInfo, bodyErrorToast);
            dispatcherTimeoutHandleTimer.Start();
            LogInfo($"End", logTransInfo);
        }

        private void ShowJoinMeetingPassword()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            _joinMeetingPassword.Reset();
            // The password panel takes the body toast slot, replacing any toast shown there.
            touchContainerPanel.ShowBodyToast(logTransInfo, _joinMeetingPassword);
            LogInfo($"End", logTransInfo);
        }



        private void TimeoutHandle(object? sender, EventArgs e)
        {
            // Counts ticks since the timer started; once the threshold is reached, it clears the
            // toast, resets the count and stops the timer.
            nowValue++;
            if (nowValue >= dismissValue)
            {
                LogTransInfo logTransInfo = new LogTransInfo();
                LogInfo($"Start", logTransInfo);
                touchContainerPanel.ClearBodyToast(logTransInfo);
                nowValue = 0;
                dispatcherTimeoutHandleTimer.Stop();
                LogInfo("dispatcherTimeoutHandleTimer.Stop()");
                LogInfo($"End", logTransInfo);
            }
        }

        private void TouchContainerPanel_CancelButtonClicked(object? sender, EventArgs e)
        {
            LogInfo("Start");
            // The owner supplies the cancel action; a null callback is skipped.
            _cancelButtonClicked?.Invoke();
            LogInfo("End");
        }

        private void joinMeetingPassword_JoinClicked(object? sender, string password)
        {
            LogInfo($"Start,password.Length={password.Length}");

            LogInfo("End");
        }

        private void joinMeetingPassword_CancelClicked(object? sender, EventArgs e)
        {
            LogTransInfo transToken = new LogTransInfo();
            LogInfo($"Start", transToken);
            // Cancelling the password prompt removes the panel and tells the controller to leave
            // the meeting.
            touchContainerPanel.ClearBodyToast(transToken);
            _tsHomeControlPanelViewModel.leaveMeeting();

            LogInfo($"End, transToken");
        }

        private void ShowValidMeetingId()
        {
            LogInfo("Start,JoinMeeting=" + meetingId);
            // The check passed, so the same meetingId is now used to join.
            _tsHomeControlPanelViewModel.joinMeeting(meetingId);
            LogInfo("End");
        }

        private void ShowInvalidMeetingId()
        {
            LogInfo("Start");
            ShowInvalidMeetingIdToast();
            LogInfo("End");
        }

        private void ShowCannotJoinMeeting()
        {

            LogInfo("Start");
            ShowUnknowErrorToast();
            LogInfo("End");

        }

        /// <summary>
        /// A locked meeting only clears the connecting toast here; no error toast or timer is
        /// started.
        /// </summary>
        private void ShowMeetingLocked()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            touchContainerPanel.ClearBodyToast(logTransInfo);
            LogInfo($"End", logTransInfo);
        }

        private void ShowNoInternet()
        {
            LogInfo("Start");
            // No connection shows the same generic error toast as a failed join.
            ShowUnknowErrorToast();
            LogInfo("End");
        }

        private void OnMeetingRequirePassword(bool needPassword, bool invalidedPassword)
        {
            LogWarn($"needPassword={needPassword},invalidedPassword={invalidedPassword}");
            // An invalid password takes precedence; it shows the error on the panel already
            // displayed, without resetting it as ShowJoinMeetingPassword does.
            if (invalidedPassword)
            {
                _joinMeetingPassword.SetErrorInfoVisible(true);
            }
            else if (needPassword)
            {
                ShowJoinMeetingPassword();
            }
        }
    }
}
