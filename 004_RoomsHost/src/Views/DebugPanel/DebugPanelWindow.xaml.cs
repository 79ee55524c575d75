/*
 * Code-behind for a debug window that turns clicks on its controls into calls on
 * DebugPanelViewModel and keeps a timestamped activity log in its own text box. The constructor
 * wires window events and registers class-level handlers that record button clicks, checkbox
 * checks and combo box selections as they bubble up to the window. The individual click handlers,
 * most of them one line, forward to view-model methods, some passing a text box value or a parsed
 * integer. OnInitialize hands the view model the local LogInfo method so its messages land in the
 * same log, and the Show override prepares the panel before it appears. A fast-config editor
 * checks that its text is JSON before saving it, and a command console sends upper-cased commands
 * to the view model, with a reset command sent on close in production.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using RoomsHost.ViewModels.DebugPanel;
using RoomsHost.Utils.Logger;
using Logger = RoomsHost.Utils.Logger;
using RoomsHost.Utils;
using RoomsHost.Utils.AutomationTester;
using RoomsHost.Service;
using RoomsHost.UserControls.DebugPanel;
using RoomsHost.Views.Bases;
using RoomsHost.Common.Helpers;

using System.Linq;
using System.Text;
using System.Text.Json;
using DranoNex;

namespace RoomsHost.Views.DebugPanel
{
    /// <summary>
    /// Interaction logic for DebugPanelWindow.xaml
    /// </summary>
    public partial class DebugPanelWindow : RoomsWindowLifecycle<DebugPanelViewModel>
    {
        public DebugPanelWindow()
        {
            // One token serves the start and end entries and is captured by the Loaded handler
            // below, so all three calls use the same LogTransInfo.
            Logger.LogTransInfo transToken = new();
            LogInfo("Start", transToken);
            // Named XAML elements such as tbxWhiteboardUrl and sensitiveLogControl exist only
            // after this call, and the Loaded handler relies on them.
            InitializeComponent();
            this.Name = "DebugPanel";
            AutoClean = false;
            AllowClose = true;
            // Keeps the window from being dragged past the left or top edge; see
            // DebugPanelWindow_LocationChanged.
            this.LocationChanged += DebugPanelWindow_LocationChanged;
            this.Loaded += (oo, ee) =>
            {
                if (this.ViewModel is not null)
                {
                    // The debug console follows IsProduction: visible when it is true, collapsed
                    // otherwise.
                    this.ViewModel.DebugConsoleVisibility = this.ViewModel.IsProduction ? Visibility.Visible : Visibility.Collapsed;
                }
                // Pre-fills the box that NavigateUrl_Click passes to the view model, so the user
                // can edit the address before navigating.
                tbxWhiteboardUrl.Text = "https://board.example/whiteboard/?id=foo&participantId=foo&isEmbedded=true&formFactor=rooms&server=media.example&requestToken=true";
                // The returned task is not awaited, so the Loaded handler finishes without waiting
                // for the sensitive-log content to be set.
                this.sensitiveLogControl.SetContentAsync(transToken, new SensitiveLogEnabledControl());
            };
            this.IsVisibleChanged += DebugPanelWindow_IsVisibleChanged;
            // Handlers added on the window receive these routed events from any child control as
            // they bubble up; because handledEventsToo is not passed, events a child already
            // marked handled are skipped. CheckedEvent is raised only on checking, so unchecking a
            // box is never logged.
            this.AddHandler(Button.ClickEvent, new RoutedEventHandler(DebugPanelEvent));
            this.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(DebugPanelEvent));
            this.AddHandler(ComboBox.SelectionChangedEvent, new RoutedEventHandler(DebugPanelEvent));
            LogInfo("End", transToken);
        }

        /// <summary>
        /// Reloads media settings each time the panel becomes visible; hiding does nothing, because
        /// only a true NewValue passes the check.
        /// </summary>
        private void DebugPanelWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool visible && visible)
            {
                ViewModel?.ReloadMediaSetting();
            }
        }

        /// <summary>
        /// Writes one line to the application log and one to the panel's text box, with text chosen
        /// by the control type of e.Source. For example, a button whose content is Join gives
        /// "Button(Join) Clicked". Sources of any other type are ignored.
        /// </summary>
        private void DebugPanelEvent(object sender, RoutedEventArgs e)
        {
            if (e is null)
            {
                return;
            }
            if (e.Source is Button btn)
            {
                Log.Instance.Info($"[{nameof(DebugPanelWindow)}],Button({btn.Content}) Clicked");
                LogInfo($"Button({btn.Content}) Clicked");
            }
            else if (e.Source is CheckBox cb)
            {
                Log.Instance.Info($"[{nameof(DebugPanelWindow)}],CheckBox({cb.Content}).IsChecked={cb.IsChecked}");
                LogInfo($"CheckBox({cb.Content}).IsChecked={cb.IsChecked}");
            }
            else if (e.Source is ComboBox cc)
            {
                // Combo boxes are identified by Name rather than Content; an empty selection
                // interpolates as nothing after the equals sign.
                Log.Instance.Info($"[{nameof(DebugPanelWindow)}],ComboBox({cc.Name}).SelectedItem={cc.SelectedItem}");
                LogInfo($"ComboBox({cc.Name}).SelectedItem={cc.SelectedItem}");
            }
        }

        /// <summary>
        /// After the base setup, routes view-model log messages into the panel's text box through
        /// LogInfoAction and binds the ultrasonic controls to the shared service instead of the
        /// panel's view model.
        /// </summary>
        protected override void OnInitialize(Logger.LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            ViewModel.LogInfoAction = LogInfo;
            UltrasonicGroup.DataContext = ServiceCenter.UltrasonicService;
        }

        /// <summary>
        /// Appends the local timestamp, two spaces, the message and a newline, then scrolls to the
        /// end so the newest entry stays in view.
        /// </summary>
        private void LogInfo(string msg)
        {
            string strLog;
            strLog = DateTimeUtil.GetNowShortLocalTimeStamp() + "  " + msg + "\n";
            logTextBox.Text = logTextBox.Text + strLog;
            logTextBox.ScrollToEnd();
        }

        /// <summary>
        /// Clamps the position at zero on each move; for example, dragging to Left -40 snaps it
        /// back to 0. The right and bottom edges are not limited. Setting Left or Top raises
        /// LocationChanged again, which then finds both values in range and changes nothing.
        /// </summary>
        private void DebugPanelWindow_LocationChanged(object sender, EventArgs e)
        {
            if (this.Left < 0.0)
            {
                this.Left = 0;
            }
            if (this.Top < 0.0)
            {
                this.Top = 0;
            }
        }

        private void ShowBannerMapButton_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog below blocks until this window closes, and Owner keeps it above the
            // panel.
            Window bannerMapButtonMap = new BannerListInfoWindow()
            {
                Owner = this
            };
            bannerMapButtonMap.ShowDialog();
        }

        private void ShowMessageBoxMapButton_Click(object sender, RoutedEventArgs e)
        {
            Window messageBoxMapButtonMap = new MessageBoxInfoWindow
            {
                Owner = this
            };
            messageBoxMapButtonMap.ShowDialog();
        }

        private void ShowAutomationTester_Click(object sender, RoutedEventArgs e)
        {
            // Uses Show rather than ShowDialog, so the tester stays open while the panel remains
            // usable.
            Window autoTester = new AutomationTesterWindow()
            {
                Owner = this
            };
            autoTester.Show();
        }

        /// <summary>
        /// Maps the selected position straight to ESharingPriority, so the item order must match
        /// the enum's numeric order. With no selection, SelectedIndex is -1 and that value is cast
        /// as well.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox cAudioGroupSetting)
            {
                RoomsApplication.Instance.SetSharingPriority((ESharingPriority)cAudioGroupSetting.SelectedIndex);
            }
        }

        /// <summary>
        /// Hides the editor without saving. SaveFastConfig_Click also calls it, with a null event
        /// argument, after a save is acknowledged.
        /// </summary>
        private void CloseFastConfig_Click(object sender, RoutedEventArgs e)
        {
            fastConfigPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Saves the editor text only if it parses as JSON. The text is deserialized and serialized
        /// again, which rejects malformed input and rewrites valid input compactly; for example,
        /// the ShowFastConfig template becomes one line starting {"DimTime":100,. Empty text skips
        /// parsing and saves an empty string, as ClearFastConfig_Click does.
        /// </summary>
        private void SaveFastConfig_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel is not null)
            {
                string jsonText = "";
                if (!string.IsNullOrEmpty(fastConfigText.Text))
                {
                    try
                    {
                        // Deserializing to object yields a JsonElement, so any valid JSON value is
                        // accepted, not only an object.
                        var dic = JsonSerializer.Deserialize<object>(fastConfigText.Text);
                        jsonText = JsonSerializer.Serialize(dic);
                    }
                    catch (Exception ex)
                    {
                        // On a parse error, logs the full exception, shows a short message and
                        // returns before anything is saved.
                        Log.Instance.Error($"[Fast config] Error: {ex.ToString()}");
                        MessageBox.Show("Error, check detail in log");
                        return;
                    }
                }
                this.ViewModel!.SaveFastConfig(jsonText);
                // Shows the saved JSON under the title Success, and closes the editor when the box
                // returns OK.
                if (MessageBox.Show(jsonText, "Success") == MessageBoxResult.OK)
                {
                    CloseFastConfig_Click(sender, e: null);
                }
            }
        }

        /// <summary>
        /// Reads the integer after the colon in text. It returns null when either argument is
        /// empty, when key does not occur in text, when the text does not split at colons into
        /// exactly two non-empty parts, or when the second part is not a whole number. For example,
        /// ' "DimTime": 100,' with key DimTime splits into ' "DimTime"' and ' 100,', and trimming
        /// spaces and commas leaves 100.
        /// </summary>
        private int? GetValue(string text, string key)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(key))
            {
                return null;
            }
            if (!text.Contains(key)) return null;

            var keyValue = text.Split(':', StringSplitOptions.RemoveEmptyEntries);
            if (keyValue.Length != 2) return null;

            if (int.TryParse(keyValue[1].Trim(' ', ','), out int value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Opens the editor pre-filled with a JSON template of eight settings. The text is rebuilt
        /// on every click, so earlier edits are replaced.
        /// </summary>
        private void ShowFastConfig_Click(object sender, RoutedEventArgs e)
        {
            fastConfigPanel.Visibility = Visibility.Visible;
            fastConfigText.Text = "";

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("{");
            stringBuilder.AppendLine(" \"DimTime\": 100,");
            stringBuilder.AppendLine(" \"PubnubRenewTime\": 900,");
            stringBuilder.AppendLine(" \"QosClientInfoReportInternal\": 5,");
            stringBuilder.AppendLine(" \"QosUtilizationReportInternal\": 5,");
            stringBuilder.AppendLine(" \"RoomsStatusReportInternal\": 5,");
            stringBuilder.AppendLine(" \"ScheduleMeetingNotifyTime\": 120,");
            stringBuilder.AppendLine(" \"PresentationTimeout\": 10,");
            // The last entry has no trailing comma, so the template parses in
            // SaveFastConfig_Click.
            stringBuilder.AppendLine(" \"is_wsg_subscribe_on\": false");
            stringBuilder.Append("}");
            fastConfigText.Text = stringBuilder.ToString();
        }

        private void ClearFastConfig_Click(object sender, RoutedEventArgs e)
        {
            // Saves an empty string, the same value an empty editor saves, and then shows Success.
            this.ViewModel?.SaveFastConfig("");
            MessageBox.Show("Success");
        }

        /// <summary>
        /// These one-line handlers forward to the view model and do nothing while ViewModel is
        /// null. Those that pass a value read it unchecked from the named text box.
        /// </summary>
        private void RefreshVoiceInputDevice_Click(object sender, RoutedEventArgs e) => ViewModel?.RefreshVoiceInputDevice();
        private void StartVoiceInput_Click(object sender, RoutedEventArgs e) => ViewModel?.StartVoiceInputValidation();
        private void StopVoiceInput_Click(object sender, RoutedEventArgs e) => ViewModel?.StopVoiceInputValidation();
        private void ClearVoiceInputTranscript_Click(object sender, RoutedEventArgs e) => ViewModel?.ClearVoiceInputTranscript();
        private void StartLocalBasicDiagnosis_Click(object sender, RoutedEventArgs e) => ViewModel?.StartLocalBasicDiagnosis();
        private void StartFullDiagnosis_Click(object sender, RoutedEventArgs e) => ViewModel?.StartFullDiagnosis();
        private void CancelDiagnosis_Click(object sender, RoutedEventArgs e) => ViewModel?.CancelDiagnosis();
        private void SendFeedbackOK_Click(object sender, RoutedEventArgs e) => ViewModel?.SendFeedbackOK();
        private void SendFeedbackCancel_Click(object sender, RoutedEventArgs e) => ViewModel?.SendFeedbackCancel();
        private void AudioOff_Click(object sender, RoutedEventArgs e) => ViewModel?.AudioOff();
        private void AudioOn_Click(object sender, RoutedEventArgs e) => ViewModel?.AudioOn();
        private void Awake_Click(object sender, RoutedEventArgs e) => ViewModel?.Awake();
        private void CancelHardwareNetworkMockFail_Click(object sender, RoutedEventArgs e) => ViewModel?.CancelHardwareNetworkMockFail();
        /// <summary>
        /// The as cast to a nullable enum yields null when nothing is selected or the item is not
        /// that enum type, and that null is passed on.
        /// </summary>
        private void ChangeNativeWebinarAttendeeError_Click(object sender, RoutedEventArgs e) => ViewModel?.ChangeNativeWebinarAttendeeError(webinarAttendeeErrorBox.SelectedItem as Ixvalin.WebinarCode?);
        private void ChangeNativeWebinarAttendeeStatus_Click(object sender, RoutedEventArgs e) => ViewModel?.ChangeNativeWebinarAttendeeStatus(webinarAttendeeStatusBox.SelectedItem as Ixvalin.WebinarStatus?);
        private void ChangeShareGuideType_Click(object sender, RoutedEventArgs e) => ViewModel?.ChangeShareGuideType();
        private void ChangeTheme_Click(object sender, RoutedEventArgs e) => ViewModel?.ChangeTheme();
        private void ChangeWebinarErrorType_Click(object sender, RoutedEventArgs e) => ViewModel?.ChangeWebinarErrorType();
        private void DelaySimulationANR_Click(object sender, RoutedEventArgs e) => ViewModel?.DelaySimulationANR();
        private void DisableToolbarAutoHide_Click(object sender, RoutedEventArgs e) => ViewModel?.DisableToolbarAutoHide();
        private void EnableHdmiShareAudio_Click(object sender, RoutedEventArgs e) => ViewModel?.EnableHdmiShareAudio();
        private void EnableOrDisableClosedCaption_Click(object sender, RoutedEventArgs e) => ViewModel?.EnableOrDisableClosedCaption();
        private void EnableWebViewErrorPage_Click(object sender, RoutedEventArgs e) => ViewModel?.EnableWebViewErrorPage();
        private void EnterDigitalSignageMode_Click(object sender, RoutedEventArgs e) => ViewModel?.EnterDigitalSignageMode();
        private void EnterDimMode_Click(object sender, RoutedEventArgs e) => ViewModel?.EnterDimMode();
        private void GCCollect_Click(object sender, RoutedEventArgs e) => ViewModel?.GCCollect();
        private void GetWebinarQualityBannerInterval_Click(object sender, RoutedEventArgs e) => ViewModel?.GetWebinarQualityBannerInterval();
        private void HidePairCode_Click(object sender, RoutedEventArgs e) => ViewModel?.HidePairCode();
        private void HideShareGuide_Click(object sender, RoutedEventArgs e) => ViewModel?.HideShareGuide();
        private void HideToolbarView_Click(object sender, RoutedEventArgs e) => ViewModel?.HideToolbarView();
        private void HideWebinarErrorPage_Click(object sender, RoutedEventArgs e) => ViewModel?.HideWebinarErrorPage();
        /// <summary>
        /// The meeting id comes from the view model's own MeetingId property, not from a control
        /// read here.
        /// </summary>
        private void JoinMeeting_Click(object sender, RoutedEventArgs e) => ViewModel?.JoinMeeting(ViewModel.MeetingId);
        private void JoinWebinarAttendeeMeetingByUrl_Click(object sender, RoutedEventArgs e) => ViewModel?.JoinWebinarAttendeeMeetingByUrl(webinarAttendeeUrlBox.Text);
        private void JoinWebinar_Click(object sender, RoutedEventArgs e) => ViewModel?.JoinWebinar();
        private void LeaveDigitalSignageMode_Click(object sender, RoutedEventArgs e) => ViewModel?.LeaveDigitalSignageMode();
        private void LeaveMeeting_Click(object sender, RoutedEventArgs e) => ViewModel?.LeaveMeeting();
        private void LeaveNativeWebinarAttendee_Click(object sender, RoutedEventArgs e) => ViewModel?.LeaveNativeWebinarAttendee();
        private void MockChangeLayoutMode_Click(object sender, RoutedEventArgs e) => ViewModel?.MockChangeLayoutMode();
        private void MockEmoji_Click(object sender, RoutedEventArgs e) => ViewModel?.MockEmoji();
        private void MockPairCode_Click(object sender, RoutedEventArgs e) => ViewModel?.MockPairCode();
        private void MockParticipants_Click(object sender, RoutedEventArgs e) => ViewModel?.MockParticipants();
        private void MockRebootOS_Click(object sender, RoutedEventArgs e) => ViewModel?.MockRebootOS();
        private void MockRoomConnectionStatusUpdate_Click(object sender, RoutedEventArgs e) => ViewModel?.MockRoomConnectionStatusUpdate();
        private void MuteDSAudio_Click(object sender, RoutedEventArgs e) => ViewModel?.MuteDSAudio();
        private void NavigateUrl_Click(object sender, RoutedEventArgs e) => ViewModel?.NavigateUrl(tbxWhiteboardUrl.Text);
        private void OpenWebViewDevToolsWindow_Click(object sender, RoutedEventArgs e) => ViewModel?.OpenWebViewDevToolsWindow();
        private void PrintSnapshootLog_Click(object sender, RoutedEventArgs e) => ViewModel?.PrintSnapshootLog();
        private void ReloadMediaSetting_Click(object sender, RoutedEventArgs e) => ViewModel?.ReloadMediaSetting();
        private void ReloadWeb_Click(object sender, RoutedEventArgs e) => ViewModel?.ReloadWeb();
        private void ReorderZIndex_Click(object sender, RoutedEventArgs e) => ViewModel?.ReorderZIndex();
        private void ResetWindows_Click(object sender, RoutedEventArgs e) => ViewModel?.ResetWindows();
        private void SaveLogSettings_Click(object sender, RoutedEventArgs e) => ViewModel?.SaveLogSettings();
        private void SaveVideoFrame_Click(object sender, RoutedEventArgs e) => ViewModel?.SaveVideoFrame();
        private void SendAudioFiles_Click(object sender, RoutedEventArgs e) => ViewModel?.SendAudioFiles();
        private void SendCcError_Click(object sender, RoutedEventArgs e) => ViewModel?.SendCcError();
        private void SendCcEventData_Click(object sender, RoutedEventArgs e) => ViewModel?.SendCcEventData();
        private void SendFeedback_Click(object sender, RoutedEventArgs e) => ViewModel?.SendFeedback();
        private void SendLogViaEmail_Click(object sender, RoutedEventArgs e) => ViewModel?.SendLogViaEmail();
        private void SendLogViaFileStack_Click(object sender, RoutedEventArgs e) => ViewModel?.SendLogViaFileStack();
        private void SetAndonContextId_Click(object sender, RoutedEventArgs e) => ViewModel?.SetAndonContextId(andonContextIdBox.Text);
        private void SetGalleryMockParticipantCount_Click(object sender, RoutedEventArgs e) => ViewModel?.SetGalleryMockParticipantCount(galleryMockParticipantCountBox.Text);
        private void SetHardwareNetworkMockFail_Click(object sender, RoutedEventArgs e) => ViewModel?.SetHardwareNetworkMockFail();
        private void SetTreatNoiseAsEcho_Click(object sender, RoutedEventArgs e) => ViewModel?.SetTreatNoiseAsEcho();
        private void SetWebinarQualityBannerInterval_Click(object sender, RoutedEventArgs e) => ViewModel?.SetWebinarQualityBannerInterval();
        private void SetZipPackageVolumesSize_Click(object sender, RoutedEventArgs e) => ViewModel?.SetZipPackageVolumesSize(zipPackageVolumesSizeBox.Text);
        private void ShowCameraTab_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowCameraTab();
        private void ShowDSErrorBanner_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowDSErrorBanner();
        private void ShowFeedback_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowFeedback();
        private void ShowHdmiTab_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowHdmiTab();
        private void ShowLogFoler_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowLogFoler();
        private void ShowPassword_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowPassword();
        private void ShowShareGuide_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowShareGuide();
        private void ShowTab_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowTab();
        private void ShowToolbarView_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowToolbarView();
        private void ShowUpgrade_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowUpgrade();
        private void ShowWebinarErrorPage_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowWebinarErrorPage();
        private void ShowWirelesslyTab_Click(object sender, RoutedEventArgs e) => ViewModel?.ShowWirelesslyTab();
        private void SimulationANR_Click(object sender, RoutedEventArgs e) => ViewModel?.SimulationANR();
        private void SimulationRenderException_Click(object sender, RoutedEventArgs e) => ViewModel?.SimulationRenderException();
        private void StartAndonTrace_Click(object sender, RoutedEventArgs e) => ViewModel?.StartAndonTrace();
        private void StartBreakoutRoomTimer_Click(object sender, RoutedEventArgs e) => ViewModel?.StartBreakoutRoomTimer(breakoutRoomSecondsBox.Text);
        private void StartHDMISharing_Click(object sender, RoutedEventArgs e) => ViewModel?.startHDMISharing();
        private void StartMirror_Click(object sender, RoutedEventArgs e) => ViewModel?.StartMirror();
        private void StartShowLoading_Click(object sender, RoutedEventArgs e) => ViewModel?.StartShowLoading();
        private void StopAndonTrace_Click(object sender, RoutedEventArgs e) => ViewModel?.StopAndonTrace();
        private void StopMirror_Click(object sender, RoutedEventArgs e) => ViewModel?.StopMirror();
        private void StopShowLoading_Click(object sender, RoutedEventArgs e) => ViewModel?.StopShowLoading();
        private void SwitchAutoMode_Click(object sender, RoutedEventArgs e) => ViewModel?.SwitchAutoMode();
        private void SwitchNormalMode_Click(object sender, RoutedEventArgs e) => ViewModel?.SwitchNormalMode();
        private void SwitchTouchMode_Click(object sender, RoutedEventArgs e) => ViewModel?.SwitchTouchMode();
        private void TestChangeBackgroundImage_Click(object sender, RoutedEventArgs e) => ViewModel?.TestChangeBackgroundImage();
        private void UpdateCcFontSize_Click(object sender, RoutedEventArgs e) => ViewModel?.UpdateCcFontSize();
        private void UpdateCcLayout_Click(object sender, RoutedEventArgs e) => ViewModel?.UpdateCcLayout();
        private void UpdateReactionsSummary_Click(object sender, RoutedEventArgs e) => ViewModel?.UpdateReactionsSummary(reactionsSummaryBox.Text);
        private void UseCustomWebviewUserAgent_Click(object sender, RoutedEventArgs e) => ViewModel?.UseCustomWebviewUserAgent();
        private void VideoOff_Click(object sender, RoutedEventArgs e) => ViewModel?.VideoOff();
        private void VideoOn_Click(object sender, RoutedEventArgs e) => ViewModel?.VideoOn();
        private void WebinarStatusChange4Debug_Click(object sender, RoutedEventArgs e) => ViewModel?.WebinarStatusChange4Debug();
        /// <summary>
        /// The number boxes below pass their value on only when it parses as a whole number.
        /// </summary>
        private void SetAttractTimer_Click(object sender, RoutedEventArgs e)
        {
            // Text such as "30" is passed on, while "", "30s" or a value beyond the int range
            // fails TryParse, and the click then does nothing, with no message. Zero and negative
            // numbers pass through.
            if (int.TryParse(attractTimerBox.Text, out int value))
            {
                ViewModel?.SetAttractTimer(value);
            }
        }
        private void SetAvatarCacheCount_Click(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(avatarCacheCountBox.Text, out int value))
            {
                ViewModel?.SetAvatarCacheCount(value);
            }
        }
        private void SetMockIssueReportCount_Click(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(mockIssueReportCountBox.Text, out int value))
            {
                ViewModel?.SetMockIssueReportCount(value);
            }
        }
        private void SetSchedulRebootInterval_Click(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(scheduleRebootIntervalBox.Text, out int value))
            {
                ViewModel?.SetSchedulRebootInterval(value);
            }
        }
        private void SetSchedulUpdateInterval_Click(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(scheduleUpdateIntervalBox.Text, out int value))
            {
                ViewModel?.SetSchedulUpdateInterval(value);
            }
        }
        private void SetUpdatePasscode_Click(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(updatePasscodeMinutesBox.Text, out int value))
            {
                ViewModel?.SetUpdatePasscode(value);
            }
        }

        private void RoomsLifecycleManager_Click(object sender, RoutedEventArgs e)
        {
            // Opened modelessly, like the automation tester.
            Window roomsLifecycleManager = new RoomsLifecycleMangerWindow()
            {
                Owner = this
            };
            roomsLifecycleManager.Show();
        }

        /// <summary>
        /// Because this hides rather than overrides Window.Show, InitDebugPanel runs only when Show
        /// is called through a DebugPanelWindow reference; a call through a Window reference goes
        /// straight to the base method. The panel is initialized before it becomes visible, so the
        /// media reload in the visibility handler runs after initialization.
        /// </summary>
        public new void Show()
        {
            this.ViewModel?.InitDebugPanel();
            base.Show();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Trims and upper-cases the console text before sending; for example, " help " is sent
            // as "HELP". The text box keeps its contents.
            string debugCmd = debugConsoleTextBox.Text.Trim().ToUpper();
            ViewModel.SendCommand(debugCmd);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Clears the console on every close and, in production, sends /reset to the view model
        /// before the base closing logic runs. That command is passed as written and does not go
        /// through OK_Click's upper-casing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            debugConsoleTextBox.Text = string.Empty;
            if (ViewModel.IsProduction)
                ViewModel.SendCommand("/reset");
            base.OnClosing(e);
        }
        private void debugConsoleTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the console takes the same path as the OK button; other keys are left to
            // the text box.
            if (e.Key == Key.Enter)
            {
                OK_Click(sender, e);
            }
        }

        private void feedbackCancel_Click(object sender, RoutedEventArgs e)
        {
            // The feedback cancel button closes the whole panel through Cancel_Click.
            Cancel_Click(sender, e);
        }

        /// <summary>
        /// Runs on both show and hide, and moves keyboard focus to the console so a command can be
        /// typed at once.
        /// </summary>
        private void debugPanelConsole_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            debugConsoleTextBox.Focus();
        }
    }
}
