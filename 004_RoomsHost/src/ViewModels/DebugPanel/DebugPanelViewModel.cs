/*
 * Backs a developer debug panel with bindable toggles, selectors and action methods. They forward
 * to the native debug-panel controller (ViewModelSource), to application singletons, to service
 * facades and to the RoomsEventManager event bus. Most properties either read and write straight
 * through to one of these back ends and raise a change notification, or hold local state that an
 * action method later publishes as an event payload. OnStarted builds the environment list,
 * creates the debug-setting controller, subscribes to media-info, diagnosis and voice-input events
 * and loads the log limits; OnClean stops any running voice recording and removes the same
 * handlers, so the two lists must stay paired. SendCommand decides which panel sections are
 * visible, and many mock actions step through a fixed set of values using counters kept between
 * clicks.
 */
using RoomsHost.Common.Data;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Service;
using RoomsHost.Theme;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Loading;
using RoomsHost.Utils.Windows;
using RoomsHost.Views;
using RoomsHost.Views.Toolbar;
using Ixvalin;
using DranoNex;
using DranoNex.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging.Messages;
using Microsoft.Web.WebView2.Core;

namespace RoomsHost.ViewModels.DebugPanel
{
    /// <summary>
    /// The generic argument is the native controller type; the base class exposes it as
    /// ViewModelController, and this class reaches it through the ViewModelSource alias.
    /// </summary>
    public class DebugPanelViewModel : ViewModelBase<UIDebugPanelViewModel>
    {
        /// <summary>
        /// Tab index chosen by SendCommand: /DEBUG and /RESET set 0, /DEBUGDEV sets 1, and any
        /// other command leaves it unchanged.
        /// </summary>
        private int _debugPanelSelectedIndex;
        private Visibility _debugConsoleVisibility;
        private Visibility _debugConsoleErrorMsgVisibility;
        private Visibility _feedbackPanelVisibility;
        private Visibility _devPanelVisibility;
        private bool _enableChangeEnvironment;

        public int DebugPanelSelectedIndex
        {
            get { return _debugPanelSelectedIndex; }
            set
            {
                _debugPanelSelectedIndex = value;
                OnPropertyChanged(nameof(DebugPanelSelectedIndex));
            }
        }

        public Visibility DebugConsoleVisibility
        {
            get { return _debugConsoleVisibility; }
            set
            {
                _debugConsoleVisibility = value;
                OnPropertyChanged(nameof(DebugConsoleVisibility));
            }
        }

        public Visibility DebugConsoleErrorMsgVisibility
        {
            get { return _debugConsoleErrorMsgVisibility; }
            set
            {
                _debugConsoleErrorMsgVisibility = value;
                OnPropertyChanged(nameof(DebugConsoleErrorMsgVisibility));
            }
        }

        /// <summary>
        /// Raising FeedbackTabVisibility here matters because that property has no field of its own
        /// and returns this value whenever feedback is supported.
        /// </summary>
        public Visibility FeedbackPanelVisibility
        {
            get { return _feedbackPanelVisibility; }
            set
            {
                _feedbackPanelVisibility = value;
                OnPropertyChanged(nameof(FeedbackPanelVisibility));
                OnPropertyChanged(nameof(FeedbackTabVisibility));
            }
        }
        /// <summary>
        /// Computed on every read. Outside production, feedback counts as supported; in production,
        /// DynamicBrandService decides. When unsupported, the result is Collapsed whatever
        /// FeedbackPanelVisibility holds, otherwise it mirrors FeedbackPanelVisibility. Every read
        /// also writes a log line through LogInfo.
        /// </summary>
        public Visibility FeedbackTabVisibility
        {
            get
            {
                bool isSupportFeedback = false;
                if (IsProduction)
                {
                    isSupportFeedback = ServiceCenter.DynamicBrandService.IsSupportFeedback();
                }
                else
                {
                    isSupportFeedback = true;
                }
                LogInfo($"isSupportFeedback={isSupportFeedback}, IsProduction:{IsProduction}");
                if (!isSupportFeedback)
                {
                    return Visibility.Collapsed;
                }
                return _feedbackPanelVisibility;
            }
        }

        public Visibility DevPanelVisibility
        {
            get { return _devPanelVisibility; }
            set
            {
                _devPanelVisibility = value;
                OnPropertyChanged(nameof(DevPanelVisibility));
            }
        }

        public bool EnableChangeEnvironment
        {
            get { return _enableChangeEnvironment; }
            set
            {
                _enableChangeEnvironment = value;
                OnPropertyChanged(nameof(EnableChangeEnvironment));
            }
        }

        /// <summary>
        /// Derived from the global release flag on each read and never notified, so bindings only
        /// see the value at the time they first read it.
        /// </summary>
        public bool IsDebugMode
        {
            get { return !Global.IsReleaseMode; }
        }

        private bool isProduction = false;
        /// <summary>
        /// The setter raises a change for CanSwitchDisplayMode because that getter includes
        /// !IsProduction. It is assigned after every environment switch in
        /// InitializeEnvironmentTypes and read by InitDebugPanel and FeedbackTabVisibility.
        /// </summary>
        public bool IsProduction
        {
            get
            {
                return isProduction;
            }
            set
            {
                isProduction = value;
                OnPropertyChanged(nameof(CanSwitchDisplayMode));
            }
        }

        #region Binding Property
        /// <summary>
        /// Sink for the panel's console text, set by the owning view. LogInfo calls it null-safely,
        /// while the crash and ANR simulations invoke it directly.
        /// </summary>
        public Action<string> LogInfoAction;
        protected UIDebugPanelViewModel ViewModelSource => ViewModelController;
        /// <summary>
        /// Wraps one RoomsEnvironmentItem for binding. The environment names are copied into an
        /// ObservableCollection once, at construction. The selected name is always read from the
        /// wrapped source. The setter does not store anything; it hands the value to
        /// SelectedItemChanged, which InitializeEnvironmentTypes wires to the controller, so the
        /// displayed selection changes only if the source does.
        /// </summary>
        public class EnvironmentItem
        {
            public Action<string> SelectedItemChanged;
            protected RoomsEnvironmentItem ViewModelSource;
            public EnvironmentItem(RoomsEnvironmentItem roomsEnvironmentItem)
            {
                ViewModelSource = roomsEnvironmentItem;
                EnvironmentList = new ObservableCollection<string>(ViewModelSource.environmentList);
            }
            public EEnvType EnvType => ViewModelSource.envType;
            public ObservableCollection<string> EnvironmentList { get; private set; }
            public string EnvironmentSelectedItem
            {
                get { return ViewModelSource.environmentSelectedItem; }
                set { SelectedItemChanged.Invoke(value); }
            }

            /// <summary>
            /// Empties the copied list; InitializeEnvironmentTypes and OnClean call it on every
            /// item before clearing EnvironmentTypes.
            /// </summary>
            public void Clean()
            {
                EnvironmentList.Clear();
            }
        }

        public ObservableCollection<EnvironmentItem> EnvironmentTypes { get; } = new ObservableCollection<EnvironmentItem>();
        private EnvironmentItem environmentTypeSelectedItem;
        /// <summary>
        /// Holds only the chosen wrapper for the view; choosing here does not change any
        /// environment. InitializeEnvironmentTypeSelectedItem writes the field directly without
        /// notifying.
        /// </summary>
        public EnvironmentItem EnvironmentTypeSelectedItem
        {
            get => environmentTypeSelectedItem;
            set => OnPropertyChanged(ref environmentTypeSelectedItem, value);
        }

        /// <summary>
        /// Fetched from the controller on every read with no change notification, like CodeBranch
        /// below.
        /// </summary>
        public string HostVersion
        {
            get => ViewModelSource.getHostVersion();
        }

        public string CodeBranch
        {
            get => ViewModelSource.getCodeBranch();
        }

        public string MeetingId { get; set; }
        private string diagnosisOutput;
        public string DiagnosisOutput
        {
            get => diagnosisOutput;
            set => OnPropertyChanged(ref diagnosisOutput, value);
        }
        private bool isDiagnosisRunning;
        public bool IsDiagnosisRunning
        {
            get => isDiagnosisRunning;
            set => OnPropertyChanged(ref isDiagnosisRunning, value);
        }

        /// <summary>
        /// Fixed language tags offered for voice input validation; the chosen one is passed to
        /// StartDiagnosticRecording.
        /// </summary>
        public IReadOnlyList<string> VoiceInputLanguages { get; } = new[]
        {
            "en",
            "ko",
            "ja",
            "zh-Hans",
            "zh-Hant"
        };

        private string selectedVoiceInputLanguage = "en";
        public string SelectedVoiceInputLanguage
        {
            get => selectedVoiceInputLanguage;
            set => OnPropertyChanged(ref selectedVoiceInputLanguage, value);
        }

        private string voiceInputMicrophoneId;
        public string VoiceInputMicrophoneId
        {
            get => voiceInputMicrophoneId;
            private set => OnPropertyChanged(ref voiceInputMicrophoneId, value);
        }

        private string voiceInputMicrophoneName;
        public string VoiceInputMicrophoneName
        {
            get => voiceInputMicrophoneName;
            private set => OnPropertyChanged(ref voiceInputMicrophoneName, value);
        }

        /// <summary>
        /// The initial text is shown only until OnStarted calls RefreshVoiceInputDevice, which
        /// replaces it with a device status or a failure message.
        /// </summary>
        private string voiceInputDeviceStatus = "Checking...";
        public string VoiceInputDeviceStatus
        {
            get => voiceInputDeviceStatus;
            private set => OnPropertyChanged(ref voiceInputDeviceStatus, value);
        }

        private string voiceInputStatus = "Not started";
        public string VoiceInputStatus
        {
            get => voiceInputStatus;
            private set => OnPropertyChanged(ref voiceInputStatus, value);
        }

        /// <summary>
        /// Displayed text: the accumulated final segments, plus the latest partial segment while
        /// one is pending.
        /// </summary>
        private string voiceInputTranscript = string.Empty;
        public string VoiceInputTranscript
        {
            get => voiceInputTranscript;
            private set => OnPropertyChanged(ref voiceInputTranscript, value);
        }

        /// <summary>
        /// Holds only finalized segments, so each partial result is shown on top of it without
        /// being kept.
        /// </summary>
        private string voiceInputFinalTranscript = string.Empty;
        /// <summary>
        /// True while a validation recording is believed to be running. It is set by
        /// StartVoiceInputValidation, replaced by each recording-state event, cleared on error, and
        /// read by StopVoiceInputValidation and OnClean.
        /// </summary>
        private bool voiceInputValidationStarted;

        /// <summary>
        /// Every member of the display-mode enum, for a selector bound to
        /// SelectedMediaInfoDisplayMode.
        /// </summary>
        public Array MediaInfoDisplayModes { get; } = Enum.GetValues(typeof(EMediaInfoDisplayMode));

        /// <summary>
        /// Every connection status value, offered so that MockRoomConnectionStatusUpdate can
        /// publish any of them.
        /// </summary>
        public Array MockRoomConnectionStatuses { get; } = Enum.GetValues(typeof(EMeetingRoomConnectionStatus));
        private EMeetingRoomConnectionStatus selectedMockRoomConnectionStatus = EMeetingRoomConnectionStatus.Deactive;
        public EMeetingRoomConnectionStatus SelectedMockRoomConnectionStatus
        {
            get { return selectedMockRoomConnectionStatus; }
            set { OnPropertyChanged(ref selectedMockRoomConnectionStatus, value); }
        }

        /// <summary>
        /// Reads and writes the meeting service's own mode, so it stays consistent with changes
        /// made elsewhere. The setter calls the service and notifies only when the value actually
        /// differs.
        /// </summary>
        public EMediaInfoDisplayMode SelectedMediaInfoDisplayMode
        {
            get => ServiceCenter.RoomsBeldavoMeetingService.MediaInfoDisplayMode;
            set
            {
                if (ServiceCenter.RoomsBeldavoMeetingService.MediaInfoDisplayMode != value)
                {
                    ServiceCenter.RoomsBeldavoMeetingService.SetMediaInfoDisplayMode(value);
                    OnPropertyChanged(nameof(SelectedMediaInfoDisplayMode));
                }
            }
        }

        /// <summary>
        /// Handler for the controller's OnShowMediaInfo event, subscribed in OnStarted. Unlike the
        /// property setter, it applies the mode unconditionally before refreshing the binding.
        /// </summary>
        private void OnShowMediaInfo(EMediaInfoDisplayMode mode)
        {
            ServiceCenter.RoomsBeldavoMeetingService.SetMediaInfoDisplayMode(mode);
            OnPropertyChanged(nameof(SelectedMediaInfoDisplayMode));
        }

        /// <summary>
        /// The state lives in the monitor singleton, so it outlives this view model and is shared
        /// with anything else reading IsEnable. ShowRealtimeDebugData below works the same way.
        /// </summary>
        public bool ShowFPS
        {
            get { return RoomsMoniter.Instance.IsEnable; }
            set
            {
                RoomsMoniter.Instance.IsEnable = value;
                OnPropertyChanged(nameof(ShowFPS));
            }
        }

        public bool ShowRealtimeDebugData
        {
            get { return RealtimeDebugData.Instance.IsEnable; }
            set
            {
                RealtimeDebugData.Instance.IsEnable = value;
                OnPropertyChanged(nameof(ShowRealtimeDebugData));
            }
        }

        /// <summary>
        /// Stored through CacheHelper rather than in a field, so the value comes back from the
        /// cache on later reads.
        /// </summary>
        public bool PreferSpecificGPU
        {
            get => CacheHelper.Instance.PreferSpecificGPU;
            set
            {
                CacheHelper.Instance.PreferSpecificGPU = value;
                OnPropertyChanged(nameof(PreferSpecificGPU));
            }
        }

        /// <summary>
        /// Read from and written to the debug setting service on each access; no local copy is
        /// kept.
        /// </summary>
        public bool SuperResolutionDebugMode
        {
            get => CommonServiceCenter.IxvalinDebugSettingService.GetSuperResolutionDebugMode();
            set
            {
                CommonServiceCenter.IxvalinDebugSettingService.SetSuperResolutionDebugMode(value);
                OnPropertyChanged(nameof(SuperResolutionDebugMode));
            }
        }

        /// <summary>
        /// Local flag updated by Instance_AudioProcessingUpdated; it is not pushed anywhere from
        /// this class.
        /// </summary>
        private bool shouldSoftAudioProcessing;
        public bool ShouldSoftAudioProcessing
        {
            get => shouldSoftAudioProcessing;
            set
            {
                shouldSoftAudioProcessing = value;
                OnPropertyChanged(nameof(ShouldSoftAudioProcessing));
            }
        }

        /// <summary>
        /// Proxies the application singleton's animation flag, so toggling it here affects the
        /// running application directly.
        /// </summary>
        public bool IsInMeetingAnimation
        {
            get => RoomsApplication.Instance.IsInMeetingAnimation;
            set
            {
                RoomsApplication.Instance.IsInMeetingAnimation = value;
                OnPropertyChanged(nameof(IsInMeetingAnimation));
            }
        }

        /// <summary>
        /// OnPropertyChanged(ref) stores the value first, so the following lines already see the
        /// new state. Both the controller and AudioDumpService receive it on every set. Only
        /// enabling shows a modal notice built from the current AecDumpDurationMinutes, for example
        /// "after 5 minutes" when that is 5; disabling is silent.
        /// </summary>
        private bool enableAecDump;
        public bool EnableAecDump
        {
            get => enableAecDump;
            set
            {
                OnPropertyChanged(ref enableAecDump, value);
                ViewModelSource.setAecDumpEnable(enableAecDump);
                ServiceCenter.AudioDumpService.SetAudioDumpForBeldavoMeeting(enableAecDump);
                if (enableAecDump)
                {
                    MessageBox.Show($"AecDump will automatically disable after {AecDumpDurationMinutes} minutes");
                    Utils.Logger.Log.Instance.Info($"Enable AecDump");
                }
            }
        }

        /// <summary>
        /// Unlike EnableAecDump, this goes only to AudioDumpService and not to the controller. The
        /// notice reuses AecDumpDurationMinutes, since one duration covers all three dump kinds.
        /// </summary>
        private bool enableSipAudioDump;
        public bool EnableSipAudioDump
        {
            get => enableSipAudioDump;
            set
            {
                OnPropertyChanged(ref enableSipAudioDump, value);
                ServiceCenter.AudioDumpService.SetAudioDumpForSipMeeting(enableSipAudioDump);
                if (enableSipAudioDump)
                {
                    MessageBox.Show($"SipAudioDump will automatically disable after {AecDumpDurationMinutes} minutes");
                    Utils.Logger.Log.Instance.Info($"Enable SipAudioDump");
                }
            }
        }

        /// <summary>
        /// Same pattern as the SIP dump, for phone calls: service only, and a notice with the
        /// shared duration only on enable.
        /// </summary>
        private bool enablePhoneCallAudioDump;
        public bool EnablePhoneCallAudioDump
        {
            get => enablePhoneCallAudioDump;
            set
            {
                OnPropertyChanged(ref enablePhoneCallAudioDump, value);
                ServiceCenter.AudioDumpService.SetAudioDumpForPhoneCall(enablePhoneCallAudioDump);
                if (enablePhoneCallAudioDump)
                {
                    MessageBox.Show($"PhoneCallAudioDump will automatically disable after {AecDumpDurationMinutes} minutes");
                    Utils.Logger.Log.Instance.Info($"Enable PhoneCallAudioDump");
                }
            }
        }

        /// <summary>
        /// Persisted to CacheHelper on every set. The three dump notices read this property, so its
        /// value should be set before a dump is enabled for the notice to match.
        /// </summary>
        private int aecDumpDurationMinutes;
        public int AecDumpDurationMinutes
        {
            get => aecDumpDurationMinutes;
            set
            {
                OnPropertyChanged(ref aecDumpDurationMinutes, value);
                CacheHelper.Instance.AecDumpDurationMinutes = aecDumpDurationMinutes;
            }
        }

        /// <summary>
        /// True only when the system has a single monitor, the environment is not production and
        /// touch mode is supported. It is re-notified when IsProduction changes and from
        /// Instance_MonitorChanged.
        /// </summary>
        public bool CanSwitchDisplayMode
        {
            get =>
                !WindowManager.Instance.IsMultipleMonitor
                && !IsProduction
                && Global.IsSupportTouchMode;
        }

        /// <summary>
        /// Code and name identifying the multiple-display toggle entry in the local feature file
        /// edited by EnableMultiDisplay.
        /// </summary>
        private const string MULTI_DISPLAY_FEATURE_CODE = "RCVR-10672";
        private const string MULTI_DISPLAY_FEATURE_NAMEE = "MultipleDisplay";
        private const string ENABLE_SENSTIVE_FEATURE_CODE = "RCVR-13433";
        private const string ENABLE_SENSTIVE_FEATURE_NAMEE = "EnableSenstive";

        private bool enableMultiDisplay;
        /// <summary>
        /// Edits the local feature JSON file on every set. If the file cannot be read, a new
        /// document with only this toggle is built. If the toggle entry is missing, it is appended.
        /// The toggle's on flag is then set to the new value, the file is saved and a restart
        /// notice is shown. The backing field and the notification change only when a toggle entry
        /// is found.
        /// </summary>
        public bool EnableMultiDisplay
        {
            get => enableMultiDisplay;
            set
            {
                // FromJsonFile returns null here when no usable document is loaded; that case
                // falls into the branch that builds a fresh document.
                var local_feature = JsonBase<Local_feature>.FromJsonFile(RoomsHostManagerService.LocalFeaturePath);
                if (local_feature == null)
                {
                    local_feature = new Local_feature
                    {
                        feature_toggles = new Local_feature.Feature_Toggles[]
                        {
                            new Local_feature.Feature_Toggles
                            {
                                feature_code = MULTI_DISPLAY_FEATURE_CODE,
                                name = MULTI_DISPLAY_FEATURE_NAMEE,
                                on = true
                            }
                        }
                    };
                }
                else if (!local_feature.feature_toggles.Any(f => f.feature_code == MULTI_DISPLAY_FEATURE_CODE))
                {
                    // The toggles are kept in an array, so one is appended by copying to a list
                    // and converting back.
                    var new_feature_toggles = local_feature.feature_toggles.ToList();
                    new_feature_toggles.Add(new Local_feature.Feature_Toggles
                    {
                        feature_code = MULTI_DISPLAY_FEATURE_CODE,
                        name = MULTI_DISPLAY_FEATURE_NAMEE,
                        on = true
                    });
                    local_feature.feature_toggles = new_feature_toggles.ToArray();
                }
                // Found again by code, so the same path serves a loaded file, a newly built one
                // and one with an entry just appended.
                var toggle = local_feature.feature_toggles.FirstOrDefault(f => f.feature_code == MULTI_DISPLAY_FEATURE_CODE);
                if(toggle != null)
                {
                    // Both branches save the file before the notice, so the choice survives even
                    // if the app is closed without a restart.
                    enableMultiDisplay = value;
                    if (enableMultiDisplay)
                    {
                        toggle.on = true;
                        local_feature.Save(RoomsHostManagerService.LocalFeaturePath);
                        MessageBox.Show("Restart your app to take effect.");
                    }
                    else
                    {
                        toggle.on = false;
                        local_feature.Save(RoomsHostManagerService.LocalFeaturePath);
                        MessageBox.Show("Restart your app to take effect.");
                    }
                OnPropertyChanged(nameof(EnableMultiDisplay));
                }
            }
        }

        private DebugPanelView debugPanelView;
        /// <summary>
        /// Selects which sub-view the panel shows. SendFeedback switches to SendFeedbackView, and
        /// SendFeedbackOK or SendFeedbackCancel return to MainView.
        /// </summary>
        public DebugPanelView PanelView
        {
            get => debugPanelView;
            set
            {
                debugPanelView = value;
                OnPropertyChanged(nameof(PanelView));
            }
        }
        /// <summary>
        /// Chooses the report kind in SendFeedbackOK: 0 is a self test, 1 an in-call issue, 2
        /// something else, 3 a custom message.
        /// </summary>
        private int feedbackType = 0;
        private string feedbackMsg = string.Empty;
        public string FeedbackMsg
        {
            get => feedbackMsg;
            set
            {
                feedbackMsg = value;
                OnPropertyChanged(nameof(FeedbackMsg));
            }
        }

        /// <summary>
        /// Stored in a static application flag, then applied to every window through WindowManager,
        /// so it is not local to this panel.
        /// </summary>
        public bool IsTopmost
        {
            get => RoomsApplication.IsWindowTopMost;
            set
            {
                RoomsApplication.IsWindowTopMost = value;
                WindowManager.Instance.SetAllTopmost(RoomsApplication.IsWindowTopMost);
                OnPropertyChanged(nameof(IsTopmost));
            }
        }

        private bool isWindowsGroup = false;
        /// <summary>
        /// Local flag that is pushed to WindowManager.UpdateWindowsState on each set; the window
        /// manager holds the actual grouping state.
        /// </summary>
        public bool IsWindowsGroup
        {
            get => isWindowsGroup;
            set
            {
                isWindowsGroup = value;
                WindowManager.Instance.UpdateWindowsState(isWindowsGroup);
                OnPropertyChanged(nameof(IsWindowsGroup));
            }
        }

        public void ReorderZIndex()
        {
            WindowManager.Instance.ReorderWindowZIndex();
        }

        public void ResetWindows()
        {
            WindowManager.Instance.ResetWindows();
        }

        private bool enablePseudo;

        /// <summary>
        /// Switches I18NManager into pseudo-localization; the local field only mirrors the value
        /// for binding.
        /// </summary>
        public bool EnablePseudo
        {
            get => enablePseudo;
            set
            {
                enablePseudo = value;
                I18NManager.EnablePseudo = value;
                OnPropertyChanged(nameof(EnablePseudo));
            }
        }

        private bool enablePtzMock;
        /// <summary>
        /// Like the PTZ pan, tilt, zoom and auto-frame toggles below, this keeps a local field and
        /// forwards each set to the controller. The fields start false and are never read back from
        /// the controller.
        /// </summary>
        public bool EnablePtzMock
        {
            get => enablePtzMock;
            set
            {
                enablePtzMock = value;
                ViewModelSource.setPtzMockEnable(enablePtzMock);
                OnPropertyChanged(nameof(EnablePtzMock));
            }
        }

        private bool enablePTZPan;
        public bool EnablePtzPan
        {
            get => enablePTZPan;
            set
            {
                enablePTZPan = value;
                ViewModelSource.setPtzPanEnable(enablePTZPan);
                OnPropertyChanged(nameof(EnablePtzPan));
            }
        }

        private bool enablePTZTilt;
        public bool EnablePtzTilt
        {
            get => enablePTZTilt;
            set
            {
                enablePTZTilt = value;
                ViewModelSource.setPtzTiltEnable(enablePTZTilt);
                OnPropertyChanged(nameof(EnablePtzTilt));
            }
        }

        private bool enablePTZZoom;
        public bool EnablePtzZoom
        {
            get => enablePTZZoom;
            set
            {
                enablePTZZoom = value;
                ViewModelSource.setPtzZoomEnable(enablePTZZoom);
                OnPropertyChanged(nameof(EnablePtzZoom));
            }
        }

        private bool enableAutoFrame;
        public bool EnableAutoFrame
        {
            get => enableAutoFrame;
            set
            {
                enableAutoFrame = value;
                ViewModelSource.setAutoFrameEnable(enableAutoFrame);
                OnPropertyChanged(nameof(EnableAutoFrame));
            }
        }

        private bool enableAttractMode;
        /// <summary>
        /// Asked from the controller on each read. This is separate from IsProduction, which is
        /// refreshed from RoomsHostManagerService after each environment switch.
        /// </summary>
        public bool IsProductionEnv
        {
            get => ViewModelSource.isProductionEnv();
        }

        public int FeedbackType
        {
            get => feedbackType;
            set
            {
                feedbackType = value;
                OnPropertyChanged(nameof(FeedbackType));
            }
        }

        private int digtialSignageMode = 0;
        /// <summary>
        /// Only appears in EnterDigitalSignageMode's closing log line; it does not affect how
        /// signage is entered.
        /// </summary>
        public int DigitalSignageMode
        {
            get => digtialSignageMode;
            set
            {
                digtialSignageMode = value;
                OnPropertyChanged(nameof(DigitalSignageMode));
            }
        }

        private string digtialSignageUrl = string.Empty;
        /// <summary>
        /// Trimmed and validated by EnterDigitalSignageMode before use.
        /// </summary>
        public string DigitalSignageUrl
        {
            get => digtialSignageUrl;
            set
            {
                digtialSignageUrl = value;
                OnPropertyChanged(nameof(DigitalSignageUrl));
            }
        }

        /// <summary>
        /// Rebuilt lazily on every enumeration: an empty entry first, then each culture from
        /// I18NManager.SupportCultureList.
        /// </summary>
        public IEnumerable<string> CultureList => Lists();
        IEnumerable<string> Lists()
        {
            yield return "";
            foreach (var item in I18NManager.SupportCultureList)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Proxies I18NManager.DebugLanguage without raising a change notification.
        /// </summary>
        public string CurrentCultureName
        {
            get => I18NManager.DebugLanguage;
            set => I18NManager.DebugLanguage = value;
        }

        /// <summary>
        /// This and the following controller-backed switches read the live value from the
        /// controller on each get and notify after setting, so the view always shows what the
        /// controller reports.
        /// </summary>
        public bool IsEnableAutoAdjustResolution
        {
            get => ViewModelSource.getIsEnableAutoAdjustResolution();
            set
            {
                ViewModelSource.setIsEnableAutoAdjustResolution(value);
                OnPropertyChanged(nameof(IsEnableAutoAdjustResolution));
            }
        }

        public bool ShouldShowCallDebugInfo
        {
            get => ViewModelSource.getIsShowSoftPhoneDebugInfo();
            set
            {
                ViewModelSource.setIsShowSoftPhoneDebugInfo(value);
                OnPropertyChanged(nameof(ShouldShowCallDebugInfo));
            }
        }

        public bool FullHdVideoEnable
        {
            get => ViewModelSource.getFullHdVideoEnable();
            set
            {
                ViewModelSource.setFullHdVideoEnable(value);
                OnPropertyChanged(nameof(FullHdVideoEnable));
            }
        }

        ICommand simulateCrashCommand;
        /// <summary>
        /// Created on first access and cached. The can-execute check always returns true;
        /// confirmation, where there is any, happens inside the target method.
        /// </summary>
        public ICommand SimulateCrashCommand
        {
            get
            {
                if (simulateCrashCommand == null)
                {
                    simulateCrashCommand = new BaseCommand(SimulationCrash, () => { return true; });
                }
                return simulateCrashCommand;
            }
        }

        ICommand simulateUICrashCommand;
        public ICommand SimulateUICrashCommand
        {
            get
            {
                if (simulateUICrashCommand == null)
                {
                    simulateUICrashCommand = new BaseCommand(SimulationUICrash, () => { return true; });
                }
                return simulateUICrashCommand;
            }
        }

        ICommand simulateCoreLibCrashCommand;
        public ICommand SimulateCoreLibCrashCommand
        {
            get
            {
                if (simulateCoreLibCrashCommand == null)
                {
                    simulateCoreLibCrashCommand = new BaseCommand(SimulationCoreLibCrash, () => { return true; });
                }
                return simulateCoreLibCrashCommand;
            }
        }

        private int _mockParticipantNumber = 0;
        /// <summary>
        /// Count that MockParticipants publishes; changing it alone sends nothing.
        /// </summary>
        public int MockParticipantNumber
        {
            get => _mockParticipantNumber;
            set
            {
                OnPropertyChanged(ref _mockParticipantNumber, value);
            }
        }

        private int bannerTimeSecond = 30;
        /// <summary>
        /// Forwarded to the banner service only when the value changes. The default of 30 is never
        /// sent unless it is changed and then set back.
        /// </summary>
        public int BannerTimeSecond
        {
            get => bannerTimeSecond;
            set
            {
                if (bannerTimeSecond != value)
                {
                    bannerTimeSecond = value;
                    ServiceCenter.RoomsBannerService.SetBannerTime(value);
                    OnPropertyChanged(nameof(BannerTimeSecond));
                }
            }
        }

        /// <summary>
        /// Reads from the controller without a null check, while the setter uses a null-conditional
        /// call.
        /// </summary>
        public int AutoEchoMode
        {
            get => ViewModelSource.getAutoMakeEchoMode();
            set
            {
                ViewModelSource?.setAutoMakeEchoMode(value);
                OnPropertyChanged(nameof(AutoEchoMode));
            }
        }

        private int _webinarQualityBannerInterval = 15;
        /// <summary>
        /// Entered in minutes; SetWebinarQualityBannerInterval converts it to seconds and
        /// GetWebinarQualityBannerInterval converts back.
        /// </summary>
        public int WebinarQualityBannerInterval
        {
            get => _webinarQualityBannerInterval;
            set
            {
                _webinarQualityBannerInterval = value;
                OnPropertyChanged(nameof(WebinarQualityBannerInterval));
            }
        }


        public bool IsEnableSfuAgc
        {
            get => ViewModelSource.getSfuAgcEnable();
            set
            {
                ViewModelSource.setSfuAgcEnable(value);
                OnPropertyChanged(nameof(IsEnableSfuAgc));
            }
        }

        /// <summary>
        /// Both this and IsEnableKrisp are re-notified because the view re-reads each value from
        /// the controller after either one changes.
        /// </summary>
        public bool IsEnableSfuNs
        {
            get => ViewModelSource.getSfuNsEnable();
            set
            {
                ViewModelSource.setSfuNsEnable(value);
                OnPropertyChanged(nameof(IsEnableSfuNs));
                //Disable Krisp
                OnPropertyChanged(nameof(IsEnableKrisp));
            }
        }

        /// <summary>
        /// Mirror of IsEnableSfuNs: after setting, both getters are refreshed so the view shows the
        /// controller's resulting pair.
        /// </summary>
        public bool IsEnableKrisp
        {
            get => ViewModelSource.getKrispEnable();
            set
            {
                ViewModelSource.setKrispEnable(value);
                //Disable Sfu ns
                OnPropertyChanged(nameof(IsEnableKrisp));
                OnPropertyChanged(nameof(IsEnableSfuNs));
            }
        }

        public bool IsEnableWebrtcAec
        {
            get => ViewModelSource.getWebrtcAecEnable();
            set
            {
                ViewModelSource.setWebrtcAecEnable(value);
                OnPropertyChanged(nameof(IsEnableWebrtcAec));
            }
        }

        public bool IsEnableWebrtcAgc
        {
            get => ViewModelSource.getWebrtcAgcEnable();
            set
            {
                ViewModelSource.setWebrtcAgcEnable(value);
                OnPropertyChanged(nameof(IsEnableWebrtcAgc));
            }
        }

        public bool IsEnableWebrtcEq
        {
            get => ViewModelSource.getWebrtcEqEnable();
            set
            {
                ViewModelSource.setWebrtcEqEnable(value);
                OnPropertyChanged(nameof(IsEnableWebrtcEq));
            }
        }

        public bool IsEnableWebrtcNs
        {
            get => ViewModelSource.getWebrtcNsEnable();
            set
            {
                ViewModelSource.setWebrtcNsEnable(value);
                OnPropertyChanged(nameof(IsEnableWebrtcNs));
            }
        }

        /// <summary>
        /// Also refreshed by ReloadMediaSetting together with the audio switches.
        /// </summary>
        public bool IsIgnoreCloudConfig
        {
            get => ViewModelSource.getIgnoreCloudConfig();
            set
            {
                ViewModelSource.setIgnoreCloudConfig(value);
                OnPropertyChanged(nameof(IsIgnoreCloudConfig));
            }
        }

        public bool IsEnableVideoShare
        {
            get => ViewModelSource.getEnableVideoShare();
            set
            {
                ViewModelSource.setEnableVideoShare(value);
                OnPropertyChanged(nameof(IsEnableVideoShare));
            }
        }

        public bool IsEnableShareAudioBeldavoMusic
        {
            get => ViewModelSource.getSharedAudioWithBeldavoMusicAttr();
            set
            {
                ViewModelSource.setSharedAudioWithBeldavoMusicAttr(value);
                OnPropertyChanged(nameof(IsEnableShareAudioBeldavoMusic));
            }
        }

        public bool IsEnableShareAudioRnNoise
        {
            get => ViewModelSource.getSharedAudioWithRnNoiseAttr();
            set
            {
                ViewModelSource.setSharedAudioWithRnNoiseAttr(value);
                OnPropertyChanged(nameof(IsEnableShareAudioRnNoise));
            }
        }
        public List<string> WebinarStatusList { get; }
        private string _selectedWebinarStatus;
        /// <summary>
        /// Free-form status text passed to WebinarStatusChange4Debug; blank values are ignored
        /// there.
        /// </summary>
        public string SelectedWebinarStatus
        {
            get => _selectedWebinarStatus;
            set
            {
                OnPropertyChanged(ref _selectedWebinarStatus, value);
            }
        }

        /// <summary>
        /// Logs every read and write, which shows in the log how often the view polls the value.
        /// </summary>
        public bool EchoLeakEnable
        {
            get
            {
                bool enable = ViewModelSource.getEchoLeakEnable();
                Utils.Logger.Log.Instance.Info($"get EchoLeakEnable={enable}");
                return enable;
            }
            set
            {
                ViewModelSource.setEchoLeakEnable(value);
                Utils.Logger.Log.Instance.Info($"set EchoLeakEnable={value}");
                OnPropertyChanged(nameof(EchoLeakEnable));
            }
        }

        /// <summary>
        /// Re-raises CanSwitchDisplayMode because the monitor count is part of that getter.
        /// </summary>
        private void Instance_MonitorChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(CanSwitchDisplayMode));
        }

        #endregion

        #region Command
        public void SendLogViaFileStack()
        {
            ViewModelSource.sendLogViaFileStack();
        }

        public void SendLogViaEmail()
        {
            ViewModelSource.sendLogViaEmail();
        }

        /// <summary>
        /// Opens a fixed folder under the user's temp path in the shell. Any failure, such as a
        /// missing folder, is logged as an error instead of being thrown to the UI.
        /// </summary>
        public void ShowLogFoler()
        {
            try
            {
                string userTemp = Path.GetTempPath();
                string logFoler = Path.Combine(userTemp, "TelraRio");
                Process.Start(new ProcessStartInfo
                {
                    FileName = logFoler,
                    UseShellExecute = true,
                    Verb = "open"
                });
            }
            catch (Exception e)
            {
                Utils.Logger.Log.Instance.Error($"DebugPanelViewModel ShowLogFoler throw exception:\r\n");
                Utils.Logger.Log.Instance.Error(e.ToString());
            }
        }

        public void SendAudioFiles()
        {
            ViewModelSource.sendAudioFiles();
        }

        /// <summary>
        /// Null or empty IDs are ignored. The ID is saved to the debug config before the controller
        /// is asked to join.
        /// </summary>
        public void JoinMeeting(string meetingId)
        {
            if (string.IsNullOrEmpty(meetingId)) return;
            RoomsHostManagerService.SaveDebugConfig(meetingId);
            ViewModelSource.joinMeeting(meetingId);
        }

        public void ReloadWeb()
        {
        }

        public void NavigateUrl(string url)
        {
        }

        /// <summary>
        /// Does nothing when no toolbar instance exists.
        /// </summary>
        public void DisableToolbarAutoHide()
        {
            RoomsToolbar.Instance?.DisableDebounce();
        }

        public void LeaveMeeting()
        {
            ViewModelSource.leaveMeeting();
        }

        public void startHDMISharing()
        {
            ViewModelSource.startHDMISharing();
        }

        /// <summary>
        /// These three methods ask the controller to switch the display model: touchscreen HDMI,
        /// plain HDMI or automatic determination.
        /// </summary>
        public void SwitchTouchMode()
        {
            ViewModelSource.switchRoomsDisplaysModel(ERoomsModelType.ERoomsModelType_HDMI_Touchscreen);
        }
        public void SwitchNormalMode()
        {
            ViewModelSource.switchRoomsDisplaysModel(ERoomsModelType.ERoomsModelType_HDMI);
        }

        public void SwitchAutoMode()
        {
            ViewModelSource.switchRoomsDisplaysModel(ERoomsModelType.ERoomsModelType_Automatic_Determination);
        }
        /// <summary>
        /// Show and hide go through the event bus, so any toolbar listener reacts without this
        /// class knowing about it.
        /// </summary>
        public void ShowToolbarView()
        {
            RoomsEventManager.Publish(RoomsEventType.OnShowToolbar);
        }

        public void HideToolbarView()
        {
            RoomsEventManager.Publish(RoomsEventType.OnHideToolbar);
        }

        /// <summary>
        /// Shows the text returned by the managed-memory helper, which runs the collection.
        /// </summary>
        public void GCCollect()
        {
            MessageBox.Show(ManagedMemoryHelper.GCCollect(new LogTransInfo()));
        }

        /// <summary>
        /// Publishes the current MockParticipantNumber as the event payload.
        /// </summary>
        public void MockParticipants()
        {
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnMockParticipantNumber, MockParticipantNumber));
        }

        /// <summary>
        /// Logs the selected status, then publishes it as a typed message so listeners receive the
        /// enum value.
        /// </summary>
        public void MockRoomConnectionStatusUpdate()
        {
            LogInfo($"MockRoomConnectionStatusUpdate,status:{this.SelectedMockRoomConnectionStatus}");
            RoomsEventManager.Publish(new RoomsEventMessage<EMeetingRoomConnectionStatus>(RoomsEventType.OnMockRoomConnectionStatus, SelectedMockRoomConnectionStatus));
        }

        /// <summary>
        /// This and the next three methods publish mock audio and video on/off events with no
        /// payload.
        /// </summary>
        public void AudioOn()
        {
            RoomsEventManager.Publish(RoomsEventType.OnMockAudioOn);
        }

        public void AudioOff()
        {
            RoomsEventManager.Publish(RoomsEventType.OnMockAudioOff);
        }

        public void VideoOn()
        {
            RoomsEventManager.Publish(RoomsEventType.OnMockVideoOn);
        }

        public void VideoOff()
        {
            RoomsEventManager.Publish(RoomsEventType.OnMockVideoOff);
        }

        public void TestChangeBackgroundImage()
        {
            MessageBox.Show(UIRoomApplicationViewModel.Instance.MockBgImageChanged());
        }

        /// <summary>
        /// Goes to the debug-setting controller created in OnStarted. Before OnStarted, or if the
        /// factory returned null, the call does nothing. SetSchedulUpdateInterval below follows the
        /// same rule.
        /// </summary>
        public void SetSchedulRebootInterval(int interval)
        {
            _debugSettingViewModelController?.setScheduleRebootInterval(interval);
        }

        public void SetSchedulUpdateInterval(int interval)
        {
            _debugSettingViewModelController?.setScheduleUpgradeInterval(interval);
        }

        /// <summary>
        /// Runs a fixed sequence of mocked upgrade states. Each modal box blocks until it is
        /// dismissed, so every following mock call waits for the tester, letting each state be seen
        /// in turn.
        /// </summary>
        public void ShowUpgrade()
        {
            MessageBox.Show("MockFocusUpgradeStatus(true)");
            ServiceCenter.UpgradeService.Controller.MockFocusUpgradeStatus(true);

            MessageBox.Show("MockUpgradeStatus(true)");
            ServiceCenter.UpgradeService.Controller.MockUpgradeStatus(true);

            MessageBox.Show("MockUpgradingResult(false)");
            ServiceCenter.UpgradeService.Controller.MockUpgradingResult(false);

            MessageBox.Show("MockFocusUpgradeStatus(false)");
            ServiceCenter.UpgradeService.Controller.MockFocusUpgradeStatus(false);

            MessageBox.Show("MockFocusUpgradeStatus(true)");
            ServiceCenter.UpgradeService.Controller.MockFocusUpgradeStatus(true);

            MessageBox.Show("MockUpgradeStatus(true)");
            ServiceCenter.UpgradeService.Controller.MockUpgradeStatus(true);

            MessageBox.Show("MockUpgradingResult(false)");
            ServiceCenter.UpgradeService.Controller.MockUpgradingResult(true);
        }
        /// <summary>
        /// Records the crash description before asking the controller for a managed crash. Unlike
        /// the other simulations, it asks for no confirmation.
        /// </summary>
        public void SimulationCrash()
        {
            Utils.Logger.Log.Instance.Info("DebugPanelViewModel->SimulationCrash");
            ExceptionInfo.SimulationCrashInfo = "DranoNex.IDebugPanelViewModel.simulationCrash(CRASH_CLR)";
            ViewModelSource.simulationCrash(ECrashType.CRASH_CLR);
        }
        /// <summary>
        /// After confirmation it throws on the calling thread, normally the UI thread, so the
        /// exception goes to whatever unhandled-exception handling the app has. SimulationCrashInfo
        /// is set first so that description is in place when the crash is handled.
        /// </summary>
        public void SimulationUICrash()
        {
            if (System.Windows.MessageBox.Show("Are you sure to SimulationUICrash?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }

            LogInfoAction("Start SimulationUICrash");
            Utils.Logger.Log.Instance.Info("DebugPanelViewModel->SimulationUICrash");
            ExceptionInfo.SimulationCrashInfo = "DebugPanelViewModel.SimulationUICrash.ThrowNullReferenceException";
            throw new NullReferenceException("Simulation UI Exception is thrown!");
        }

        /// <summary>
        /// Confirmed like the UI crash, but the crash itself is triggered inside the controller
        /// with the native crash type.
        /// </summary>
        public void SimulationCoreLibCrash()
        {
            if (System.Windows.MessageBox.Show("Are you sure to SimulationCoreLibCrash?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }
            LogInfoAction("Start SimulationCoreLibCrash");
            Utils.Logger.Log.Instance.Info("DebugPanelViewModel->SimulationCoreLibCrash");
            ExceptionInfo.SimulationCrashInfo = "DranoNex.IDebugPanelViewModel.simulationCrash(CRASH_CPP)";
            ViewModelSource.simulationCrash(ECrashType.CRASH_CPP);
        }

        /// <summary>
        /// After confirmation the controller is asked to simulate an unresponsive state, with the
        /// description recorded first.
        /// </summary>
        public void SimulationANR()
        {
            if (System.Windows.MessageBox.Show("Are you sure to SimulationANR?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }
            LogInfoAction("Start SimulationANR");
            Utils.Logger.Log.Instance.Info("DebugPanelViewModel->SimulationANR");
            ExceptionInfo.SimulationCrashInfo = "DranoNex.IDebugPanelViewModel.simulationAnr";
            ViewModelSource.simulationAnr();
        }

        /// <summary>
        /// Runs the countdown on a background task so the UI stays responsive until the ANR starts.
        /// The loop goes from i = 0 to 10, printing 10 down to 0 once per second, so about eleven
        /// seconds pass. Console output and the final simulationAnr call are marshalled to the main
        /// dispatcher.
        /// </summary>
        public void DelaySimulationANR()
        {
            if (System.Windows.MessageBox.Show("Are you sure to DelaySimulationANR?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }
            _ = Task.Run(async () =>
            {
                int countDown = 10;
                for (int i = 0; i <= countDown; i++)
                {
                    RoomsDispatcherManager.MainDispatcher.DispatchToInvoke(() =>
                    {
                        LogInfoAction($"SimulationANR Countdown:{countDown - i}");
                    });
                    await Task.Delay(1000);
                }

                RoomsDispatcherManager.MainDispatcher.DispatchToInvoke(() =>
                {
                    LogInfoAction("Start SimulationANR");
                });

                Utils.Logger.Log.Instance.Info("DebugPanelViewModel->SimulationANR");
                ExceptionInfo.SimulationCrashInfo = "DranoNex.IDebugPanelViewModel.simulationAnr";
                RoomsDispatcherManager.MainDispatcher.DispatchToInvoke(() =>
                {
                    ViewModelSource.simulationAnr();
                });
            });
        }

        /// <summary>
        /// Only publishes the event after confirmation; a render listener does the failing.
        /// </summary>
        public void SimulationRenderException()
        {
            if (MessageBox.Show("Are you sure to SimulationRenderException?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }
            RoomsEventManager.Publish(RoomsEventType.SimulationRenderException);
        }

        public void SendFeedback()
        {
            PanelView = DebugPanelView.SendFeedbackView;
        }
        /// <summary>
        /// Blank or whitespace-only text is rejected with a message. Otherwise feedbackType picks
        /// the controller call. Any value outside 0 to 3 sends nothing, but the success box, the
        /// cleared text and the return to MainView still follow.
        /// </summary>
        public void SendFeedbackOK()
        {
            if (String.IsNullOrWhiteSpace(FeedbackMsg))
            {
                System.Windows.MessageBox.Show("Message can not be empty");
                return;
            }
            // Takes the text's bytes in Encoding.Default and decodes them as UTF-8 before sending.
            string message = System.Text.Encoding.UTF8.GetString(Encoding.Default.GetBytes(feedbackMsg));
            if (feedbackType == 0)
            {
                ViewModelSource.sendReportIssue(message, EReportIssueType.SelfTest);
            }
            else if (feedbackType == 1)
            {
                ViewModelSource.sendReportIssue(message, EReportIssueType.IssueInCall);
            }
            else if (feedbackType == 2)
            {
                ViewModelSource.sendReportIssue(message, EReportIssueType.SomethingElse);
            }
            else if (feedbackType == 3)
            {
                ViewModelSource.sendFeedBackCustomMsg(message);
            }
            System.Windows.MessageBox.Show("Feedback Success!");
            FeedbackMsg = String.Empty;
            PanelView = DebugPanelView.MainView;
        }
        public void SendFeedbackCancel()
        {
            FeedbackMsg = String.Empty;
            PanelView = DebugPanelView.MainView;
        }
        /// <summary>
        /// Accepts 1 to 100 inclusive; 0 or 101 only show the range message and change nothing.
        /// </summary>
        public void SetUpdatePasscode(int nMinute)
        {
            //Test code...
            if (nMinute >= 1 && nMinute <= 100)
            {
                ViewModelSource.setUpdatePasscode(nMinute);
                MessageBox.Show($"Passcode update minute is {nMinute}", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            System.Windows.MessageBox.Show("Passcode minute must 1~100");
        }
        /// <summary>
        /// Same inclusive 1 to 100 range check as the passcode setter, applied to the avatar cache
        /// count.
        /// </summary>
        public void SetAvatarCacheCount(int count)
        {
            //Test code...
            if (count >= 1 && count <= 100)
            {
                ViewModelSource.setAvatarCache(count);
                MessageBox.Show($"Avatar cache count is {count}", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            System.Windows.MessageBox.Show("Avatar cache count must 1~100");
        }

        /// <summary>
        /// On success it writes to the console through LogInfo rather than a message box;
        /// out-of-range values show the range message.
        /// </summary>
        public void SetMockIssueReportCount(int count)
        {
            //Test code...
            if (count >= 1 && count <= 100)
            {
                CommonServiceCenter.IxvalinDebugSettingService.SetMockIssueReportCount(count);
                LogInfo($"Issue report send {count} Success");
                return;
            }
            System.Windows.MessageBox.Show("Issue report count must 1~100");
        }

        public void SaveVideoFrame()
        {
            RoomsEventManager.Publish(RoomsEventType.OnSaveVideoFrame);
        }

        /// <summary>
        /// Publishes the mock-error event and then confirms it with a message box.
        /// </summary>
        public void EnableWebViewErrorPage()
        {
            RoomsEventManager.Publish(RoomsEventType.OnEnableMockWebViewError);
            MessageBox.Show("Webview was enable show error page");
        }
        public void JoinWebinar()
        {
            ViewModelSource.joinWebinar();
        }

        /// <summary>
        /// Trims the URL in place, rejects empty input, then uses the Uri constructor as a format
        /// check. The confirmation text changes when signage mode is already on. Only a Yes answer
        /// calls the mock entry. One LogTransInfo ties the start and end log lines together.
        /// </summary>
        public void EnterDigitalSignageMode()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            DigitalSignageUrl = DigitalSignageUrl.Trim();
            if (string.IsNullOrEmpty(DigitalSignageUrl))
            {
                MessageBox.Show("Invalid URI:Url is NullOrEmpty.", "fail");
                return;
            }
            try
            {
                // The constructor requires an absolute URI, so for example a bare host name
                // without a scheme throws and is reported as an incorrect format.
                Uri uri = new Uri(DigitalSignageUrl);
            }
            catch (Exception)
            {
                LogWarn($"[DigitalSignage],Invalid URI,URL=" + DigitalSignageUrl);
                MessageBox.Show("Invalid URI:The format of the URI is incorrect.", "fail");
                return;
            }
            LogInfo($"Start", logTransInfo);
            string message = $"Turn on Digital Signage Mode?\n{digtialSignageUrl}";
            if (ServiceCenter.ScreenSaverService.IsDigitalSignageMode)
            {
                message = $"Digital Signage has already turned on.\nDo you want to update url?\n{digtialSignageUrl}";
            }
            MessageBoxResult messageBoxResult = MessageBox.Show(message, "Confirm", MessageBoxButton.YesNo);
            if (messageBoxResult != MessageBoxResult.Yes)
            {
                LogWarn($"Return,[DigitalSignage],User cancel confirm dialog", logTransInfo);
                return;
            }
            UIRoomApplicationViewModel.Instance.MockEnterDigitalSignageMode(DigitalSignageUrl);
            LogWarn($"End,[DigitalSignage],User Trun on DigitalSignage,DigitalSignageMode={DigitalSignageMode},DigitalSignageUrl={DigitalSignageUrl}", logTransInfo);

        }
        public void LeaveDigitalSignageMode()
        {
            // Nothing is logged or changed unless the tester confirms.
            if (MessageBox.Show("Turn off Digital Signage Mode?", "Confirm", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                LogTransInfo logTransInfo = new LogTransInfo();
                LogInfo($"Start", logTransInfo);
                UIRoomApplicationViewModel.Instance.MockLeaveDigtialsignageMode();
                LogInfo($"End", logTransInfo);
            }
        }

        public void EnterDimMode()
        {
            UIRoomApplicationViewModel.Instance.MockEnterDimMode();
        }

        public void Awake()
        {
            UIRoomApplicationViewModel.Instance.MockAwake();
        }

        public void ShowDSErrorBanner()
        {
            // Sets a signage error with a fixed test reason, then confirms it with a message box.
            ServiceCenter.ScreenSaverService.SetDigtialSignageError(new LogTransInfo(), "DEBUG_Test");
            MessageBox.Show("SetDigtialSignageError:DEBUG_Test", "Success");
        }

        private bool _dSAudioMuted = false;

        public void MuteDSAudio()
        {
            _dSAudioMuted = !_dSAudioMuted;
        }

        /// <summary>
        /// Creates one LogTransInfo and passes it to the service as well, so the service's log
        /// entries match this method's start and end lines. StopMirror does the same.
        /// </summary>
        public void StartMirror()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            ServiceCenter.MirrorDisplayService.StartScreenMirror(logTransInfo);
            LogInfo($"End", logTransInfo);
        }

        public void StopMirror()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            ServiceCenter.MirrorDisplayService.StopScreenMirror(logTransInfo);
            LogInfo($"End", logTransInfo);
        }

        /// <summary>
        /// Show and hide call the static loading helper directly.
        /// </summary>
        public void StartShowLoading()
        {
            LoadingHelper.Show();
        }

        public void StopShowLoading()
        {
            LoadingHelper.Hide();
        }

        public void UseCustomWebviewUserAgent()
        {
            RoomsEventManager.Publish(RoomsEventType.OnMockUseCustomWebviewUserAgent);
            MessageBox.Show("Webview was use CustomWebviewUserAgent");
        }
        public void SetAndonContextId(string contextId)
        {
            // All Andon and hardware-network mocks use null-conditional calls, so they do nothing
            // when no controller is attached.
            ViewModelSource?.setAndonContextId(contextId);
        }

        public void SetHardwareNetworkMockFail()
        {
            // Passing true makes the hardware network status report failure;
            // CancelHardwareNetworkMockFail passes false.
            ViewModelSource?.setHardwareNetworkStatusMockForAt(true);
        }

        public void CancelHardwareNetworkMockFail()
        {
            ViewModelSource?.setHardwareNetworkStatusMockForAt(false);
        }

        public void StartLocalBasicDiagnosis()
        {
            // Diagnosis results are not returned here; they come back through OnOutputAppended and
            // OnRunningStateChanged, subscribed in OnStarted.
            ServiceCenter.DiagnosisService.StartLocalBasicDiagnosis(new LogTransInfo());
        }

        public void StartFullDiagnosis()
        {
            ServiceCenter.DiagnosisService.StartFullDiagnosis(new LogTransInfo());
        }

        public void CancelDiagnosis()
        {
            ServiceCenter.DiagnosisService.CancelDiagnosis(new LogTransInfo());
        }
        
        public void StartAndonTrace()
        {
            ViewModelSource?.startAndonTrace();
        }

        public void StopAndonTrace()
        {
            ViewModelSource?.stopAndonTrace();
        }

        private bool _andonDataVaild;
        /// <summary>
        /// The setter forwards to the controller but raises no change notification, so the field is
        /// the only local record.
        /// </summary>
        public bool AndonDataValid
        {
            get
            {
                return _andonDataVaild;
            }
            set
            {
                _andonDataVaild = value;
                ViewModelSource?.setAndonDataValid(_andonDataVaild);
            }
        }

        #endregion


        #region Core

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
        }

        /// <summary>
        /// The environment list is built before the default selection is chosen, since
        /// InitializeEnvironmentTypeSelectedItem searches EnvironmentTypes. The debug-setting
        /// controller is created here, so the schedule setters are no-ops until this runs. Each
        /// subscription made here has a matching removal in OnClean. The running flag is copied
        /// once because later changes arrive only through the event.
        /// </summary>
        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            InitializeEnvironmentTypes(this.ViewModelSource.getEnvironmentTypes());
            InitializeEnvironmentTypeSelectedItem();

            _debugSettingViewModelController = IViewModelControllerFactory.getInstance().createDebugSettingViewModelController();
            _debugSettingViewModelController?.initialize();

            ViewModelController.OnShowMediaInfo += OnShowMediaInfo;
            ServiceCenter.DiagnosisService.OnOutputAppended += AppendDiagnosisOutput;
            ServiceCenter.DiagnosisService.OnRunningStateChanged += OnDiagnosisRunningStateChanged;
            CommonServiceCenter.VoiceInputService.DiagnosticRecordingStateChanged += OnVoiceInputRecordingStateChanged;
            CommonServiceCenter.VoiceInputService.DiagnosticTranscriptionUpdated += OnVoiceInputTranscriptionUpdated;
            CommonServiceCenter.VoiceInputService.DiagnosticErrorOccurred += OnVoiceInputErrorOccurred;
            // Placeholder text that the first diagnosis message is appended to after a blank line.
            DiagnosisOutput = "Diagnosis connector initialized. Use the debug actions below to run a basic diagnosis.";
            IsDiagnosisRunning = ServiceCenter.DiagnosisService.IsDiagnosisRunning;
            RefreshVoiceInputDevice();
            LoadLogSettings();
        }

        /// <summary>
        /// Stops any validation recording first, so the voice service does not keep recording after
        /// the handlers are gone. It then unsubscribes everything OnStarted added, cleans the
        /// debug-setting controller and empties the environment wrappers before the base cleanup.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            if (voiceInputValidationStarted)
            {
                CommonServiceCenter.VoiceInputService.StopDiagnosticRecording();
                voiceInputValidationStarted = false;
            }
            CommonServiceCenter.VoiceInputService.DiagnosticRecordingStateChanged -= OnVoiceInputRecordingStateChanged;
            CommonServiceCenter.VoiceInputService.DiagnosticTranscriptionUpdated -= OnVoiceInputTranscriptionUpdated;
            CommonServiceCenter.VoiceInputService.DiagnosticErrorOccurred -= OnVoiceInputErrorOccurred;
            ServiceCenter.DiagnosisService.OnOutputAppended -= AppendDiagnosisOutput;
            ServiceCenter.DiagnosisService.OnRunningStateChanged -= OnDiagnosisRunningStateChanged;
            ViewModelController.OnShowMediaInfo -= OnShowMediaInfo;
            _debugSettingViewModelController?.clean();

            foreach (var item in EnvironmentTypes)
            {
                item.Clean();
            }
            EnvironmentTypes.Clear();
            base.OnClean(logTransInfo);
        }


        #endregion

        #region Voice Input Validation
        /// <summary>
        /// Copies the active microphone ID and name from the voice service and maps its
        /// availability flag to "Available" or "Unavailable". A blank ID overrides this with a
        /// no-microphone message. Any exception clears ID and name and shows the error text instead
        /// of propagating.
        /// </summary>
        public void RefreshVoiceInputDevice()
        {
            try
            {
                VoiceInputMicrophoneId = CommonServiceCenter.VoiceInputService.ActiveMicrophoneId;
                VoiceInputMicrophoneName = CommonServiceCenter.VoiceInputService.ActiveMicrophoneName;
                var available = CommonServiceCenter.VoiceInputService.IsActiveMicrophoneAvailable;
                VoiceInputDeviceStatus = available ? "Available" : "Unavailable";
                if (string.IsNullOrWhiteSpace(VoiceInputMicrophoneId))
                {
                    VoiceInputMicrophoneName = string.Empty;
                    VoiceInputDeviceStatus = "No IXVALIN microphone selected";
                }
            }
            catch (Exception e)
            {
                VoiceInputMicrophoneId = string.Empty;
                VoiceInputMicrophoneName = string.Empty;
                VoiceInputDeviceStatus = "Check failed: " + e.Message;
            }
        }

        /// <summary>
        /// Re-checks the device first. Any status other than exactly "Available" is copied to
        /// VoiceInputStatus and nothing starts. Otherwise the flag is set and recording is
        /// requested with the fixed value 180 and the selected language.
        /// </summary>
        public void StartVoiceInputValidation()
        {
            RefreshVoiceInputDevice();
            // Compares against the exact text set in RefreshVoiceInputDevice, so changing that
            // wording would block validation.
            if (VoiceInputDeviceStatus != "Available")
            {
                VoiceInputStatus = VoiceInputDeviceStatus;
                return;
            }

            voiceInputValidationStarted = true;
            VoiceInputStatus = "Starting...";
            CommonServiceCenter.VoiceInputService.StartDiagnosticRecording(180, SelectedVoiceInputLanguage);
        }

        /// <summary>
        /// Does nothing unless validation is believed running. It does not clear the flag itself;
        /// the recording-state event does that when the service reports it has stopped.
        /// </summary>
        public void StopVoiceInputValidation()
        {
            if (!voiceInputValidationStarted)
            {
                return;
            }

            VoiceInputStatus = "Stopping...";
            CommonServiceCenter.VoiceInputService.StopDiagnosticRecording();
        }

        /// <summary>
        /// Clears both the kept final text and the display, so the next segment starts a fresh
        /// transcript.
        /// </summary>
        public void ClearVoiceInputTranscript()
        {
            voiceInputFinalTranscript = string.Empty;
            VoiceInputTranscript = string.Empty;
        }

        /// <summary>
        /// May fire on a non-UI thread, so the update is marshalled. The flag follows the service's
        /// reported state, and the device is re-checked in case the microphone changed.
        /// </summary>
        private void OnVoiceInputRecordingStateChanged(bool recording)
        {
            RunVoiceInputUiUpdate(() =>
            {
                voiceInputValidationStarted = recording;
                VoiceInputStatus = recording ? "Recording" : "Stopped";
                RefreshVoiceInputDevice();
            });
        }

        /// <summary>
        /// Final segments are appended to the kept transcript. Partial ones are shown appended to
        /// it but not kept, so the next partial replaces the previous one. For example, with
        /// "hello" kept, a partial "wor" shows "hello wor", and a final "world" then shows and
        /// keeps "hello world". The status shows the confidence with two decimals.
        /// </summary>
        private void OnVoiceInputTranscriptionUpdated(string text, bool isFinal, float confidence)
        {
            RunVoiceInputUiUpdate(() =>
            {
                if (isFinal)
                {
                    voiceInputFinalTranscript = AppendVoiceInputText(voiceInputFinalTranscript, text);
                    VoiceInputTranscript = voiceInputFinalTranscript;
                }
                else
                {
                    VoiceInputTranscript = AppendVoiceInputText(voiceInputFinalTranscript, text);
                }

                VoiceInputStatus = $"Recording ({(isFinal ? "final" : "partial")}, confidence {confidence:0.00})";
            });
        }

        /// <summary>
        /// An error ends validation locally and shows the error code and message, then re-checks
        /// the device.
        /// </summary>
        private void OnVoiceInputErrorOccurred(Ixvalin.EVoiceInputError error, string message)
        {
            RunVoiceInputUiUpdate(() =>
            {
                voiceInputValidationStarted = false;
                VoiceInputStatus = $"Error [{error}]: {message}";
                RefreshVoiceInputDevice();
            });
        }

        /// <summary>
        /// Joins with exactly one space between the trimmed edges: "hello " plus " world" gives
        /// "hello world". An empty current returns the new text fully trimmed, and a blank new text
        /// leaves current unchanged.
        /// </summary>
        private static string AppendVoiceInputText(string current, string text)
        {
            if (string.IsNullOrWhiteSpace(current))
            {
                return text.Trim();
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                return current;
            }

            return current.TrimEnd() + " " + text.TrimStart();
        }

        /// <summary>
        /// Runs the update inline when there is no application dispatcher or when already on the UI
        /// thread. Otherwise it is queued with BeginInvoke, so it runs later rather than before
        /// this method returns.
        /// </summary>
        private static void RunVoiceInputUiUpdate(Action update)
        {
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                update();
            }
            else
            {
                dispatcher.BeginInvoke(update);
            }
        }
        #endregion

        /// <summary>
        /// One shared argument object for all share-guide mocks. Each action changes fields on it
        /// and republishes it, so toggles build on each other across clicks until ShowShareGuide
        /// resets the main fields.
        /// </summary>
        private readonly ShareGuideEventArgs _shareGuideEventArgs = new ShareGuideEventArgs();

        /// <summary>
        /// Resets the pair code, tab flag, guide type, password and wireless code to fixed sample
        /// values before publishing. The camera, HDMI, wireless-tab and audio toggles are not
        /// reset.
        /// </summary>
        public void ShowShareGuide()
        {
            _shareGuideEventArgs.MeetingId = "567254437";
            _shareGuideEventArgs.PairCode = "GSXD21";
            _shareGuideEventArgs.IsTab = true;
            _shareGuideEventArgs.ShareGuideType = UIShareGuideType.ExternalSharingType;
            _shareGuideEventArgs.MeetingPassword = string.Empty;
            _shareGuideEventArgs.WirelessShareCode = string.Empty;

            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, _shareGuideEventArgs));
        }

        /// <summary>
        /// Flips the tab flag and republishes the shared arguments.
        /// </summary>
        public void ShowTab()
        {
            _shareGuideEventArgs.IsTab = !_shareGuideEventArgs.IsTab;
            var newValue = _shareGuideEventArgs;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, newValue));
        }

        /// <summary>
        /// Flips between an empty pair code and a generated one made of "PC" and the current UTC
        /// long time string.
        /// </summary>
        public void HidePairCode()
        {
            _shareGuideEventArgs.PairCode = string.IsNullOrEmpty(_shareGuideEventArgs.PairCode) ? "PC" + DateTime.UtcNow.ToLongTimeString() : string.Empty;
            var newValue = _shareGuideEventArgs;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, newValue));
        }

        /// <summary>
        /// Same flip as HidePairCode, for the meeting password with a "PSW" prefix.
        /// </summary>
        public void ShowPassword()
        {
            _shareGuideEventArgs.MeetingPassword = string.IsNullOrEmpty(_shareGuideEventArgs.MeetingPassword) ? "PSW" + DateTime.UtcNow.ToLongTimeString() : string.Empty;
            var newValue = _shareGuideEventArgs;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, newValue));
        }

        private int _shareGuideTypeIndex = 0;
        /// <summary>
        /// Applies the current index as the guide type, publishes, then advances, wrapping after 8
        /// back to 0, so nine types are cycled. Index 2 clears the pair code, index 8 sets a fixed
        /// wireless share code, and any other index fills the pair code only if it is empty.
        /// </summary>
        public void ChangeShareGuideType()
        {
            _shareGuideEventArgs.ShareGuideType = (UIShareGuideType)_shareGuideTypeIndex;
            if (_shareGuideTypeIndex == 2)
            {
                _shareGuideEventArgs.PairCode = string.Empty;
            }
            else if (_shareGuideTypeIndex == 8)
            {
                _shareGuideEventArgs.WirelessShareCode = "1234";
            }
            else if (string.IsNullOrEmpty(_shareGuideEventArgs.PairCode))
            {
                _shareGuideEventArgs.PairCode = "PC" + DateTime.UtcNow.ToLongTimeString();
            }
            var newValue = _shareGuideEventArgs;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, newValue));

            _shareGuideTypeIndex++;
            if (_shareGuideTypeIndex > 8)
            {
                _shareGuideTypeIndex = 0;
            }
        }

        /// <summary>
        /// Clears the pair code before publishing the hide event, so a later HidePairCode call
        /// generates a new one.
        /// </summary>
        public void HideShareGuide()
        {
            _shareGuideEventArgs.PairCode = string.Empty;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnHideShardingGuide));
        }

        /// <summary>
        /// This and the next three methods each flip one flag on the shared arguments and republish
        /// them.
        /// </summary>
        public void ShowCameraTab()
        {
            _shareGuideEventArgs.ShowCameraTab = !_shareGuideEventArgs.ShowCameraTab;
            var newValue = _shareGuideEventArgs;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, newValue));
        }

        public void ShowHdmiTab()
        {
            _shareGuideEventArgs.ShowHdmiTab = !_shareGuideEventArgs.ShowHdmiTab;
            var newValue = _shareGuideEventArgs;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, newValue));
        }

        public void ShowWirelesslyTab()
        {
            _shareGuideEventArgs.ShowWirelesslyTab = !_shareGuideEventArgs.ShowWirelesslyTab;
            var newValue = _shareGuideEventArgs;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, newValue));
        }

        public void EnableHdmiShareAudio()
        {
            _shareGuideEventArgs.EnableHdmiShareAudio = !_shareGuideEventArgs.EnableHdmiShareAudio;
            var newValue = _shareGuideEventArgs;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShardingGuide, newValue));
        }
        private int _externalSharingTypeIndex = 0;
        /// <summary>
        /// Cycles the index through 0, 1 and 2. Index 0 sends an empty pair code; indexes 1 and 2
        /// send the last six digits of the current tick count, for example ticks ending in
        /// ...123456 give "123456". The sharing type's name travels with the code.
        /// </summary>
        public void MockPairCode()
        {
            var externalSharingType = (ExternalSharingType)_externalSharingTypeIndex;
            string pairCode = string.Empty;
            if (_externalSharingTypeIndex > 0 && _externalSharingTypeIndex <= 2)
            {
                pairCode = DateTime.Now.Ticks.ToString();
                pairCode = pairCode.Substring(pairCode.Length - 6);
            }
            object[] param = new object[] { pairCode, externalSharingType.ToString() };
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.MockPairCode, param));
            _externalSharingTypeIndex++;
            if (_externalSharingTypeIndex > 2)
            {
                _externalSharingTypeIndex = 0;
            }
        }

        /// <summary>
        /// Resets the shared error to "meeting not live" before publishing, which undoes the
        /// cycling done by ChangeWebinarErrorType.
        /// </summary>
        public void ShowWebinarErrorPage()
        {
            _webinarErrorEventArgs.WebinarError = DranoNex.EHomeviewWebinarError.EWebinarError_Meeting_NotLive;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.ShowWebinarErrorPage, _webinarErrorEventArgs));
        }

        readonly private UserControls.WebinarErrorEventArgs _webinarErrorEventArgs = new UserControls.WebinarErrorEventArgs(DranoNex.EHomeviewWebinarError.EWebinarError_Meeting_NotLive);
        /// <summary>
        /// Created in OnStarted by the controller factory and cleaned in OnClean; it may be null,
        /// hence the null-conditional calls.
        /// </summary>
        private Ixvalin.IDebugSettingViewModelController? _debugSettingViewModelController;

        private Service.WebinarAttendeeStatusEventArgs? _webinarAttendeeStatusEventArgs;

        private int _webinarErrorTypeIndex = 0;
        /// <summary>
        /// Raw error codes cast to the webinar error enum in this order by ChangeWebinarErrorType.
        /// </summary>
        readonly private int[] _validWebinarErrors = new int[] { 100, 101, 102, 800, 900, 1000, 5100 };
        /// <summary>
        /// Publishes the code at the current index, then advances, wrapping to 0 after the seventh
        /// entry.
        /// </summary>
        public void ChangeWebinarErrorType()
        {
            _webinarErrorEventArgs.WebinarError = (DranoNex.EHomeviewWebinarError)_validWebinarErrors[_webinarErrorTypeIndex];
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.ShowWebinarErrorPage, _webinarErrorEventArgs));
            _webinarErrorTypeIndex++;
            if (_webinarErrorTypeIndex == _validWebinarErrors.Length)
            {
                _webinarErrorTypeIndex = 0;
            }
        }

        public void HideWebinarErrorPage()
        {
            // Publishes the same event type with no payload.
            RoomsEventManager.Publish(RoomsEventType.ShowWebinarErrorPage);
        }

        public void JoinWebinarAttendeeMeetingByUrl(string url)
        {
            ServiceCenter.WebinarAttendeeMeetingService.Controller.MockJoinWebinarByUrl(url);
        }
        /// <summary>
        /// Both arrays come from the mock controller and supply the choices for the two Change
        /// methods below.
        /// </summary>
        public Ixvalin.WebinarStatus[] MockWebinarAttendeeStatus
        {
            get
            {
                return ServiceCenter.WebinarAttendeeMeetingService.Controller.MockWebinarAttendeeStatus;
            }
        }
        public Ixvalin.WebinarCode[] MockWebinarAttendeeErrors
        {
            get
            {
                return ServiceCenter.WebinarAttendeeMeetingService.Controller.MockWebinarAttendeeErrors;
            }
        }
        /// <summary>
        /// A null selection is ignored; otherwise the status is mocked and echoed in a message box.
        /// ChangeNativeWebinarAttendeeError works the same way for error codes.
        /// </summary>
        public void ChangeNativeWebinarAttendeeStatus(Ixvalin.WebinarStatus? webinarStatus)
        {
            if (!webinarStatus.HasValue)
            {
                return;
            }
            ServiceCenter.WebinarAttendeeMeetingService.Controller.MockSetWebinarStatus(webinarStatus.Value);
            MessageBox.Show($"MockSetWebinarStatus---{webinarStatus}");
        }

        public void ChangeNativeWebinarAttendeeError(Ixvalin.WebinarCode? code)
        {
            if (!code.HasValue)
            {
                return;
            }
            ServiceCenter.WebinarAttendeeMeetingService.Controller.MockSetWebinarErrorCode(code.Value);
            MessageBox.Show($"MockSetWebinarErrorCode---{code}");
        }

        public void LeaveNativeWebinarAttendee()
        {
            ServiceCenter.WebinarAttendeeMeetingService.Controller.MockLeaveWebinar();
        }

        /// <summary>
        /// Accepts 1 to 20 inclusive, despite the message wording, and sends seconds: 15 minutes
        /// becomes 900.
        /// </summary>
        public void SetWebinarQualityBannerInterval()
        {
            if (WebinarQualityBannerInterval < 1 || WebinarQualityBannerInterval > 20)
            {
                MessageBox.Show("WebinarQualityBannerInterval must be greater than 1 and less than 20");
                return;
            }
            CommonServiceCenter.IxvalinDebugSettingService.SetWebinarQualityBannerInterval(WebinarQualityBannerInterval * 60);
            MessageBox.Show($"SetWebinarQualityBannerInterval--{WebinarQualityBannerInterval}-OK");
        }
        /// <summary>
        /// Integer division back to minutes, so 930 seconds reads as 15.
        /// </summary>
        public void GetWebinarQualityBannerInterval()
        {
            WebinarQualityBannerInterval = CommonServiceCenter.IxvalinDebugSettingService.GetWebinarQualityBannerInterval() / 60;
            MessageBox.Show($"GetWebinarQualityBannerInterval--{WebinarQualityBannerInterval}-OK");
        }

        /// <summary>
        /// Publishes the attribute dump event and then logs the visual tree on the calling thread
        /// before confirming.
        /// </summary>
        public void PrintSnapshootLog()
        {
            RoomsEventManager.Publish(RoomsEventType.OnExecuteDumpAttribute);
            Common.Helpers.AutomationElementTreeHelper.PrintVisualTree(new LogTransInfo());
            MessageBox.Show("PrintSnapshootLog---OK");
        }

        public void OpenWebViewDevToolsWindow()
        {
            RoomsEventManager.Publish(RoomsEventType.OnShowOpenDevToolsTip);
        }

        public void MockRebootOS()
        {
            Utils.Logger.Log.Instance.Info("[debugpanel] - start!");
            ViewModelSource?.mockRebootOS();
            Utils.Logger.Log.Instance.Info("[debugpanel] - end!");
        }

        int _leftSeconds = 0;
        /// <summary>
        /// The input is parsed with Convert.ToInt32, so non-numeric text throws, and the result is
        /// clamped to 0 through 5500 seconds. The text drops the first three characters of the
        /// TimeSpan string, so 90 seconds gives "00:01:30" and then "01:30". Color thresholds are
        /// red below 120, grey below 600 and green otherwise.
        /// </summary>
        public void StartBreakoutRoomTimer(string leftSeconds)
        {
            Utils.Logger.Log.Instance.Info("[debugpanel] - start! leftSeconds:" + leftSeconds);
            _leftSeconds = Convert.ToInt32(leftSeconds);
            if (_leftSeconds > 5500)
            {
                _leftSeconds = 5500;
            }
            if (_leftSeconds < 0)
            {
                _leftSeconds = 0;
            }
            TimeSpan ts = new TimeSpan(0, 0, _leftSeconds);
            string seconds = ts.ToString().Substring(3);
            AutoCloseDataOfBR autoCloseDataOfBR = new AutoCloseDataOfBR();
            autoCloseDataOfBR.seconds = seconds;
            autoCloseDataOfBR.color = _leftSeconds < 120 ? Ixvalin.ColorOfAutoCloseInBR.eIxvalinColorOfAutoCloseInBR_Red : (_leftSeconds < 600 ? Ixvalin.ColorOfAutoCloseInBR.eIxvalinColorOfAutoCloseInBR_Grey : Ixvalin.ColorOfAutoCloseInBR.eIxvalinColorOfAutoCloseInBR_Green);
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnBreakoutroomCountdown, autoCloseDataOfBR));
            Utils.Logger.Log.Instance.Info("[debugpanel] - end! leftSeconds:" + leftSeconds);
        }

        int feedbackTypeIndex = 0;
        int feelingTypeIndex = 0;
        private readonly List<string> _emojiKeyList = new List<string>();
        /// <summary>
        /// Publishes the participant index with the current feedback type and emoji key, then
        /// advances only the feedback type through 0 to 7. ChangeFeelingsType sends the same
        /// payload but advances the emoji index instead. Both index into _emojiKeyList, so that
        /// list needs at least one entry.
        /// </summary>
        public void ChangeFeedbackType(int participantIndex)
        {
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.ParticipantFeedbach, new object[] { participantIndex, (Common.Enums.EFeedbackType)feedbackTypeIndex, _emojiKeyList[feelingTypeIndex] }));
            feedbackTypeIndex++;
            if (feedbackTypeIndex > 7)
            {
                feedbackTypeIndex = 0;
            }
        }

        public void ChangeFeelingsType(int participantIndex)
        {
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.ParticipantFeedbach, new object[] { participantIndex, (Common.Enums.EFeedbackType)feedbackTypeIndex, _emojiKeyList[feelingTypeIndex] }));
            feelingTypeIndex++;
            if (feelingTypeIndex >= _emojiKeyList.Count)
            {
                feelingTypeIndex = 0;
            }
        }

        /// <summary>
        /// Expects at least three parts separated by '|', for example "a|b|c"; fewer throw an index
        /// error. The participant index -1 marks the message as a summary.
        /// </summary>
        public void UpdateReactionsSummary(string summary)
        {
            var param = summary.Split('|');
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.ParticipantFeedbach, new object[] { -1, param[0], param[1], param[2] }));
        }

        /// <summary>
        /// Closed-caption mock state sent with every caption event: visibility, layout (0 or 1) and
        /// font size.
        /// </summary>
        private bool _showCc = false;
        private int _ccLayout = 0;// 0 = 1 row, 1 = 2 rows
        private int _ccFontSize = 28; // Font size is 28，32，40
        private readonly int _ccEventDataType = 2; // 0:single data; 1:2 rows data; 2:1 row data
        readonly private string _ccLongSentence = "They thought something fishy was happening in Washington. No sooner had President Biden announced his retirement and name his VP Tim Kaine's�they thought something fishy was haening in Washington. No sooner had resident Biden...";
        /// <summary>
        /// Flips visibility and republishes with the current layout and size, so the other two
        /// settings are kept.
        /// </summary>
        public void EnableOrDisableClosedCaption()
        {
            _showCc = !_showCc;
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShowClosedCaption, _showCc, _ccLayout, _ccFontSize));
        }

        /// <summary>
        /// Alternates the layout between 0 and 1 and republishes.
        /// </summary>
        public void UpdateCcLayout()
        {
            _ccLayout++;
            if (_ccLayout > 1)
            {
                _ccLayout = 0;
            }
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShowClosedCaption, _showCc, _ccLayout, _ccFontSize));
        }

        /// <summary>
        /// Cycles 28 to 32 to 40 and back to 28. Any other size is left as it is but still
        /// republished.
        /// </summary>
        public void UpdateCcFontSize()
        {
            if (_ccFontSize == 28)
            {
                _ccFontSize = 32;
            }
            else if (_ccFontSize == 32)
            {
                _ccFontSize = 40;
            }
            else if (_ccFontSize == 40)
            {
                _ccFontSize = 28;
            }

            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShowClosedCaption, _showCc, _ccLayout, _ccFontSize));
        }

        /// <summary>
        /// The data type field is readonly and set to 2, so this always uses the single-row path of
        /// GenerateCcEventTestData.
        /// </summary>
        public void SendCcEventData()
        {
            GenerateCcEventTestData(_ccEventDataType);
        }

        public void SendCcError()
        {
            ViewModelSource.sendCcError();
        }

        List<string>? _ccTestTranscripts;
        private int _ccLineNum = 1;
        /// <summary>
        /// The sample list is built on first use. Each test type publishes differently, and types 1
        /// and 2 share _ccLineNum but wrap it at different limits.
        /// </summary>
        private void GenerateCcEventTestData(int testType)
        {
            if (_ccTestTranscripts == null)
            {
                _ccTestTranscripts = new();
                _ccTestTranscripts.Add("1.The textwrap module provides some convenience functions,");
                _ccTestTranscripts.Add("2.as well as TextWrapper, the class that does all the work.");
                _ccTestTranscripts.Add("3.If you’re just wrapping or filling one or two text strings, ");
                _ccTestTranscripts.Add("4.the convenience functions should be good enough; otherwise, you should use an instance of TextWrapper for efficiency.");
                _ccTestTranscripts.Add("5.First the whitespace in text is collapsed (all whitespace is replaced by single spaces). ");
                _ccTestTranscripts.Add("6.If the result fits in the width,you should use an instance of TextWrapper");
                _ccTestTranscripts.Add("7.it is returned. Otherwise, enough words are dropped from the end so that the remaining words");
            }

            // Type 0 queues fixed fragments and streams them through a timer into one item.
            if (testType == 0)
            {
                Queue<string> contents = new();
                contents.Enqueue("The textwrap module provides\r\n some convenience functions,");
                contents.Enqueue("as well as TextWrapper, the class that does all the work.");
                contents.Enqueue(" If you’re just wrapping or filling one or two text strings, ");
                contents.Enqueue("the convenience functions should be good enough; otherwise, you should use an instance of TextWrapper for efficiency.");
                contents.Enqueue("First the whitespace in text is collapsed (all whitespace is replaced by single spaces). ");
                contents.Enqueue("If the result fits in the width,you should use an instance of TextWrapper");
                contents.Enqueue("it is returned. Otherwise, enough words are dropped from the end so that the remaining words");
                var ccItem = new CcDataItem(-1, "Alex Example", String.Empty);
                StartCcTestThread(contents, ccItem);
            }

            // Type 1 concatenates the first _ccLineNum samples: at 3, the first three strings
            // joined into one item named "Name_3". The count then cycles 1 to 5.
            if (testType == 1)
            {
                var list = _ccTestTranscripts.Take(_ccLineNum);
                string script = string.Empty;
                foreach (var item in list)
                {
                    script = script + item;
                }
                var ccItem = new CcDataItem(_ccLineNum, $"Name_{_ccLineNum}", script);
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShowCcData, new List<CcDataItem>() { ccItem }));
                _ccLineNum++;
                if (_ccLineNum > 5)
                {
                    _ccLineNum = 1;
                }
            }

            // Type 2 sends the first 55 characters of the sample at index _ccLineNum. At index 4
            // it sends the long fixed sentence instead. The index cycles 1 to 6, so the sample at
            // index 0 is never used here.
            if (testType == 2)
            {
                var ccItem = new CcDataItem(_ccLineNum, $"Name_{_ccLineNum}", _ccTestTranscripts[_ccLineNum].Substring(0, 55));
                if (_ccLineNum == 4)
                {
                    ccItem = new CcDataItem(_ccLineNum, $"Name_{_ccLineNum}", _ccLongSentence);
                }
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShowCcData, new List<CcDataItem>() { ccItem }));
                _ccLineNum++;
                if (_ccLineNum > 6)
                {
                    _ccLineNum = 1;
                }
            }
        }

        /// <summary>
        /// A DispatcherTimer ticks every 500 ms on the UI thread. Each tick dequeues one fragment,
        /// appends it to the text so far and republishes the same item with the longer transcript,
        /// then stops once the queue is empty. Null arguments return without starting.
        /// </summary>
        private void StartCcTestThread(Queue<string> contents, CcDataItem ccItem)
        {
            if (contents == null || ccItem == null)
            {
                return;
            }
            string script = string.Empty;

            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            timer.Tick += (s, e) =>
            {
                script = script + contents.Dequeue();
                ccItem.Transcript = script;
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnShowCcData, new List<CcDataItem>() { ccItem }));
                if (contents.Count <= 0)
                {
                    timer.Stop();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Layout choices for the meeting and sharing selectors; the sharing list also offers
        /// Spotlight.
        /// </summary>
        public RoomsHost.Common.Enums.LayoutModeEnum[] LayoutModeMeetingResource => _layoutModesMeetingResource;
        public RoomsHost.Common.Enums.LayoutModeEnum[] LayoutModeSharingResource => _layoutModesSharingResource;
        private RoomsHost.Common.Enums.LayoutModeEnum[] _layoutModesMeetingResource = { LayoutModeEnum.Automatic, LayoutModeEnum.Gallery, LayoutModeEnum.Speaker, LayoutModeEnum.Sidebar, LayoutModeEnum.Hybrid };
        private RoomsHost.Common.Enums.LayoutModeEnum[] _layoutModesSharingResource = { LayoutModeEnum.Automatic, LayoutModeEnum.Gallery, LayoutModeEnum.Speaker, LayoutModeEnum.Sidebar, LayoutModeEnum.Hybrid, LayoutModeEnum.Spotlight };

        /// <summary>
        /// Defaults to the left display's device ID and is sent by MockChangeLayoutMode.
        /// </summary>
        private string displayId = DisplayerRecognizer.LeftDisplayDeviceId;
        public string DisplayId
        {
            get => displayId;
            set
            {
                displayId = value;
                OnPropertyChanged(nameof(DisplayId));
            }
        }
        private LayoutModeEnum meetingLayoutMode = LayoutModeEnum.Gallery;
        public LayoutModeEnum MeetingLayoutMode
        {
            get => meetingLayoutMode;
            set
            {
                meetingLayoutMode = value;
                OnPropertyChanged(nameof(MeetingLayoutMode));
            }
        }
        private LayoutModeEnum sharingLayoutMode = LayoutModeEnum.Gallery;

        public LayoutModeEnum SharingLayoutMode
        {
            get => sharingLayoutMode;
            set
            {
                sharingLayoutMode = value;
                OnPropertyChanged(nameof(SharingLayoutMode));
            }
        }
        public void MockChangeLayoutMode()
        {
            // Publishes the display ID with both chosen layout modes as one array payload.
            object[] param = new object[] { DisplayId, MeetingLayoutMode, SharingLayoutMode };
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.OnMockChangeLayoutModeTest, param));
        }

        public void ShowFeedback()
        {
            // Only sets the application flag; any reaction is left to code watching
            // IsShowFeedback.
            RoomsApplication.Instance.IsShowFeedback = true;
        }

        /// <summary>
        /// Null-safe route to the panel console; it does nothing until LogInfoAction is set.
        /// </summary>
        private void LogInfo(string msg)
        {
            LogInfoAction?.Invoke(msg);
        }

        /// <summary>
        /// Logs the full JSON content before passing it to the controller.
        /// </summary>
        public void SaveFastConfig(string json)
        {
            Utils.Logger.Log.Instance.Info($"[Fast config] content: {json}");
            ViewModelSource?.edrSaveTestConfig(json);
        }

        /// <summary>
        /// Non-integer input is ignored without a message; otherwise the size is logged and
        /// forwarded.
        /// </summary>
        public void SetZipPackageVolumesSize(string mbStr)
        {
            if (!int.TryParse(mbStr, out int mb))
            {
                return;
            }
            Utils.Logger.Log.Instance.Info($"SetZipPackageVolumesSize: {mb}");
            ViewModelSource?.setZipPackageVolumesSize(mb);
        }

        /// <summary>
        /// Local toggle that starts false, so the first call sends true and the next one sends
        /// false.
        /// </summary>
        private bool isOpenEcho = false;
        public void SetTreatNoiseAsEcho()
        {
            isOpenEcho = !isOpenEcho;
            ViewModelSource?.setTreatNoiseAsEcho(isOpenEcho);
            Utils.Logger.Log.Instance.Info($"SetTreatNoiseAsEcho: {isOpenEcho}");
        }

        /// <summary>
        /// Re-raises change for each controller-backed audio switch and the cloud-config switch, so
        /// the view re-reads values the controller may have changed by itself.
        /// </summary>
        public void ReloadMediaSetting()
        {
            OnPropertyChanged(nameof(IsEnableSfuAgc));
            OnPropertyChanged(nameof(IsEnableSfuNs));
            OnPropertyChanged(nameof(IsEnableKrisp));
            OnPropertyChanged(nameof(IsEnableWebrtcAec));
            OnPropertyChanged(nameof(IsEnableWebrtcAgc));
            OnPropertyChanged(nameof(IsEnableWebrtcEq));
            OnPropertyChanged(nameof(IsEnableWebrtcNs));
            OnPropertyChanged(nameof(IsIgnoreCloudConfig));
        }

        public void WebinarStatusChange4Debug()
        {
            if (string.IsNullOrWhiteSpace(SelectedWebinarStatus))
            {
                return;
            }
            ViewModelSource?.webinarStatusChange4Debug(SelectedWebinarStatus);
        }
        /// <summary>
        /// Asks the meeting controller to add a mock reaction.
        /// </summary>
        public void MockEmoji()
        {
            ServiceCenter.RoomsBeldavoMeetingService.Controller.MockAddBulletReaction();
        }

        /// <summary>
        /// Diagnosis service callback; it only mirrors the running state for binding.
        /// </summary>
        private void OnDiagnosisRunningStateChanged(bool isRunning)
        {
            IsDiagnosisRunning = isRunning;
        }

        /// <summary>
        /// Separates entries with a blank line. If the output is blank, the message becomes the
        /// whole text; otherwise "A" plus "B" gives "A", two newlines, "B". Each message is also
        /// echoed to the panel console.
        /// </summary>
        private void AppendDiagnosisOutput(string message)
        {
            var current = string.IsNullOrWhiteSpace(DiagnosisOutput)
                ? message
                : DiagnosisOutput + Environment.NewLine + Environment.NewLine + message;
            DiagnosisOutput = current;
            LogInfoAction?.Invoke(message);
        }

        /// <summary>
        /// The three limits start at seven days (604800 seconds), 2048 and 360, and LoadLogSettings
        /// in OnStarted replaces them with the logger's current values.
        /// </summary>
        private int maxKeepSeconds = 7 * 24 * 60 * 60;
        public int MaxKeepSeconds
        {
            get => maxKeepSeconds;
            set
            {
                maxKeepSeconds = value;
                OnPropertyChanged(nameof(MaxKeepSeconds));
            }
        }

        private int maxTotalSize = 2048;
        public int MaxTotalSize
        {
            get => maxTotalSize;
            set
            {
                maxTotalSize = value;
                OnPropertyChanged(nameof(MaxTotalSize));
            }
        }

        private int maxFileSize = 360;
        public int MaxFileSize
        {
            get => maxFileSize;
            set
            {
                maxFileSize = value;
                OnPropertyChanged(nameof(MaxFileSize));
            }
        }

        /// <summary>
        /// Sends all three limits to the logger together.
        /// </summary>
        public void SaveLogSettings()
        {
            Utils.Logger.Log.Instance.SaveConfig(MaxKeepSeconds, MaxTotalSize, MaxFileSize);
        }

        private void LoadLogSettings()
        {
            MaxKeepSeconds = Utils.Logger.Log.Instance.MaxKeepSeconds;
            MaxTotalSize = Utils.Logger.Log.Instance.MaxTotalSize;
            MaxFileSize = Utils.Logger.Log.Instance.MaxFileSize;
        }

        /// <summary>
        /// Non-numeric text is ignored; a valid count is logged and applied to the gallery mock.
        /// </summary>
        public void SetGalleryMockParticipantCount(string count)
        {
            if (int.TryParse(count, out var value))
            {
                LogInfo($"SetGalleryMockParticipantCount: {value}");
                RoomsApplication.Instance.SetGalleryMockParticipantCount(value);
            }
        }

        /// <summary>
        /// Button label that names the theme the next click will apply.
        /// </summary>
        private string _themeName = "Change Theme(Light)";

        public string ThemeName
        {
            get { return _themeName; }
            set
            {
                if (_themeName != value)
                {
                    _themeName = value;
                    OnPropertyChanged(nameof(ThemeName));
                }
            }
        }

        private bool _isLightTheme = false;

        /// <summary>
        /// Alternates themes. Starting with _isLightTheme false, the first click applies Dark, sets
        /// the label to offer Light and flips the flag; the next click applies Light and offers
        /// Dark.
        /// </summary>
        public void ChangeTheme()
        {
            var type = _isLightTheme ? ESpringThemeMode.Light : ESpringThemeMode.Dark;
            ThemeManager.Instance.ApplyTheme(type);

            ThemeName = _isLightTheme ? "Change Theme(Dark)" : "Change Theme(Light)";
            _isLightTheme = !_isLightTheme;
        }

        /// <summary>
        /// Cleans and drops the old wrappers, then wraps each RoomsEnvironmentItem from the
        /// controller. Each wrapper's selection callback captures its own env, so a pick is applied
        /// to that wrapper's environment type.
        /// </summary>
        private void InitializeEnvironmentTypes(List<RoomsEnvironmentItem> environmentTypes)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start", logTransInfo);
            foreach (var env in EnvironmentTypes)
            {
                env.Clean();
            }
            EnvironmentTypes.Clear();
            foreach (var env in environmentTypes)
            {
                var item = new EnvironmentItem(env);
                // A pick marks the application as changing environment, tells the controller,
                // updates data tracking and refreshes IsProduction, which also refreshes
                // CanSwitchDisplayMode.
                item.SelectedItemChanged = (selectedItem) =>
                {
                    RoomsApplication.Instance.IsChangingEnvironment = true;
                    ViewModelSource.setEnvironmentSelectedItem(env.envType, selectedItem);
                    BootstraplService.DataTrackingService.UpdateEnv(new LogTransInfo());
                    IsProduction = RoomsHostManagerService.IsProduction;
                };
                EnvironmentTypes.Add(item);
            }
            LogInfo($"End", logTransInfo);
        }

        /// <summary>
        /// Picks the wrapper for the given type, BETA by default. If several match, the last one
        /// wins; if none match, the selection is left as it was. The field is assigned without
        /// notification.
        /// </summary>
        private void InitializeEnvironmentTypeSelectedItem(EEnvType environmentType = EEnvType.BETA)
        {
            foreach (var item in EnvironmentTypes)
            {
                if (item.EnvType == environmentType)
                {
                    this.environmentTypeSelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Mirrors the audio-processing flag into ShouldSoftAudioProcessing.
        /// </summary>
        private void Instance_AudioProcessingUpdated(bool isEnable)
        {
            ShouldSoftAudioProcessing = isEnable;
        }

        /// <summary>
        /// Passes the seconds straight to the screen saver service without checking the range.
        /// </summary>
        public void SetAttractTimer(int sec)
        {
            ServiceCenter.ScreenSaverService.SetAttractTimer(sec);
        }

        /// <summary>
        /// Outside production it goes straight to the developer layout through /DEBUGDEV. The
        /// environment switch is re-evaluated either way.
        /// </summary>
        public void InitDebugPanel()
        {
            if (!IsProduction)
            {
                SendCommand(@"/DEBUGDEV");
                Utils.Logger.Log.Instance.Warn($"IsProduction:{IsProduction}");
            }
            UpdateEnableChangeEnvironment();
        }

        /// <summary>
        /// Re-evaluates whether environments may change, then matches the command without regard to
        /// case. /DEBUG shows tab 0 with the feedback panel, /DEBUGDEV shows tab 1 with feedback
        /// and developer panels, and /RESET shows the console with the feedback panel hidden. Each
        /// of these hides the error text.
        /// </summary>
        public void SendCommand(string command)
        {
            UpdateEnableChangeEnvironment();
            if (command != null && !string.IsNullOrEmpty(command))
            {
                //DEBUG mode
                if (command.ToUpper() == @"/DEBUG")
                {
                    DebugPanelSelectedIndex = 0;
                    DebugConsoleVisibility = Visibility.Collapsed;
                    FeedbackPanelVisibility = Visibility.Visible;
                    DevPanelVisibility = Visibility.Collapsed;
                    DebugConsoleErrorMsgVisibility = Visibility.Hidden;
                    return;
                }

                //DEBUG DEV mode
                if (command.ToUpper() == @"/DEBUGDEV")
                {
                    DebugPanelSelectedIndex = 1;
                    DebugConsoleVisibility = Visibility.Collapsed;
                    FeedbackPanelVisibility = Visibility.Visible;
                    DevPanelVisibility = Visibility.Visible;
                    DebugConsoleErrorMsgVisibility = Visibility.Hidden;
                    return;
                }

                //reset mode
                if (command.ToUpper() == @"/RESET")
                {
                    DebugPanelSelectedIndex = 0;
                    DebugConsoleVisibility = Visibility.Visible;
                    FeedbackPanelVisibility = Visibility.Collapsed;
                    DevPanelVisibility = Visibility.Collapsed;
                    DebugConsoleErrorMsgVisibility = Visibility.Hidden;
                    return;
                }
            }

            // Any other command, including null or empty, shows the console with its error text
            // and hides the developer panel, leaving the tab index and feedback panel as they
            // were.
            DebugConsoleVisibility = Visibility.Visible;
            DevPanelVisibility = Visibility.Collapsed;
            DebugConsoleErrorMsgVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Environment switching is allowed only while the primary window's main view is Idle.
        /// </summary>
        private void UpdateEnableChangeEnvironment()
        {
            if (CommonServiceCenter.RoomsStateService.RoomsStatePrimaryWindow.CurrentRoomsMainView == RoomsMainView.Idle)
            {
                EnableChangeEnvironment = true;
            }
            else
            {
                EnableChangeEnvironment = false;
            }
        }

        /// <summary>
        /// Handler that re-evaluates the environment switch whenever the main view changes.
        /// </summary>
        private void RoomsStateService_RoomsMainViewChanged(object sender, Common.Models.TransEntity<RoomsMainView> e)
        {
            UpdateEnableChangeEnvironment();
        }
    }
}
