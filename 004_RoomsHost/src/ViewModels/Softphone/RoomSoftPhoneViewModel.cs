/*
 * Mirrors a room softphone call for the UI: number, callee name, avatar, mute, connection state,
 * room-extension flag and debug text. Each value is a bindable property fed by a matching
 * controller event, with a handler that logs the change and then assigns the property. During init
 * the handlers are attached, and during cleanup they are detached. At start the ring tone path is
 * handed to the controller and every property is seeded from the controller's getters, so values
 * from before subscription are not lost.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Common.UIControllers;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Extension;


namespace RoomsHost.ViewModels.Softphone
{
    public class RoomSoftphoneViewModel: ViewModelBase<UIRoomSoftphoneViewModel>
    {
        /// <summary>
        /// A relative resource path that OnStarted resolves to an absolute path before passing it
        /// to the controller.
        /// </summary>
        private const string TONE_PATH = @"Resources\Softphone\high-gong-ring";
        /// <summary>
        /// Backing fields start as empty strings or false, which is also what OnStarted falls back
        /// to when the controller is absent.
        /// </summary>
        private string _phoneNumbe = string.Empty;
        public string PhoneNumber
        {
            get => _phoneNumbe;
            set
            {
                // The shared base helper stores the value and raises the change notification for
                // the property.
                OnPropertyChanged(ref _phoneNumbe, value);
            }
        }

        private string _calleeName = string.Empty;
        public string CalleeName
        {
            get => _calleeName;
            set
            {
                OnPropertyChanged(ref _calleeName, value);
            }
        }
        private bool _isRoomExtension = false;
        public bool IsRoomExtension
        {
            get => _isRoomExtension;
            set
            {
                OnPropertyChanged(ref _isRoomExtension, value);
            }
        }

        private string _headshotUrl = string.Empty;
        public string HeadshotUrl
        {
            get => _headshotUrl;
            set
            {
                OnPropertyChanged(ref _headshotUrl, value);
            }
        }
        private bool _isMute = false;
        public bool IsMute
        {
            get => _isMute;
            set
            {
                OnPropertyChanged(ref _isMute, value);
            }
        }

        private bool _isCallConnected = false;
        public bool IsCallConnected
        {
            get => _isCallConnected;
            set
            {
                OnPropertyChanged(ref _isCallConnected, value);
            }
        }

        private string _debugInfo = string.Empty;
        public string DebugInfo
        {
            get => _debugInfo;
            set
            {
                OnPropertyChanged(ref _debugInfo, value);
            }
        }

        /// <summary>
        /// Each update handler follows the same pattern: build the log text, log Start, assign the
        /// bound property, then log End.
        /// </summary>
        private void OnAvatarUrlUpdate(string avatarUrl)
        {
            string log = "avatarUrl=" + avatarUrl;
            LogInfo($"Start,{log}");
            {
                HeadshotUrl = avatarUrl;
            }
            LogInfo($"End,{log}");
        }

        private void OnCallConnectStateUpdate(bool isCallConnected)
        {
            string log = $"isCallConnected={isCallConnected}";
            LogInfo($"Start,{log}");
            {
                IsCallConnected = isCallConnected;
            }
            LogInfo($"End,{log}");
        }

        private void OnCalleeNameUpdate(string name)
        {
            // The callee name is passed through SensitiveDesensitization for the log only, while
            // the property gets the raw value.
            string log = "name=" + name.SensitiveDesensitization();
            LogInfo($"Start,{log}");
            {
                CalleeName = name;
            }
            LogInfo($"End,{log}");
        }

        private void OnDebugTextUpdate(string info)
        {
            string log = "info=" + info;
            LogInfo($"Start,{log}");
            {
                DebugInfo = info;
            }
            LogInfo($"End,{log}");
        }

        private void OnMuteUpdate(bool isMute)
        {
            string log = $"isMute={isMute}";
            LogInfo($"Start,{log}");
            {
                IsMute = isMute;
            }
            LogInfo($"End,{log}");
        }

        private void OnPhoneNumberUpdate(string phoneNumber)
        {
            // As with the callee name, only the logged copy of the number is desensitized.
            string log = "phoneNumber=" + phoneNumber.SensitiveDesensitization();
            LogInfo($"Start,{log}");
            {
                PhoneNumber = phoneNumber;
            }
            LogInfo($"End,{log}");
        }
        private void OnRoomExtensionUpdate(bool isRoomExtension)
        {
            string log = $"isRoomExtension={isRoomExtension}";
            LogInfo($"Start,{log}");
            {
                IsRoomExtension = isRoomExtension;
            }
            LogInfo($"End,{log}");
        }
        /// <summary>
        /// Every handler attached here has a matching removal in OnClean, so the sets must be
        /// edited together.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            ViewModelController.OnAvatarUrlUpdate += OnAvatarUrlUpdate;
            ViewModelController.OnCallConnectStateUpdate += OnCallConnectStateUpdate;
            ViewModelController.OnCalleeNameUpdate += OnCalleeNameUpdate;
            ViewModelController.OnDebugTextUpdate += OnDebugTextUpdate;
            ViewModelController.OnMuteUpdate += OnMuteUpdate;
            ViewModelController.OnPhoneNumberUpdate += OnPhoneNumberUpdate;
            ViewModelController.OnRoomExtensionUpdate += OnRoomExtensionUpdate;
        }

        /// <summary>
        /// Runs after OnInit, so event updates that arrive after this point overwrite the values
        /// seeded here.
        /// </summary>
        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            // Takes the Data of the path lookup result, the resolved absolute path, as the tone
            // handed to setPlayToneAudio.
            var url = FileUtil.GetAbsolutePath(TONE_PATH).Data;
            ViewModelController?.setPlayToneAudio(url);
            // With a null controller, each getter chain falls back to the field's initial value,
            // for example an empty HeadshotUrl and a false IsMute.
            HeadshotUrl = ViewModelController?.getAvatarUrl() ?? string.Empty;
            IsRoomExtension = ViewModelController?.getIsRoomExtension() ?? false;
            CalleeName = ViewModelController?.getCalleeName() ?? string.Empty;
            PhoneNumber = ViewModelController?.getPhoneNumber() ?? string.Empty;
            IsMute = ViewModelController?.getIsMute() ?? false;
            IsCallConnected = ViewModelController?.getIsCallConnected() ?? false;
        }

        /// <summary>
        /// Handlers are removed before base cleanup, so the controller no longer calls into this
        /// model once it is torn down.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            ViewModelController.OnAvatarUrlUpdate -= OnAvatarUrlUpdate;
            ViewModelController.OnCallConnectStateUpdate -= OnCallConnectStateUpdate;
            ViewModelController.OnCalleeNameUpdate -= OnCalleeNameUpdate;
            ViewModelController.OnDebugTextUpdate -= OnDebugTextUpdate;
            ViewModelController.OnMuteUpdate -= OnMuteUpdate;
            ViewModelController.OnPhoneNumberUpdate -= OnPhoneNumberUpdate;
            ViewModelController.OnRoomExtensionUpdate -= OnRoomExtensionUpdate;
            base.OnClean(logTransInfo);
        }
    }
}
